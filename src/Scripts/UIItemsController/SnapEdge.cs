[System.Serializable]
public enum SnapEdge
{
    Left = 0,
    Right = 1
}
