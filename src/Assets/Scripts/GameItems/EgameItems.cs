/// <summary>
/// Declares a play-outcome state enum and an item-kind enum whose none is 0.
/// </summary>
public enum EGamePlayWinState
{
    continuePlay,
    won,
    lost,
    didntWin
}

public enum EItemType
{
    none = 0,
    water,
    vipCard,
    ball
}
