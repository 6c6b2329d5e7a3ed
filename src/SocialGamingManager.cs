using UnityEngine;

/// <summary>
/// The game's link to the Social service (leaderboards and awards) and its analytics log. Lives on
/// the object tagged socialGamingManager.
/// </summary>
public class SocialGamingManager : MonoBehaviour {
	
	public const string LEADERBOARD_CLASSIC = "leaderboard_classic";
	public const string LEADERBOARD_CLASSIC_OLDSCHOOL = "leaderboard_classic_oldschool";
	public const string LEADERBOARD_CODERED = "leaderboard_codered";
	public const string LEADERBOARD_CODERED_OLDSCHOOL = "leaderboard_codered_oldschool";
	public const string LEADERBOARD_BRIMSTONE_PINBALL = "leaderboard_brimstone_pinball";
	public const string LEADERBOARD_BRIMSTONE_PINBALL_HARD = "leaderboard_brimstone_pinball_hard";
	
	public const string AWARD_SEEK_HELP = "SeekHelp";
	
	/// <summary>
	/// Leaderboard ids in GameLeaderboard order.
	/// </summary>
	static string[] _boardIds = {
		LEADERBOARD_CLASSIC, LEADERBOARD_CLASSIC_OLDSCHOOL,
		LEADERBOARD_CODERED, LEADERBOARD_CODERED_OLDSCHOOL,
		LEADERBOARD_BRIMSTONE_PINBALL, LEADERBOARD_BRIMSTONE_PINBALL_HARD
	};
	
	public ScoreRetriever RetrieveLeaderboard(string leaderboardId) {
		return new ScoreRetriever(leaderboardId);
	}
	
	/// <summary>
	/// No analytics service here: the event goes to the log.
	/// </summary>
	public static void logEvent(string eventName, bool timed) {
		Debug.Log("Analytics event: " + eventName + (timed ? " (timed)" : ""));
	}
	
	public static void UnlockAwardData(string awardId, bool showBanner) {
		Social.ReportProgress(awardId, 100.0, delegate(bool ok) {
			if (ok && showBanner) {
				Debug.Log("Award unlocked: " + awardId);
			}
		});
	}
	
	public static void SubmitScore(GameLeaderboard board, int score) {
		string boardId = _boardIds[(int)board];
		Social.ReportScore(score, boardId, delegate(bool ok) {
			Debug.Log("Score " + score + " to " + boardId + (ok ? " reported" : " not reported"));
		});
	}
}
