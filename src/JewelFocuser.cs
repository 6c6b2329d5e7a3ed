using UnityEngine;

public class JewelFocuser : MonoBehaviour {
	
	public UICenterOnChild childManager;
	JewelDimmer _dimmer;
	
	// Use this for initialization
	void Start () {
		_dimmer = GetComponentInChildren<JewelDimmer>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Clicking an unlit jewel scrolls its parent item to the center. A click on a lit jewel does
	/// nothing here.
	/// </summary>
	void OnClick() {
	    if (_dimmer.IsLit() == false) {
			GameObject item = this.gameObject.transform.parent.gameObject;
			childManager.CenterTo(item.transform);
		}
	}
}
