/*
 * Hides targetObject until targetModel reports its leaderboard loaded. It then shows that object,
 * plays its TransitionIn, and retires itself by unhooking, resending the load message and
 * deactivating its own object.
 */
using UnityEngine;

public class LeaderboardLoaderHelper : MonoBehaviour {
	
	public LeaderboardModel targetModel;
	public GameObject targetObject;
	
	bool _loaded = false;
	void Awake() {
		Messenger<LeaderboardModel>.AddListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
	}
	// Use this for initialization
	void Start () {
		// If the load arrived before Start, the object stays shown.
		if (_loaded == false) {
			targetObject.SetActive(false);
		}
	}
	
	void OnDestroy() {
		Messenger<LeaderboardModel>.RemoveListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
	}
	
	void OnLeaderboardLoaded(LeaderboardModel model) {
		if (targetModel != model) {
			return;
		}
		else {
			targetObject.SetActive(true);
			targetObject.BroadcastMessage("TransitionIn", SendMessageOptions.RequireReceiver);
			// Unhooking first keeps the resent message from re-entering this handler.
			Messenger<LeaderboardModel>.RemoveListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
			Messenger<LeaderboardModel>.Invoke("onFinishedLoadingLeaderboard", model);
			this.gameObject.SetActive(false);
			_loaded = true;
		}
	}
}
