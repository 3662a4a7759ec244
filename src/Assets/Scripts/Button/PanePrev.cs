/*
 * Previous-pane arrow for a PaneSwipeNew, shown inactive at index 0; clicks call Prev.
 */
using UnityEngine;

public class PanePrev : AbstractButton, IClickable
{
	public PaneSwipeNew controlledScript;
	public Texture inactiveTex;
	public Texture activeTex;
	
	bool isActive {
		get { return controlledScript.activeItemIndex != 0; }
	}
	
	void Awake ()
	{
		// Unlike PaneNext, this reads controlledScript at once, so it must be assigned before
		// Awake.
		UpdateState ();
	}
	
	public void UpdateState ()
	{
		if (isActive) {
			renderer.material.mainTexture = activeTex;
		} else {
			renderer.material.mainTexture = inactiveTex;
		}
	}
	
	public override void OnClick ()
	{
		controlledScript.Prev ();
	}
}
