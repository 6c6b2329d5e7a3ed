// Stand-in for the NGUI plug-in: UICheckbox, a toggle that a click flips and that reports each change.
using UnityEngine;

public class UICheckbox : MonoBehaviour {
	public delegate void OnStateChange(bool state);

	public bool startsChecked = true;
	public OnStateChange onStateChange;

	bool mChecked = true;
	bool mStarted = false;

	public bool isChecked { get { return mChecked; } set { Set(value); } }

	// As in NGUI, Start applies startsChecked as a change, so listeners hear the initial state.
	void Start() {
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick() {
		if (enabled) isChecked = !isChecked;
	}

	void Set(bool state) {
		if (!mStarted) {
			mChecked = state;
			startsChecked = state;
		}
		else if (mChecked != state) {
			mChecked = state;
			if (onStateChange != null) onStateChange(mChecked);
		}
	}
}
