using UnityEngine;

public class MenuItemFocuser : MonoBehaviour {
	public UICenterOnChildCircle childManager;
	public GameObject targetItem; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A click centers targetItem. If it is already centered, nothing happens.
	/// </summary>
	void OnClick() {
		if (childManager.centeredObject != targetItem) {
			childManager.CenterTo(targetItem.transform);	
		}
	}
}
