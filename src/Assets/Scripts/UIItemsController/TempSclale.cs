/// <summary>
/// Implicit values 0 to 3; inserting a member shifts every later value.
/// </summary>
public enum TempSclale
{
	none, //streach to defined size of object
	retainAspectRatio, // scale to fit this object - no more elements on the screen are cut/coverd

	retainAspectRatioCrop, // in this option u need to define width in teh X field, and the top and bottom of the image wil be cut off
	// in this option u need to define the width of the box of which you use the texture, all other pixles, be it on side / top / bottom will be updated so that not to looks stretched
	//regarding teh height, will not matter how big it is, other pixtles on all sides we be added in order to fit the image (satify 4/3 ratio).

	retainAspectRatioCropToCenter // with center crop
}
