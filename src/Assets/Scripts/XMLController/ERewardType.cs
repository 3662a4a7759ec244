/// <summary>
/// Reward kinds; REWARD_TYPES_COUNT is 10, one past the last real value, QuickBall.
/// </summary>
public enum ERewardType
{
    none = 0,
    water = 1,
    vipCard = 2,
    BonusBall = 3,
    FireBall = 4,
    RocketBall = 5,
    GhostBall = 6,
    SmallBall = 7,
    FatBall = 8,
    QuickBall = 9,
    REWARD_TYPES_COUNT = 10
}
