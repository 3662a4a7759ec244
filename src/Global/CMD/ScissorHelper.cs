using UnityEngine;

public class ScissorHelper : MonoBehaviour
{
	//part of the screen (viewport units) the list camera draws in
	public Rect scissorRect;
}
