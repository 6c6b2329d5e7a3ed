/*
 * Reacts to store purchase events for a configured set of DLC items. Awake subscribes to the
 * store's purchase and restore events and to a DisableDLCCompletionLogic message, and OnDestroy
 * unsubscribes each of them. When a purchase completes for an item in items, it plays a sound,
 * flash and camera shake, shrinks and destroys the lock symbol, unlocks the menu listener, removes
 * the upsell blade and plays the unlock clip. A restore of transactions reloads the main menu
 * scene. Refunds, failures and cancellations have empty handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class DLCPurchaseListener : MonoBehaviour
{	
	/// <summary>
	/// Inspector-set bundle that ties one store item id to the scene objects changed when that item
	/// is bought.
	/// </summary>
	[System.Serializable]
	public class DLCPurchaseFinishedData
	{
		public string		itemID;
		public	GameObject	lockSymbol;
		public	MenuItemListener	menuListenerToEnable;
		public	GameObject	upsellBladeToDelete;
		public	AudioClip	unlockSoundClip;
	}
	
	public	List<DLCPurchaseFinishedData> items;
	
	/// <summary>
	/// Set by the DisableDLCCompletionLogic message, which RestorePurchaseButton sends before
	/// restoring; once true, completed purchases no longer run the unlock sequence.
	/// </summary>
	bool _disabledCompletionLogic = false;
	
	// Use this for initialization
	void Awake () {
		_disabledCompletionLogic = false;
		
		Messenger.AddListener("DisableDLCCompletionLogic", DisableCompletionLogic);
		Unibiller.onPurchaseComplete += HandleonPurchaseComplete;
		Unibiller.onPurchaseCancelled += HandleonPurchaseCancelled;
		Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
		Unibiller.onPurchaseRefunded += HandleonPurchaseRefunded;
		Unibiller.onTransactionsRestored += HandleonTransactionsRestored;
	}
	
	void DisableCompletionLogic()
	{
		_disabledCompletionLogic = true;
	}

	void HandleonTransactionsRestored (bool obj)
	{
		GameStartUp.LoadLevel("UI_MainMenu");
	}

	void HandleonPurchaseRefunded (PurchasableItem obj)
	{
		
	}

	void HandleonPurchaseFailed (PurchasableItem obj)
	{
		
	}

	void HandleonPurchaseCancelled (PurchasableItem obj)
	{
		
	}

	void HandleonPurchaseComplete (PurchasableItem obj)
	{
		if(_disabledCompletionLogic) return;
		
		// Matches on the exact item id; if several entries share an id, the first one wins, and an
		// unknown id does nothing.
		DLCPurchaseFinishedData data = items.Find(x => x.itemID == obj.Id);
		
		if(data != null)
		{
			DoFX();
			
			GameObject lockObject = data.lockSymbol;
			
			Go.to(lockObject.transform, 0.3f, new GoTweenConfig().scale(0f, false).setEaseType(GoEaseType.CircIn));
			// Destruction waits one second so the 0.3 second scale-to-zero tween can finish first.
			GameObject.Destroy(lockObject, 1);
			
			data.menuListenerToEnable.dlcLocked = false;
			
			MenuItemListener li = data.upsellBladeToDelete.GetComponent<MenuItemListener>();
			li.RemoveEvents();
			
			GameObject.Destroy(data.upsellBladeToDelete);
			
			Messenger.Invoke("ReemittChangeItem");
			
			if(data.unlockSoundClip != null)
			{
				AudioSource source = this.gameObject.audio;
				source.clip = data.unlockSoundClip;
				source.volume = AudioVolumeSetup.GetSFXVolume();
				source.Play();
				
			}
		}
	}

	void DoFX()
	{
		Fabric.EventManager.Instance.PostEvent("common/revival_target_enter_stage", Fabric.EventAction.PlaySound, this.gameObject);
		
		Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(0.4f);
		
		Messenger<float,float,int>.Invoke("camShake", 0.02f, 0.2f, LayerMask.NameToLayer("2D UI"));
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener("DisableDLCCompletionLogic", DisableCompletionLogic);
		Unibiller.onPurchaseComplete -= HandleonPurchaseComplete;
		Unibiller.onPurchaseCancelled -= HandleonPurchaseCancelled;
		Unibiller.onPurchaseFailed -= HandleonPurchaseFailed;
		Unibiller.onPurchaseRefunded -= HandleonPurchaseRefunded;
		Unibiller.onTransactionsRestored -= HandleonTransactionsRestored;
	}
	
	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
	}

	
	void CompletedPurchase(PurchasableItem item)
	{
		
	}
}
