/// <summary>
/// Scale directions by axis, up or down; tempScript chooses among them.
/// </summary>
public enum EscaleType
{
    none,
    scaleXUp,
    scaleYUp,
    scaleXYUp,
    scaleXDown,
    scaleYDown,
    scaleXYDown
}
