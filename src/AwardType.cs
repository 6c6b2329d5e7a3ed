/// <summary>
/// Every award, in one numbering; the name is also the award's id on the social service.
/// </summary>
public enum AwardType {
	ScoreTwentyFiveThousand = 0,
	MortScoreOneMil = 1,
	DamnshamefulScoreThreshhold = 2,
	DiamondScoreTwoMill = 3,
	GlitchoidScoreForty = 4,
	CalamityMobSixtyPoints = 5,
	HealthInsuranceOneHundredCombo = 6,
	PokarScorTenMil = 7,
	HoardScoreSevenFigures = 8,
	MortAbunScoreOneFiftyMil = 9,
	ToadScoreFourtyMil = 10,
	PlasmicBlasterKillStarbeam = 11,
	PyroRectangularGoalHit = 12,
	HugeGoalSixConsecutive = 13,
	Hattrick = 14,
	DoubleDestruction = 15,
	Annihilation = 16,
	// Bonus hit inside the revival target's 30% ring (PlayerControl).
	ThirtyPercentBullseye = 30
}
