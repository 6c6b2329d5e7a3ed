/*
 * Keeps a checkbox in step with the Classic or Code Red old-school preference. When the choice
 * changes, it reloads the linked LeaderboardModel for the matching board, and it opens the
 * "UI_OldSchool" screen when the option is switched on. Awake copies the saved preference into the
 * box before OnEnable subscribes to its changes.
 */
using UnityEngine;

public class OldSchoolCheckBox : MonoBehaviour {
	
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
		if (gameType == GameType.Classic) {
			if (Preferences.IsClassicOldSchool()) {
        		box.isChecked = true;
				box.startsChecked = true;
			}
			else {
				box.isChecked = false;
				box.startsChecked = false;
			}
		}
		else if (gameType == GameType.CodeRed) {
			if (Preferences.IsCodeRedOldSchool()) {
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
		bool openOldSchoolScreen = false;
		if (gameType == GameType.Classic) {
			// The stored value is read before it is overwritten, so the screen opens only on an
			// off-to-on change. Example: stored false with marked true opens it, and stored true
			// with marked true does not.
			if (Preferences.IsClassicOldSchool() == false && marked) {
				openOldSchoolScreen = true;		
			}
			Preferences.SetClassicOldSchool(marked);	
		}
		else if (gameType == GameType.CodeRed) {
			if (Preferences.IsCodeRedOldSchool() == false && marked) {
				openOldSchoolScreen = true;		
			}
			Preferences.SetCodeRedOldSchool(marked);	
		}
		// Reloads only when the model's flag differs, so the leaderboard switches boards once per
		// real change.
		if (model.isOldSchool != marked) {
			model.isOldSchool = marked;
			model.ReloadData();	
		}
		if (openOldSchoolScreen) {
			ScreenManager.instance.AddScreen("UI_OldSchool");
		}
    }
}
