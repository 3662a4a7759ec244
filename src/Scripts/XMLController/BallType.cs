/// <summary>
/// Basic is 0; Bonus starts at 3, so Quick is 9.
/// </summary>
public enum BallType
{
    Basic = 0,
    Bonus = 3,
    Fire,
    Rocket,
    Ghost,
    Small,
    Fat,
    Quick
}
