using UnityEngine;

public class MainMenuLogic : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Logs one analytics event each time the menu scene starts.
        SocialGamingManager.logEvent("view_MainMenu", false);
	}
}
