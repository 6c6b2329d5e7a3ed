/*
 * Starts a Code Red game when its jewel is lit, taking the old-school level and the matching
 * analytics event from preferences before queuing "UI_AssumeThePosition" after nextScreenDelay.
 * With no child JewelDimmer it always counts as lit.
 */
using UnityEngine;

public class CodeRedButton : ButtonBase {
	public float nextScreenDelay = 0.5f;
	
	protected override void _OnClick() {
		if (IsLit()) {
			UIState.Instance.LevelToLoad = "CodeRed";
			
			if (Preferences.IsCodeRedOldSchool()) {
				UIState.Instance.LevelToLoad = "CodeRed_oldschool";
				SocialGamingManager.logEvent("selected_codered_oldschool", false);		
			}
			else {
				SocialGamingManager.logEvent("selected_codered", false);		
			}
			ScreenManager.instance.AddScreen("UI_AssumeThePosition", nextScreenDelay);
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
