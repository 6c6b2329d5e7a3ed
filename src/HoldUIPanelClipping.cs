using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class HoldUIPanelClipping : MonoBehaviour {

	UIPanel _panel;
	Vector4 _clipRange;
	// Use this for initialization
	void Awake () {
		_panel = GetComponent<UIPanel>();
		// Captures the clip range set in the scene and restores it each time the panel is
		// re-enabled.
		_clipRange = _panel.clipRange;
	}
	void OnEnable() {
		_panel.clipRange = _clipRange;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
