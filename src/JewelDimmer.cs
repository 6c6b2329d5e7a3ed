/*
 * Tints a sprite to show whether its targetItem is the centered main-menu item. Each
 * "OnMainMenuChanged" message undims it for its own item and dims it for any other. Buttons read
 * IsLit to decide whether a click counts.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class JewelDimmer : MonoBehaviour {
	
	public GameObject targetItem;
	public bool startDimmed = false;
	
	public Color dimTint;
	public Color undimTint;
	
	UISprite _sprite;
	bool _isLit = false;
	void Awake() {
		Messenger<GameObject>.AddListener("OnMainMenuChanged", OnItemChange);
	}
	void OnDestroy() {
		Messenger<GameObject>.RemoveListener("OnMainMenuChanged", OnItemChange);
	}
	
	void OnItemChange(GameObject newlyActiveObject) {
		// The IsLit checks skip repainting when the state already matches.
		if (newlyActiveObject == targetItem && IsLit() == false) {
			Undim();
		}
		else if (newlyActiveObject != targetItem && IsLit()) {
			Dim();
		}
	}
	
	// Use this for initialization
	void Start () {
		// Without this, _isLit would stay false for a jewel that is not startDimmed, and a later
		// message for another item would skip its Dim.
		_isLit = true;
		_sprite = GetComponent<UISprite>();
		if (startDimmed) {
			Dim();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Dim() {
		_isLit = false;
		_sprite.color = dimTint;	
	}
	
	public void Undim() {
		_isLit = true;
		_sprite.color = undimTint;
	}
	
	public bool IsLit() {
		return _isLit;	
	}
}
