/*
 * Shows an unread-news bubble with a count when "unreadNewsLoaded" reports news, and clears it
 * through "ClearNewsCount". When goToBlogOnClick is set, a click marks the RSSLoader entries read
 * and zeroes the count here and in every other listener. It then logs the click and opens blogURL.
 */
using UnityEngine;

public class NewsCounter : MonoBehaviour {
	
	public GameObject newsBubble;
	public bool goToBlogOnClick = false;
	public string blogURL = "http://www.studio-blog.example";
	
	RSSLoader _loader;
	// Use this for initialization
	void Start () {
		_loader = this.gameObject.GetComponent<RSSLoader>();	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable() {
		Messenger<int>.AddListener("unreadNewsLoaded", OnNewsLoaded);
		Messenger.AddListener("ClearNewsCount", OnClearNewsCount);
	}
	
	void OnDisable() {
		Messenger<int>.RemoveListener("unreadNewsLoaded", OnNewsLoaded);
		Messenger.RemoveListener("ClearNewsCount", OnClearNewsCount);
	}
	
	void OnNewsLoaded (int unreadCount) {
		// A count of zero leaves the bubble as it is.
		if (unreadCount > 0) {
			newsBubble.SetActive(true);
			
			SetLabelNumber(unreadCount);
			newsBubble.BroadcastMessage("TransitionIn", SendMessageOptions.RequireReceiver);
		}
	}
	
	void SetLabelNumber(int unreadCount) {
		// An inactive bubble is left untouched, and setting 0 on an active one hides it.
		if (newsBubble.activeInHierarchy) {
    		UILabel label = newsBubble.GetComponentInChildren<UILabel>();
    		label.text = unreadCount.ToString();
			if (unreadCount == 0) {
				newsBubble.SetActive(false);
			}
		}
	}
	
	void OnClearNewsCount () {
		SetLabelNumber(0);
	}
	
	void OnClick () {
		if (goToBlogOnClick) {
			_loader.CommitEntriesAsRead();
			SetLabelNumber(0);
			// This instance also hears the message, and its repeat of SetLabelNumber(0) finds the
			// bubble already hidden.
			Messenger.Invoke("ClearNewsCount");
            SocialGamingManager.logEvent("clicked_news", false);        
			Application.OpenURL(blogURL);
		}
	}
	
}
