/*
 * On Awake, asks the store whether itemID has any purchases and, if so, destroys the locked-state
 * objects and marks each listed menu listener as no longer DLC-locked.
 */
using UnityEngine;
using System.Collections.Generic;

public class DLCLocker : MonoBehaviour {
	
	public string itemID;
	
	public List<GameObject> destroyOnUnlocked;
	public List<MenuItemListener> enableOnUnlocked;
	
	// Use this for initialization
	void Awake()
	{
		PurchasableItem item = Unibiller.GetPurchasableItemById(itemID);
		
		if (Unibiller.GetPurchaseCount(item) > 0)
		{
			DLCIsUnlocked();
		}
	}
	
	void Start () {
	}
	
	void DLCIsUnlocked()
	{
		foreach(GameObject go in destroyOnUnlocked)
		{
			MenuItemListener li = go.GetComponent<MenuItemListener>();
			if(li != null)
				li.RemoveEvents();
			
			GameObject.Destroy(go);
		}
		// Clearing the list drops the references to the objects just destroyed.
		destroyOnUnlocked.Clear();
		
		foreach(MenuItemListener mi in enableOnUnlocked)
		{
			mi.dlcLocked = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
