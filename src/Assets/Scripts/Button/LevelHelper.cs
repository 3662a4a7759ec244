using UnityEngine;

public class LevelHelper : MonoBehaviour
{
	public bool reqInfoDisplayed = false;
	public Level l;
	public PaneSwipeNew swipeScript;
	public GameObject playButton, vipButton, waterButton;

	void Start ()
	{
		//the cards are the panes of the level list, in level order
		l = GameDataHolder.instance.challengeLevels [swipeScript.panes.IndexOf (transform)];
	}

	//the card offers what its level allows: a VIP unlock, a water skip or play
	void Update ()
	{
		bool byPoints = l.isLockedByPoints && l.requiredPoints > PlayerDataHolder.instance.globalScore;
		vipButton.SetActive (byPoints);
		waterButton.SetActive (!byPoints && l.isLockedByTime);
		playButton.SetActive (!byPoints && !l.isLockedByTime);
	}
}
