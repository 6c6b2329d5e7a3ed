/*
 * Keeps a checkbox and the Brimstone Pinball hard-mode preference in step, and makes the linked
 * LeaderboardModel reload the matching board. Awake copies the saved preference into the box, and
 * only the BrimstonePinball game type reads or writes it.
 */
using UnityEngine;

public class HardModeCheckBox : MonoBehaviour {
	
	public GameType gameType = GameType.Classic;
	public LeaderboardModel model;
	
	UICheckbox box;
	
	void Awake() {
        box = GetComponent<UICheckbox>();
		
		InitCheckState();
    }
	
	// Use this for initialization
	void Start () {
		
	}
	
	void InitCheckState() {
		if (gameType == GameType.BrimstonePinball) {
			if (Preferences.IsPinballHardMode()) {
        		box.isChecked = true;
				box.startsChecked = true;
			}
			else {
				box.isChecked = false;
				box.startsChecked = false;
			}
		}
	}
	
	void OnEnable() {
		box.onStateChange += OnChanged;
	}
	
	void OnDisable() {
		box.onStateChange -= OnChanged;
	}
	
	void OnChanged (bool marked) {
		
		if (gameType == GameType.BrimstonePinball) {
			Preferences.SetPinballHardMode(marked);	
		}
		// Reloads only on a real change, so a toggle that matches the model's flag starts no new
		// fetch.
		if (model.isHardMode != marked) {
			model.isHardMode = marked;
			model.ReloadData();	
		}
    }
}
