/*
 * Holds the score list for one leaderboard, chosen by game type plus the old-school or hard-mode
 * flag. Awake seeds those flags from preferences. Start and ReloadData then load either five mock
 * rows in the macOS editor or scores fetched through a SocialGamingManager retriever. Each
 * finished load stores the list, sets isLoaded and sends "onFinishedLoadingLeaderboard" with this
 * model. The query methods then read that list and find the row flagged as the local player.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;


public class LeaderboardModel : MonoBehaviour {
    // this is a default game type the model operates with.
    // but it could be loading and parsing a leaderboard for a game!
    public GameType gameTypeLeaderboard = GameType.Classic;
    public bool isOldSchool = false;
    public bool isHardMode = false;
    public bool isLoaded = false;
    

    List<ScoreEntry> _entries = null;
    ScoreRetriever _retriever;
    // Use this for initialization
    void Awake () {
        // Only the flag that fits the game type is read; the other keeps its inspector value.
        if (gameTypeLeaderboard == GameType.Classic) {
            isOldSchool = Preferences.IsClassicOldSchool();
        }
        else if (gameTypeLeaderboard == GameType.CodeRed) {
            isOldSchool = Preferences.IsCodeRedOldSchool();
        }
        else if (gameTypeLeaderboard == GameType.BrimstonePinball) {
            isHardMode = Preferences.IsPinballHardMode();
        }
    }
    void Start () {
		_retriever = null;
		isLoaded = false;
        _entries = new List<ScoreEntry>();
		// In the macOS editor the rows come from _LoadMockData, which runs through Invoke rather
		// than inside Start.
		if (Application.platform == RuntimePlatform.OSXEditor) {
			// mock data
			Invoke("_LoadMockData", 0.0f);
		}
		else {
        	LoadGameCenterData();
		}
	
	}
	
    void OnEnable() {
    }

    void OnDisable() {
		// Unhooks and cleans up any pending retriever, so a later reply no longer reaches this
		// model.
		if (_retriever != null) {
			_retriever.scoresLoaded -= OnGCScoresLoaded;
			_retriever.CleanUp ();
			_retriever = null;
		}
    }
    // Update is called once per frame
    void Update () {
	
	}
	
	public void ReloadData () {
		isLoaded = false;
        // The list is emptied in place, so callers see no rows until the new load finishes.
        _entries.Clear ();
		if (Application.platform == RuntimePlatform.OSXEditor) {
			// mock data
			Invoke("_LoadMockData", 0.0f);
		}
		else {
        	LoadGameCenterData();
		}
	}
	
	void LoadGameCenterData () {
        GameObject manager = GameObject.FindGameObjectWithTag("socialGamingManager");
        // With no tagged manager, or no SocialGamingManager on it, nothing loads and isLoaded
        // stays false.
        if (manager != null) {
            SocialGamingManager sgm = manager.GetComponent<SocialGamingManager>();
			
			if (sgm != null) {
				// A retrieval still in progress is dropped, so only the newest answer lands.
				OnDisable();
				_retriever = sgm.RetrieveLeaderboard(GetLeaderboardID(gameTypeLeaderboard));
				_retriever.scoresLoaded += OnGCScoresLoaded;
				_retriever.LoadScores();
			}
        }		
	}
	
	/// <summary>
	/// Classic and CodeRed use isOldSchool to pick their board, BrimstonePinball uses isHardMode,
	/// and any other type gets string.Empty.
	/// </summary>
	private string GetLeaderboardID(GameType gt) {
		if (gt == GameType.Classic) {
			if (isOldSchool) {
				return  SocialGamingManager.LEADERBOARD_CLASSIC_OLDSCHOOL;
			}
			else {
				return  SocialGamingManager.LEADERBOARD_CLASSIC;	
			}
		}
		else if (gt == GameType.CodeRed) {
			if (isOldSchool) {
				return  SocialGamingManager.LEADERBOARD_CODERED_OLDSCHOOL;
			}
			else {
				return  SocialGamingManager.LEADERBOARD_CODERED;		
			}
		}
		else if (gt == GameType.BrimstonePinball) {
			if (isHardMode) {
				return SocialGamingManager.LEADERBOARD_BRIMSTONE_PINBALL_HARD;	
			}
			else {
				return SocialGamingManager.LEADERBOARD_BRIMSTONE_PINBALL;
			}
		}
		
		return string.Empty;
	}
	
	private void _LoadMockData () {
		if (gameTypeLeaderboard == GameType.Classic) {
			int[] fakeScores = {1000000, 200000, 150000, 30000, 15000};	
			string[] fakeUsers = {"PlayerOne", "PlayerTwo", "PlayerThree", "PlayerFour", "PlayerFive"};
			for (int i = 0; i < 5; i ++) {
				var s = new ScoreEntry(fakeUsers[i], fakeScores[i], string.Empty,  false, 1, SocialGamingManager.LEADERBOARD_CLASSIC);
				_entries.Add(s);
			}
			// Index 1 is the local player, so the next-highest lookup returns index 0; both
			// branches tag their rows with the Classic leaderboard ID.
			_entries[1].isLocalPlayer = true;							
		}
		else {
			int[] fakeScores = {1000000, 200000, 150000, 30000, 15000};	
			string[] fakeUsers = {"PlayerSix", "PlayerTwo", "PlayerSeven", "PlayerEight", "PlayerNine"};
			for (int i = 0; i < 5; i ++) {
				var s = new ScoreEntry(fakeUsers[i], fakeScores[i], string.Empty,  false, 1, SocialGamingManager.LEADERBOARD_CLASSIC);
				_entries.Add(s);
			}
			_entries[1].isLocalPlayer = true;							
		}
		Messenger<LeaderboardModel>.Invoke("onFinishedLoadingLeaderboard", this);	
		isLoaded = true;				
	}
	
	
	// Delegate handlers
	
	void OnGCScoresLoaded(List<ScoreEntry> entries) {
		// The retriever's list becomes the model's list, and the retriever is then unhooked and
		// cleaned up so it delivers only once.
		_entries = entries;
		isLoaded = true;
		Messenger<LeaderboardModel>.Invoke("onFinishedLoadingLeaderboard", this);
        _retriever.scoresLoaded -= OnGCScoresLoaded;
        _retriever.CleanUp();
		_retriever = null;
	}
	
	public List<ScoreEntry> GetInGameLeaderboardList() {
		return _entries;
	}



    /// <summary>
    /// Returns the row ranked just above the local player, the local row itself when it ranks
    /// first, or null when no row is the local player. Example: local at index 3 gives index 2, and
    /// local at index 0 gives index 0.
    /// </summary>
    public ScoreEntry GetNextHighestScoreToLocalPlayer() {
        ScoreEntry localEntry = _entries.Find(x => x.isLocalPlayer == true);
        if (localEntry != null) {
            int i = _entries.IndexOf(localEntry) - 1;
			if (_entries.Count > 0) {
            	if (i >= 0) {
                	return _entries[i];

            	}
            	else {
                	return _entries[0];
				}
            }
        }
        return null;
    }
	public ScoreEntry GetNextHighestScoreToLocalPlayer(int currentLocalHighscore) {
		ScoreEntry localEntry = _entries.Find(x => x.isLocalPlayer == true);
		if (localEntry != null) {
			// Writes the passed score into the local row and resorts, so the neighbor reflects the
			// current score. Example: rows 500, 300, 100 with the local player at 100 and a new
			// 400 become 500, 400, 300, and 500 is returned.
			localEntry.score = currentLocalHighscore;
			ResortEntries ();
			int i = _entries.IndexOf (localEntry) - 1;
			if (_entries.Count > 0) {
				if (i >= 0) {
					return _entries [i];
				} else {
					return _entries [0];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Sorts ascending by score and then reverses, which leaves the highest score first.
	/// </summary>
	private void ResortEntries() {
		_entries.Sort(delegate(ScoreEntry x, ScoreEntry y) {
			return x.score.CompareTo(y.score);
		});
		_entries.Reverse();
	}

    public ScoreEntry GetLocalPlayerScoreEntry() {
        foreach(ScoreEntry entry in _entries) {
            if (entry.isLocalPlayer) {
                return entry;
            }
        }

        return null;
    }
}
