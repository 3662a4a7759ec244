/// <summary>
/// Implicit values follow order: none is 0, the v2 styles are 1 to 3, and the V1 styles start at 4.
/// Inserting a member renumbers every later one.
/// </summary>
public enum ETextureStyle
{
	none = 0, // It is important to mention that the X fild will be ignored
	/// <summary>
	/// The v2 styles sit first so their numbers stay low and fixed while V1 styles remain only for
	/// reference.
	/// </summary>
	v2_retainAspectRatio, 	// V2 leaves the image scaled and changes the item
							// size accordingly, keeping the image size depended
							// on the width set in the X field (In V2 all 
							// textures retain their original proportions).
							
	v2_retainAspectRatioCrop, // V2 leaves the image size as defined and keeps original image proportions (In V2 the final
							  // size of the texture is defined by snap and
							  // other options, not the size in the UITexture
							  // (not UILabel)
	v2_retainAspectRatioCropToCenter, // same as previous, with center crop
	
	// V1 (outdated - only for reference)
	streachToRatio, // define box so that it fits (is scalled) to fit all avilable pixles without cuttting the image - no more elements on the screen are cut/coverd
		// in this option u need to define the width of the box of which you use the texture, all other pixles, be it on side / top / bottom will be updated so that not to looks stretched
		//regarding teh height, will not matter how big it is, other pixtles on all sides we be added in order to fit the image (satify 4/3 ratio).

	forceRatioStreachToFillParent, //in this option you have the control over the width and the heignt of the object - this control us used to disttort
		// u move top of the image (and the top bottom the image) down so that top of the image covers not distored regio
		// or u move the botto bottom of the image (and the top of the image) up so that top of the image covers not distored regio

	streachToNearestRatio, //in this option you have the control over the width and the heignt of the object - this control us used to disttort
		// what this option does is that it aplies the stretch to the option, that ratio in the image is is not distorted (sacling pixles on x))
					// U have chooice to choose the actual shape.
					// Regarding width or height, it is scalled according to the width or height of the aspect ratio image

	streachToFitRatio, //in this option you have the control over the width and the heignt of the object - this control us used to disttort
		// what this option does is that it aplies the stretch to the option, that ratio in the image is is not distorted (sacling pixles on x))
					// U have chooice to choose the actual shape.
					// Regarding width or height, it is scaled according to the width or height of the onject that we are filling the texture

	tile, //texture is repeated ( pasted ) over and over until it fills are of the defined object dimmensions

	tileToFitParent, //textude is repeated ( pasted ) over and over until it fills are of the parent object dimmensions

	tileX, //tile only along X axes (tile only along one axes (other is then denined by the object), this will prevent from tiles standing eachother to close
    /// <summary>
    /// autoFil is 11, the last implicit value; new members belong after it.
    /// </summary>
    autoFil
}
