/// <summary>
/// Layout direction: horizontal or vertical, in that order.
/// </summary>
public enum LayoutType
{

    horizontal,
    vertical

}
