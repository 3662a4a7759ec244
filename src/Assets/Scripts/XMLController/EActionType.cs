/// <summary>
/// Action kinds with fixed codes 0 to 6, including open, close and toggle.
/// </summary>
public enum EActionType
{
    none = 0,
    openID = 1,
    openIDPopup = 2,
    closeIDpopup = 3,
    off = 4,
    on = 5,
    toggle = 6
}
