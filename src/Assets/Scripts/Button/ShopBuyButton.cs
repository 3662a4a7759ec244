/*
 * Buys shop items. A click sends the ad and offer subclasses to their own flows, sends players who
 * are short of VIP cards to the VIP page, and otherwise calls BuyItem, which UIControl also calls.
 * VIP cards go through the store and add cards. Other items cost cards and add water or balls, and
 * the shown scores are then refreshed.
 */
using UnityEngine;

public class ShopBuyButton : AbstractButton
{
	public static ToShopButton toVipPage;

	public ShopItem item; //set by ShopItemUI.SetupItem

	public override void OnClick ()
	{
		if (this is AdColonyButton) {
			PopupHelper.AdColonyConfirm ();
			return;
		}
		if (this is tapJoyButton) {
			TapjoyWrapper.instance.ShowOffers ();
			return;
		}
		if (toVipPage != null && item.GetThisItemType () != ERewardType.vipCard && PlayerDataHolder.instance.premiumPoints < item.GetPrice ()) {
			toVipPage.OnClick ();
			return;
		}
		BuyItem (item);
	}

	public static void BuyItem (ShopItem item)
	{
		PlayerDataHolder holder = PlayerDataHolder.instance;

		if (item.GetThisItemType () == ERewardType.vipCard) {
			//VIP cards are bought with money
			if (!StoreManager.Purchase (item.shopIdString)) {
				return;
			}
			holder.ChangeGlobalScores (0, 0, item.quantity);
		} else {
			//everything else is bought with VIP cards
			if (holder.premiumPoints < item.GetPrice ()) {
				PopupHelper.PopupNotEnoughVips ();
				return;
			}
			if (item.GetThisItemType () == ERewardType.water) {
				holder.ChangeGlobalScores (0, item.quantity, -item.GetPrice ());
			} else {
				holder.ChangeGlobalScores (0, 0, -item.GetPrice ());
				// Any item type other than water or vipCard is cast straight to a ball type.
				holder.ChangeBalls ((BallType)item.GetThisItemType (), item.quantity);
			}
		}

		PlayerInfoController.UpdateAll ();
		MainLoader.instance.uiUpdater.UpdateScores ();
	}
}
