/*
 * Opens a level group once the player's global score reaches its threshold. It marks the group
 * unlocked in memory and in PlayerPrefs, then opens the levels page at the group's first level.
 * Below the threshold it only logs.
 */
using UnityEngine;

public class CountrySelectionController : MonoBehaviour
{
	public BasicButton toLevelsPage;
	public PaneSwipeNew levels;

	static CountrySelectionController _instance;

	void Awake ()
	{
		_instance = this;
	}

	public static void SelectLevelGroup (int id)
	{
		LevelGroup group = GameDataHolder.instance.levelGroups [id];

		if (PlayerDataHolder.instance.globalScore < group.pointsToUnlock) {
			Debug.Log ("Level group " + id + " needs " + group.pointsToUnlock + " points");
			return;
		}

		PlayerDataHolder.instance.alreadyUnlockedGroups [id] = true;
		PlayerPrefs.SetInt ("player.alreadyUnlockedGroups." + id, 1);

		_instance.toLevelsPage.OnClick ();
		_instance.levels.ShowPane (group.firstLevelID);
	}
}
