/// <summary>
/// Text scaling axes: none, X, Y or both, coded 0 to 3.
/// </summary>
public enum ETextScaleType
{
    none = 0,
    scaleX = 1,
    scaleY = 2,
    scaleXY = 3
}
