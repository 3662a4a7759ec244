/// <summary>
/// Control kinds: none, button or list button, coded 0 to 2.
/// </summary>
public enum EControlType
{
    none = 0,
    button = 1,
    listButton = 2
}
