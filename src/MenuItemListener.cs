using UnityEngine;

public class MenuItemListener : MonoBehaviour {
	public GameObject targetItem;
	public bool dlcLocked = false;
	
	public void SetupEvents() {
		Messenger<GameObject>.AddListener("OnMainMenuChanged", OnItemChange);
	}
	
	public void RemoveEvents() {
		Messenger<GameObject>.RemoveListener("OnMainMenuChanged", OnItemChange);
	}
	
	/// <summary>
	/// Shows and transitions in when its item is centered and not DLC-locked. Otherwise it
	/// transitions out and disables after 0.25 s, so the out animation can play; centred again
	/// before then, it cancels the disable and transitions in. RequireReceiver expects a handler
	/// among its children.
	/// </summary>
	void OnItemChange(GameObject newlyActiveObject) {
		if (newlyActiveObject == targetItem && (this.gameObject.activeInHierarchy == false || IsInvoking("DisableFromScroll")) && dlcLocked == false) {
			CancelInvoke("DisableFromScroll");
			this.gameObject.SetActive(true);
			this.gameObject.BroadcastMessage("TransitionIn", SendMessageOptions.RequireReceiver);
		}
		else if (newlyActiveObject != targetItem && this.gameObject.activeInHierarchy == true)  {
			this.gameObject.BroadcastMessage("TransitionOut", SendMessageOptions.RequireReceiver);
			Invoke("DisableFromScroll", 0.25f);	
		}
	}
	
	void DisableFromScroll() {
		this.gameObject.SetActive(false);	
	}

}
