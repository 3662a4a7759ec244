// this enum will indicate how a texture will be streatched

public enum EStretchType
{
    /// <summary>
    /// Implicit values: none is 0, stretchY is 1.
    /// </summary>
    none, //streach to defined size of object
	stretchY //strech only along Y, so that original proportions are maintained, acctualy strech source tecture
}
