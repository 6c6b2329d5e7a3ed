using UnityEngine;

/// <summary>
/// Keeps award progress in PlayerPrefs and unlocks each award once, through SocialGamingManager.
/// </summary>
public class AwardListener {
	
	/// <summary>
	/// Score awards count points up to the number in their name; the rest unlock on their first
	/// progress.
	/// </summary>
	static int GetTarget(AwardType award) {
		switch (award) {
			case AwardType.PokarScorTenMil: return 10000000;
			case AwardType.HoardScoreSevenFigures: return 1000000;
			case AwardType.MortAbunScoreOneFiftyMil: return 150000000;
			case AwardType.ToadScoreFourtyMil: return 40000000;
		}
		return 1;
	}
	
	public static void UpdateAwardProgressWithDelta(AwardType award, int delta) {
		if (IsUnlocked(award)) {
			return;
		}
		string key = "award_progress_" + award;
		// Kept as a long so a large delta cannot wrap past the target.
		long progress = (long)PlayerPrefs.GetInt(key, 0) + delta;
		int target = GetTarget(award);
		if (progress >= target) {
			PlayerPrefs.SetInt(key, target);
			UnlockAward(award);
		}
		else {
			PlayerPrefs.SetInt(key, (int)progress);
		}
	}
	
	public static void UnlockAward(int awardNumber) {
		UnlockAward((AwardType)awardNumber);
	}
	
	public static void UnlockAward(AwardType award) {
		if (IsUnlocked(award)) {
			return;
		}
		PlayerPrefs.SetInt("award_unlocked_" + award, 1);
		SocialGamingManager.UnlockAwardData(award.ToString(), true);
	}
	
	static bool IsUnlocked(AwardType award) {
		return PlayerPrefs.GetInt("award_unlocked_" + award, 0) != 0;
	}
}
