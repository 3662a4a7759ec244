/// <summary>
/// Screen kinds coded 0 to 5, from home to popup.
/// </summary>
public enum EscreenSize
{
    home = 0,
    play = 1,
    shop = 2,
    player  = 3,
    settings = 4,
    popup = 5
}
