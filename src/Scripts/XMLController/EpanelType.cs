/// <summary>
/// Panel kinds coded 0 to 3, starting with text and button.
/// </summary>
public enum EpanelType
{
    text = 0,
    button = 1,
    belkaDuza = 2,
    belkaMala = 3
}
