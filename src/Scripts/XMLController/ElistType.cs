/// <summary>
/// List orientation: vertical is 0, horizontal is 1.
/// </summary>
public enum ElistType
{
    vertical = 0,
    horizontal = 1
}
