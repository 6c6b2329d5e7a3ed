using UnityEngine;

public class MainMenuLogic : MonoBehaviour {
	MenuItemListener[] _listeners = new MenuItemListener[0];
	BGToMenuLinker[] _linkers = new BGToMenuLinker[0];

	// Their objects start inactive, so their own setup never runs; hook them up from here, in Awake,
	// so a DLCLocker waking after the menu can unhook what it destroys.
	void Awake () {
        _listeners = GetComponentsInChildren<MenuItemListener>(true);
        _linkers = GetComponentsInChildren<BGToMenuLinker>(true);
        foreach (MenuItemListener l in _listeners) l.SetupEvents();
        foreach (BGToMenuLinker b in _linkers) b.SetupEvents();
	}

	// Use this for initialization
	void Start () {
        // Logs one analytics event each time the menu scene starts.
        SocialGamingManager.logEvent("view_MainMenu", false);
	}

	// Paired with the setup above, so the listeners don't outlive the menu.
	void OnDestroy () {
		foreach (MenuItemListener l in _listeners) l.RemoveEvents();
		foreach (BGToMenuLinker b in _linkers) b.RemoveEvents();
	}
}
