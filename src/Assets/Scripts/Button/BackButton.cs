/*
 * Returns to the page stored in the shared AbstractButton.backTo, or closes the popup when none is
 * stored.
 */
using UnityEngine;

public class BackButton : AbstractButton, IClickable
{
	public override void OnClick ()
	{
		Back ();
	}
	
	public static void Back ()
	{
		// A null backTo means there is no page to return to, so the back action exits the current
		// popup instead.
		if (backTo == null) {
			PopupHelper.ExitPopup ();
		} else {
			// workaround for the shop > character customization case
			if (BasicButton.activePages[0] == backTo)
			{
				BasicButton.activePages[1].SetActive(false);
				backTo = backTo.GetComponent<PageController>().prevPage;
				// Group 1 is reset to the third shop page, so the shop, not the customization
				// page, ends up showing.
				BasicButton.activePages[1] = ShopUIController.instance.shopPages[2];
				ShopUIController.instance.shopPages[2].SetActive(true);
			}
			else
			{
				BasicButton.activePages[0].SetActive(false);
				BasicButton.activePages[0] = backTo;
				backTo.SetActive(true);
				// Moves backTo one step further along the PageController.prevPage chain, so
				// repeated Back calls unwind several pages in turn.
				backTo = backTo.GetComponent<PageController>().prevPage;
			}
			PlayerInfoController.UpdateAll();
		}
	}
}
