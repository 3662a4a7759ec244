/*
 * Logs clicks and passes swipes on to the ISwipeable script on its parent object.
 */
using UnityEngine;

public class ChallengeModeButton : AbstractButton, IClickable
{
	private ISwipeable parentScript;
	// Use this for initialization
	void Start ()
	{
		// Takes the parent's first MonoBehaviour; if that is not an ISwipeable the cast gives null
		// and OnSwipe will throw.
		parentScript = transform.parent.GetComponent<MonoBehaviour> () as ISwipeable;
	}
	
	public override void OnClick ()
	{
		Debug.Log ("Challenge mode click");
	}
	
	public void OnSwipe (Vector3 deltaPosition)
	{
		Debug.Log ("Swipe with direction: " + deltaPosition + ", passing to parent");
		parentScript.OnSwipe (deltaPosition);
	}
}
