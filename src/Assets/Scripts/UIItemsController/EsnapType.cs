/// <summary>
/// Nine anchor positions in a 3x3 grid, numbered row by row from 0.
/// </summary>
public enum EsnapType
{
    upperLeft = 0,
    upperCenter = 1,
    upperRight = 2,
    middleLeft = 3,
    middleCenter = 4,
    middleRight = 5,
    lowerLeft = 6,
    lowerCenter = 7,
    lowerRight = 8
}
