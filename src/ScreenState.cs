/// <summary>
/// States of a GameScreen, from off screen through its transitions to dead.
/// </summary>
public enum ScreenState {
	OffScreen,
	TransOn,
	Active,
	TransOff,
	Dead
}
