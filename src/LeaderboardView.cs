/*
 * Fills rank and score labels from the LeaderboardModel on the same object whenever any model
 * sends "onFinishedLoadingLeaderboard". The sender is ignored, so the view always redraws from its
 * own model.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(LeaderboardModel))]
public class LeaderboardView : MonoBehaviour {
	
	public List<UILabel> rungLabels;
	public List<UILabel> scoreLabels;

	// Use this for initialization
	LeaderboardModel _model;
    void Awake() {
		_model = this.gameObject.GetComponent<LeaderboardModel>();
    	Messenger<LeaderboardModel>.AddListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
    }
	void Start () {
		
	}
    void OnDestroy() {
        Messenger<LeaderboardModel>.RemoveListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
    }

    void OnLeaderboardLoaded(LeaderboardModel model) {
        BuildLabels();
    }
	
	void BuildLabels() {
        ClearLabels();
		List<ScoreEntry> entries = _model.GetInGameLeaderboardList();
        for (int i = 0; i < entries.Count; i ++) {
			// The bracketed hex codes are NGUI color tags that tint the rank and the name
			// differently; entry 0 "PlayerOne" becomes "[FFCB1C]1. [FFFFFF]PlayerOne". Both label
			// lists need at least as many items as there are entries.
			string rungText = "[FFCB1C]" + (i + 1).ToString() + ". [FFFFFF]" + entries[i].displayName;
			rungLabels[i].text = rungText;
			scoreLabels[i].text = entries[i].formattedScore;
		}
	}
    void ClearLabels() {
        // Clears as many labels as rungLabels holds, so scoreLabels needs at least as many items.
        for (int i = 0; i < rungLabels.Count; i ++) {
            rungLabels[i].text = string.Empty;
            scoreLabels[i].text = string.Empty;
        }
    }
}
