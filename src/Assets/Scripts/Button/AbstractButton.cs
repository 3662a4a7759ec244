/*
 * Base for clickable buttons; the static backTo is shared by every button and read by BackButton.
 */
using UnityEngine;

public abstract class AbstractButton : MonoBehaviour,IClickable
{
	public static GameObject backTo;
	
	
	public abstract void OnClick ();
}
