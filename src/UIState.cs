/// <summary>
/// Menu state shared between screens: the level picked on the menu.
/// </summary>
public class UIState {
	static UIState _instance;
	
	public string LevelToLoad = string.Empty;
	
	public static UIState Instance {
		get {
			if (_instance == null) {
				_instance = new UIState();
			}
			return _instance;
		}
	}
}
