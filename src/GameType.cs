/// <summary>
/// The game modes on the main menu.
/// </summary>
public enum GameType {
	Classic,
	CodeRed,
	BrimstonePinball
}
