/*
 * Slides a row of panes one at a time. A swipe, Next or Prev picks the neighbouring index, and
 * ShowPane then shifts every pane and refreshes the PaneNext and PanePrev buttons that control
 * this script.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaneSwipeNew : MonoBehaviour, ISwipeable
{
	private const int paneXOffset = 600; //same as ShopUIController.itemXOffset

	public List<Transform> panes = new List<Transform> ();
	public int activeItemIndex = 0;
	public int offsetLastPane = 1;

	bool swiped = false;

	void Update ()
	{
		//one pane per swipe
		if (Input.GetMouseButtonUp (0)) {
			swiped = false;
		}
	}

	public void OnSwipe (Vector3 deltaPosition)
	{
		if (swiped) {
			return;
		}
		swiped = true;

		// A leftward drag (negative x) shows the next pane.
		if (deltaPosition.x < 0) {
			Next ();
		} else {
			Prev ();
		}
	}

	public void Next ()
	{
		// With offsetLastPane 1 and 5 panes, Next stops at index 4.
		if (activeItemIndex < panes.Count - offsetLastPane) {
			ShowPane (activeItemIndex + 1);
		}
	}

	public void Prev ()
	{
		if (activeItemIndex != 0) {
			ShowPane (activeItemIndex - 1);
		}
	}

	public void ShowPane (int index)
	{
		// Going from index 2 to 3 gives a shift of (2-3)*600 = -600, so every pane moves left by
		// one pane width.
		Vector3 shift = new Vector3 ((activeItemIndex - index) * paneXOffset, 0, 0);
		foreach (Transform pane in panes) {
			pane.position += shift;
		}
		activeItemIndex = index;

		foreach (PaneNext next in transform.parent.GetComponentsInChildren<PaneNext> ()) {
			if (next.controlledScript == this) {
				next.UpdateState ();
			}
		}
		foreach (PanePrev prev in transform.parent.GetComponentsInChildren<PanePrev> ()) {
			if (prev.controlledScript == this) {
				prev.UpdateState ();
			}
		}
	}
}
