/*
 * Next-pane arrow for a PaneSwipeNew: clicks call Next, and the texture shows whether a further
 * pane can be reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PaneNext : AbstractButton, IClickable
{
	public PaneSwipeNew controlledScript;
	public Texture inactiveTex;
	public Texture activeTex;
	
	bool isActive {
		// With 5 panes and offsetLastPane 1, the arrow is active for indices 0 to 3 and inactive
		// at 4.
		get { return controlledScript.activeItemIndex < controlledScript.panes.Count - controlledScript.offsetLastPane; }
	}
	
	void Awake ()
	{
		StartCoroutine (UpdateStateC ());
	}

	IEnumerator UpdateStateC ()
	{
		// Waits frame by frame until the controlled script and its pane list exist, then sets the
		// texture once.
		while (controlledScript == null) {
			yield return null;
		}
		while (controlledScript.panes == null) {
			yield return null;
		}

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
		controlledScript.Next ();
	}
}
