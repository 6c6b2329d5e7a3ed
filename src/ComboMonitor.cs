using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's combo chain. Each link raises the score combo by one and cues a Baron combo taunt.
/// </summary>
public class ComboMonitor : MonoBehaviour {
	public static ComboMonitor Instance;

	private List<ComboChainLink> _links;

	public List<ComboChainLink> Links {
		get { return _links; }
	}

	void Awake () {
		Instance = this;
		_links = new List<ComboChainLink>();
	}

	public void AddLink(ComboChainLink link) {
		_links.Add(link);
		Messenger<int>.Invoke("scoredata_addCombo", 1);
		Messenger.Invoke(BaronVoiceSystem.MSG_COMBO);
	}
}
