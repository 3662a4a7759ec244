using UnityEngine;
using System.Collections.Generic;

public class BasicButton : AbstractButton, IClickable
{
	public GameObject targetPage;

	public int pageGroupID; //ID of the group of pages that this button belongs to
	public GameObject prevPage;
	public bool firstPage;
	
	/// <summary>
	/// Keyed by pageGroupID; it holds the page currently shown in each group.
	/// </summary>
	static Dictionary<int, GameObject> actPages;

	public void Awake ()
	{
		Init ();
	}

	public void OnLevelWasLoaded ()
	{
		if (Application.loadedLevel != 6) {
			return;
		}
	}

	void Init ()
	{
		Debug.Log ("[BasicButton] setting up button, page " + pageGroupID + ", firstPage:" + firstPage);

		if (activePages == null) {
			activePages = new Dictionary<int, GameObject> ();
		}
		
		// Registered only when lastResults is null, so with results present the group's entry is
		// left unchanged.
		if (firstPage && GameDataHolder.instance.lastResults == null && targetPage != null) {
			activePages [pageGroupID] = targetPage;
		}

	}

	public override void OnClick ()
	{
		if (targetPage == null) {
			Debug.LogWarning ("[BasicButton] target page not set!");
			return;
		}

		Debug.Log ("[BasicButton] basic button clicked, target page: " + targetPage.name + ", group:" + pageGroupID);

		if (prevPage != null) {
			backTo = prevPage;
		}

		// HomeImage clears the back target; in group 0 any other target goes back to the page
		// shown now.
		if (targetPage.name == "HomeImage") {
			backTo = null;
		} else if (pageGroupID == 0) {
			// The indexer throws if no page was registered for this group, so a firstPage button
			// must have run Init first.
			backTo = activePages [pageGroupID];
		}

		if (activePages[pageGroupID] != null) {
			activePages [pageGroupID].SetActive (false);
		} else {
			Debug.LogError("[BasicButton] active page in group " + pageGroupID + " is null!");
		}

		//save current page as the one we're going to
		targetPage.SetActive (true);
		if (targetPage != null) {
			activePages [pageGroupID] = targetPage;
		}
		AdColonyManager.lastV4VCAmount = AdColony.GetV4VCAmount (); //For some reason, this only gets reported properly when we click any of the main menu buttons
		PlayerInfoController.UpdateAll ();

	}

	public static Dictionary<int, GameObject> activePages {
		get { return actPages; }
		set { actPages = value; }
	}
}
