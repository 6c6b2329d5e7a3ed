using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads one leaderboard from the Social service and hands it on as ScoreEntry rows, highest first.
/// </summary>
public class ScoreRetriever {
	
	public event System.Action<List<ScoreEntry>> scoresLoaded;
	
	string _leaderboardId;
	
	public ScoreRetriever(string leaderboardId) {
		_leaderboardId = leaderboardId;
	}
	
	public void LoadScores() {
		Social.LoadScores(_leaderboardId, OnScoresLoaded);
	}
	
	/// <summary>
	/// Drops the handlers, so a load still in progress reaches nobody.
	/// </summary>
	public void CleanUp() {
		scoresLoaded = null;
	}
	
	void OnScoresLoaded(IScore[] scores) {
		List<ScoreEntry> entries = new List<ScoreEntry>();
		string localId = Social.localUser.id;
		foreach (IScore s in scores) {
			bool isLocal = s.userID == localId;
			string name = isLocal ? Social.localUser.userName : s.userID;
			entries.Add(new ScoreEntry(name, s.value, s.formattedValue, isLocal, s.rank, _leaderboardId));
		}
		entries.Sort(delegate(ScoreEntry x, ScoreEntry y) {
			return y.score.CompareTo(x.score);
		});
		
		if (scoresLoaded != null) {
			scoresLoaded(entries);
		}
	}
}
