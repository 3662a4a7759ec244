/// <summary>
/// Font choices keyed by fixed integer codes 0 through 7.
/// </summary>
public enum EFontStyle
{
    absender = 0,
    segoeui = 1,
    segouiDynaminc = 2,
    absender01 = 3,
    fontName2 = 4,
    coolvetica = 5,
    ExoLight = 6,
    ExoBold = 7
}
