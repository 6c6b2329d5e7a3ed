/// <summary>
/// One row of a leaderboard.
/// </summary>
public class ScoreEntry {
	public string displayName;
	/// <summary>
	/// ScoreRetriever sorts rows on this, highest first.
	/// </summary>
	public long score;
	public string formattedScore;
	/// <summary>
	/// True for the signed-in user's row, whose displayName is then the user name rather than the
	/// user id.
	/// </summary>
	public bool isLocalPlayer;
	public int rank;
	public string leaderboardId;
	
	public ScoreEntry(string displayName, long score, string formattedScore, bool isLocalPlayer, int rank, string leaderboardId) {
		this.displayName = displayName;
		this.score = score;
		this.formattedScore = formattedScore;
		this.isLocalPlayer = isLocalPlayer;
		this.rank = rank;
		this.leaderboardId = leaderboardId;
	}
}
