/*
 * Opens a help screen when its jewel is lit: the Brimstone screen when the tagged scoreKeeper
 * reports Brimstone Pinball, and the general one otherwise. Each lit click also unlocks the
 * seek-help award.
 */
using UnityEngine;

public class HelpButton : ButtonBase {
	
	protected override void _OnClick() {
		if (IsLit()) {
			GameObject scoreKeeper = GameObject.FindGameObjectWithTag("scoreKeeper");	
			if (scoreKeeper != null) {
				ScoreData data = scoreKeeper.GetComponent<ScoreData>();
				// A scoreKeeper without ScoreData opens no screen, yet the award below is still
				// unlocked.
				if (data != null) {
					if (data.GameMode == GameType.BrimstonePinball) {
						ScreenManager.instance.AddScreen("UI_HelpScreenBrimstone");
					}	
					else {
						ScreenManager.instance.AddScreen("UI_HelpScreen");
					}
				}
			}
			else {
				ScreenManager.instance.AddScreen("UI_HelpScreen");
			}
            SocialGamingManager.UnlockAwardData(SocialGamingManager.AWARD_SEEK_HELP, true);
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
