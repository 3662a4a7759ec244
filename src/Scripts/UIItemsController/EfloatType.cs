/// <summary>
/// Float alignment: none, left or right, coded 0 to 2.
/// </summary>
public enum EfloatType
{
    none = 0,
    floatLeft = 1,
    floatRight = 2
}
