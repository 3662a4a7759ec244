/*
 * Passes its id to CountrySelectionController to select that level group.
 */
using UnityEngine;

public class LevelGroupButton : AbstractButton
{
	public int id;
	
	public override void OnClick ()
	{
		Debug.Log ("Selecting level group " + id);
		CountrySelectionController.SelectLevelGroup (id);
	}
}
