/// <summary>
/// The combo awards, with their AwardType numbers.
/// </summary>
public enum Awards {
	Hattrick = 14,
	DoubleDestruction = 15,
	Annihilation = 16
}
