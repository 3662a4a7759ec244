/*
 * Tab-style BasicButton that shows its icon and uses the top or bottom half of the texture to mark
 * whether its target page is the active page of its group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ListButton : BasicButton, IUIUpdatable
{
	public Texture icon;

	void Awake ()
	{
		// Runs BasicButton's Init, which creates activePages if needed.
		base.Awake ();
		renderer.material.mainTexture = icon;
		// A vertical scale of 0.5 shows half of the texture; the offsets in SetActiveStateC choose
		// which half.
		renderer.material.SetTextureScale ("_MainTex", new Vector2 (1.25f, 0.5f));
		
		PlayerInfoController.RegisterUpdatable (this);

		// Unlike Init, this registers the first page whatever the state of lastResults.
		if (firstPage) {
			if (targetPage != null) {
				activePages [pageGroupID] = targetPage;
			}
			targetPage.SetActive (true);
		} else {
			targetPage.SetActive (false);
		}

		SetActiveState ();
	}

	void OnDestroy ()
	{
		PlayerInfoController.UnregisterUpdatable (this);
	}

	public override void OnClick ()
	{
		base.OnClick ();
	}

	public void SetActiveState ()
	{
		// Started on GameDataHolder.instance, so the coroutine does not depend on this button's
		// object being active.
		GameDataHolder.instance.StartCoroutine (SetActiveStateC ());
	}

	IEnumerator SetActiveStateC ()
	{
		// Waits for the end of the frame, so page switches made later in the same frame are seen
		// before comparing.
		yield return new WaitForEndOfFrame ();
		
		
		Debug.Log (
				"pageGroupID:" + pageGroupID +
					" name:" + activePages [pageGroupID].name +
					" target:" + targetPage);
		
		// Offset 0 is used when this button's target page is the group's active page, and offset
		// 0.5 otherwise.
		if (activePages [pageGroupID] == targetPage) {
			renderer.material.SetTextureOffset ("_MainTex", new Vector2 (-0.125f, 0f));
		} else {
			renderer.material.SetTextureOffset ("_MainTex", new Vector2 (-0.125f, 0.5f));
		}
	}

	public void UpdateUI ()
	{
		SetActiveState ();
	}
}
