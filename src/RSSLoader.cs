using UnityEngine;
using System;
using System.Globalization;
using System.Xml;

/// <summary>
/// Reads the news feed at feedURL and sends "unreadNewsLoaded" with the number of items published
/// after the last one read.
/// </summary>
public class RSSLoader : MonoBehaviour {
	
	public string feedURL = string.Empty;
	
	private static string _lastReadKey = "RSS_LAST_READ";
	
	WWW _www;
	long _newestTicks = 0;
	
	void Start () {
		if (feedURL != string.Empty) {
			_www = new WWW(feedURL);
		}
	}
	
	void Update () {
		if (_www != null && _www.isDone) {
			WWW done = _www;
			_www = null;
			if (string.IsNullOrEmpty(done.error)) {
				Messenger<int>.Invoke("unreadNewsLoaded", CountUnread(done.text));
			}
			else {
				Debug.LogWarning("News feed not read: " + done.error);
			}
		}
	}
	
	/// <summary>
	/// Items without a readable pubDate are not counted.
	/// </summary>
	int CountUnread(string feed) {
		long lastRead = GetLastRead();
		int count = 0;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(feed);
		foreach (XmlNode item in doc.GetElementsByTagName("item")) {
			XmlNode pubDate = item["pubDate"];
			DateTimeOffset date;
			if (pubDate != null && DateTimeOffset.TryParse(pubDate.InnerText.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out date)) {
				long ticks = date.UtcTicks;
				if (ticks > lastRead) {
					count++;
				}
				_newestTicks = Math.Max(_newestTicks, ticks);
			}
		}
		return count;
	}
	
	/// <summary>
	/// Saves the newest loaded item's date, so those items no longer count as unread.
	/// </summary>
	public void CommitEntriesAsRead() {
		if (_newestTicks > GetLastRead()) {
			PlayerPrefs.SetString(_lastReadKey, _newestTicks.ToString());
		}
	}
	
	long GetLastRead() {
		long ticks;
		long.TryParse(PlayerPrefs.GetString(_lastReadKey, "0"), out ticks);
		return ticks;
	}
}
