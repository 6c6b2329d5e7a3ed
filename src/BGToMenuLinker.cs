/*
 * Turns an "OnMainMenuChanged" message naming its targetItem into an "OnMainMenuChangedGameMode"
 * message carrying gameMode. It listens only between SetupEvents and RemoveEvents, which
 * MainMenuLogic calls from Awake and OnDestroy.
 */
using UnityEngine;

public class BGToMenuLinker : MonoBehaviour {
  public GameObject targetItem;
	public GameType gameMode;
	
	void OnItemChange(GameObject newlyActiveObject) {
		if (newlyActiveObject == targetItem) {
			Messenger<GameType>.Invoke("OnMainMenuChangedGameMode", gameMode);
		}
	}
	
	public void SetupEvents() {
		Messenger<GameObject>.AddListener("OnMainMenuChanged", OnItemChange);
	}
	
	public void RemoveEvents() {
		Messenger<GameObject>.RemoveListener("OnMainMenuChanged", OnItemChange);
	}
}
