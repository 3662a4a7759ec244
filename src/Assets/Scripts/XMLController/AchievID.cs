public enum AchievID
{
	// single shot goals against number of targets
	SingleShotTargets1 = 0,

	SingleShotTargets2 = 1,

	// number of gold trophies in a shooting session with a specific number of pick ups
	SingleSessionGolds1 = 2,

	SingleSessionGolds2 = 3,

	// total amount of goals broken the cartons
	Cartons1 = 4,

	Cartons2 = 5,

	Cartons3 = 6,

	// boxes exploded
	TNT1 = 7,

	TNT2 = 8,

	TNT3 = 9,

	/// <summary>
	/// Challenge groups start at 101, apart from the 0–9 range; group n is 100 + n.
	/// </summary>
	ChallengeGroup1Completed = 101,

	ChallengeGroup2Completed = 102,

	ChallengeGroup3Completed = 103,

	ChallengeGroup4Completed = 104,

	ChallengeGroup5Completed = 105
}
