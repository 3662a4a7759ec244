/// <summary>
/// Gender values stored as 0 for Male and 1 for Female.
/// </summary>
public enum Gender
{
    Male = 0,
    Female = 1
}
