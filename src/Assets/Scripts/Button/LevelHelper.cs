using UnityEngine;

public class LevelHelper : MonoBehaviour
{
	public bool reqInfoDisplayed = false;
	public Level l;
	public PaneSwipeNew swipeScript;

	void Start ()
	{
		//the cards are the panes of the level list, in level order
		l = GameDataHolder.instance.challengeLevels [swipeScript.panes.IndexOf (transform)];
	}
}
