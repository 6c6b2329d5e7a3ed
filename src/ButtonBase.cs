using UnityEngine;

/// <summary>
/// Base of the UI buttons: the UI's OnClick message calls _OnClick, which each button overrides.
/// </summary>
public class ButtonBase : MonoBehaviour {
	
	public void OnClick() {
		_OnClick();
	}
	
	protected virtual void _OnClick() {
	}
}
