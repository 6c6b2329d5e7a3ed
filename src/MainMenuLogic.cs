using UnityEngine;

public class MainMenuLogic : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Logs one analytics event each time the menu scene starts.
        SocialGamingManager.logEvent("view_MainMenu", false);
        // Their objects start inactive, so their own setup never runs; hook them up from here.
        foreach (MenuItemListener l in GetComponentsInChildren<MenuItemListener>(true)) l.SetupEvents();
        foreach (BGToMenuLinker b in GetComponentsInChildren<BGToMenuLinker>(true)) b.SetupEvents();
	}
}
