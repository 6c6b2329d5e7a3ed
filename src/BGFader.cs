/*
 * Answers each "OnMainMenuChangedGameMode" message by fading in every entry whose listenerType
 * equals the new mode and fading out all the others. It listens from Awake until OnDestroy.
 */
using UnityEngine;

public class BGFader : MonoBehaviour {
	
	[System.Serializable]
	public class BGEntry {
		[SerializeField]
		public GameObject targetObjectToFade;
		[SerializeField]
		public GameType listenerType;
	}
	
	public BGEntry[] entries;
	BGEntry _currentItem;
	// Use this for initialization
	void Awake () {
		Messenger<GameType>.AddListener("OnMainMenuChangedGameMode", OnItemChange);
	}
	
	void OnDestroy() {
		Messenger<GameType>.RemoveListener("OnMainMenuChangedGameMode", OnItemChange);
	}
	
	void OnItemChange(GameType newMode) {
		foreach(BGEntry entry in entries) {
			if (entry.listenerType == newMode) {
				// Each targetObjectToFade must carry a BGFadeListener, which is looked up again on
				// every message.
				entry.targetObjectToFade.GetComponent<BGFadeListener>().FadeIn();
			}
			else {
				entry.targetObjectToFade.GetComponent<BGFadeListener>().FadeOut();
			}
		}
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
