/// <summary>
/// Easing curve choices with fixed codes 0 to 3; none is 0.
/// </summary>
public enum EEasingType
{
    none = 0,
    CubicEaseOut = 1,
    QuintEaseInOut = 2,
    QuadEaseInOut = 3
}
