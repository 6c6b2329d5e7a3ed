/*
 * Starts a Classic game when its jewel is lit. A player who has not finished the tutorial gets
 * "Tutorial", and others get "Classic" or the old-school level according to preferences. The
 * "UI_AssumeThePosition" screen is then queued and the choice is logged.
 */
using UnityEngine;

public class ClassicButton : ButtonBase {
	public float nextScreenDelay = 0.5f;
	protected override void _OnClick() {
	    if (IsLit()) {
		 	// A missing "tutcomplete" key reads as 0, so a new install goes to the tutorial, while
		 	// the logged event still names classic or old school.
		 	int tutComplete = PlayerPrefs.GetInt("tutcomplete", 0);
		 	if (tutComplete == 0) {
				UIState.Instance.LevelToLoad = "Tutorial";
		 	}
		 	else {
				UIState.Instance.LevelToLoad = "Classic";
		 
		 		if (Preferences.IsClassicOldSchool()) {
		 			UIState.Instance.LevelToLoad = "Classic_oldschool";
		 		}
		 	}
		   	ScreenManager.instance.AddScreen("UI_AssumeThePosition", nextScreenDelay); 

		 	if (Preferences.IsClassicOldSchool()) {
		 		SocialGamingManager.logEvent("selected_classic_oldschool", false);		
			}
			else {
				SocialGamingManager.logEvent("selected_classic", false);		
			}
		}
	}
	
	bool IsLit() {
		JewelDimmer dimmer = gameObject.GetComponentInChildren<JewelDimmer>();
		if (dimmer != null) {
			return dimmer.IsLit();
		}
		return true;
	}
}
