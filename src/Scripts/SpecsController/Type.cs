public enum Type 
{
	Miss = 0,
	Gate = 1,
	GateBack = 2,
	Keeper = 3,
	Goal = 4,
	Trash = 5,
	BoxSmall = 6,
	BoxMedium = 7,
	BoxBig = 8,
	Blocker = 9,
	Baloon = 10,
	ShieldSmall = 11,
	ShieldMedium = 12,
	ShieldBig = 13,
	BoxTNTSmall = 14,
	BoxTNTMedium = 15,
	BoxTNTBig = 16
}
