/// <summary>
/// Game mode: shooting is 0, keeping is 1.
/// </summary>
public enum EgameType
{
    shooting = 0,
    keeping = 1
}
