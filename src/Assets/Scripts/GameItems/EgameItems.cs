public enum EGamePlayWinState
{
    continuePlay,
    won,
    lost
}

public enum EItemType
{
    none = 0,
    water,
    vipCard,
    ball
}
