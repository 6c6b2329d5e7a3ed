/// <summary>
/// One value per leaderboard; SocialGamingManager maps each to its id.
/// </summary>
public enum GameLeaderboard {
	Classic,
	ClassicOldSchool,
	CodeRed,
	CodeRedOldSchool,
	BrimstonePinball,
	BrimstonePinballHard
}
