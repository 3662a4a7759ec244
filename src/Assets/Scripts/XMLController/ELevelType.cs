/// <summary>
/// Serializable screen and level kinds with fixed codes 0 to 16; MainLoader sets mainMenu when
/// loading ends and passes challengeLevel for level costs.
/// </summary>
[System.Serializable]
public enum ELevelType
{
    none = 0,
    mainMenu = 1,
    trainingLevel = 2,
    tournamentLevel = 3,
    challengeLevel = 4,
    shop = 5,
    playerSelection= 6,
    settings = 7,
    trainingMenu = 8,
    tournamentMenu = 9,
    challengeMenu = 10,
    playMenu = 11,
    eliminationMenu = 12,
    ballMenu = 13,
    achievements = 14,
    openID = 15,
    levelSelection = 16
}
