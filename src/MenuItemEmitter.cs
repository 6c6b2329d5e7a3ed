/*
 * Watches the circle menu's centered object each frame and sends "OnMainMenuChanged" with it
 * whenever it differs from the last frame's. A "ReemittChangeItem" message makes it resend the
 * current object even without a change.
 */
using UnityEngine;

public class MenuItemEmitter : MonoBehaviour {
	public UICenterOnChildCircle childManager;
	GameObject lastObject;
	// Use this for initialization
	void Start () {
		lastObject = null;
	}
	
	// Update is called once per frame
	void Update () {
		// lastObject starts null, so a non-null centered object is announced on the first Update.
		if (childManager.centeredObject != lastObject) {
			Messenger<GameObject>.Invoke("OnMainMenuChanged", childManager.centeredObject);
		}
		lastObject = childManager.centeredObject;
	}
	
	void OnEnable() {
		Messenger.AddListener("ReemittChangeItem", ReEmittChangeItem);
	}

	void OnDisable() {
		Messenger.RemoveListener("ReemittChangeItem", ReEmittChangeItem);
	}
	
	void ReEmittChangeItem () {
		Messenger<GameObject>.Invoke("OnMainMenuChanged", childManager.centeredObject);	
	}
}
