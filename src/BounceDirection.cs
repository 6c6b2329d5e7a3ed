/// <summary>
/// The side a bumper throws the ball towards.
/// </summary>
public enum BounceDirection {
	Left,
	Right,
	Up,
	Down
}
