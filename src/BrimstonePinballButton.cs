/*
 * Starts a Brimstone Pinball game when clicked, but only if its jewel is lit and the DLC has been
 * bought. It sets the level name, taking the hard variant from preferences, logs the choice and
 * queues the "UI_AssumeThePosition" screen after nextScreenDelay.
 */
using UnityEngine;

public class BrimstonePinballButton : ButtonBase {
	
	public float nextScreenDelay = 0.5f;
	protected override void _OnClick() {
		if (IsLit() && Unibiller.GetPurchaseCount(DLCConstants.DLC_BRIMSTONE) > 0) {
			UIState.Instance.LevelToLoad = "BrimstonePinball";
			if (Preferences.IsPinballHardMode()) {
				Debug.Log ("hard mode");
				UIState.Instance.LevelToLoad = "BrimstonePinball_hard";	
			}
			
			if (Preferences.IsPinballHardMode()) {
				SocialGamingManager.logEvent("selected_brimstonepinball_hard", false);	
			}
			else {
				SocialGamingManager.logEvent("selected_brimstonepinball", false);
			}
			ScreenManager.instance.AddScreen("UI_AssumeThePosition", nextScreenDelay);
		}
	}
	
	/// <summary>
	/// A child JewelDimmer gates the click; with none, the button counts as lit.
	/// </summary>
	bool IsLit() {
		JewelDimmer dimmer = gameObject.GetComponentInChildren<JewelDimmer>();
		if (dimmer != null) {
			return dimmer.IsLit();
		}
		return true;
	}
}
