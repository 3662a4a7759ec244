/*
 * Switches pages like BasicButton, then shows shopPage as the active page of group 1.
 */
using UnityEngine;

public class ToShopButton : BasicButton, IClickable
{
	public GameObject shopPage;


	public override void OnClick ()
	{
		//prevents the current page from refilling to 5
		AnalyticsOnEnable.dontSendFlag = true;
		// Hides the current page of this button's group and shows targetPage.
		base.OnClick ();

		Debug.Log ("click");
		activePages [1].SetActive (false);
		activePages [1] = shopPage;
		// The flag is cleared before shopPage is activated, so the shop page's own analytics still
		// send.
		AnalyticsOnEnable.dontSendFlag = false;
		shopPage.SetActive (true);
		
		PlayerInfoController.UpdateAll ();
	}
}
