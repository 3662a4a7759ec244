// The shop: buying with VIP cards, too few cards, the VIP packs and the store, the scene-side shop's pages, free water.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	// Code-built shop (panel 23): categories 50160 water, 50170 VIP packs, 50180 balls; the "Buy" labels and price buttons.
	const string BuyFiveWater = "tap panel 50032", BuyFifteenWater = "tap panel 50045", BuyFireBalls = "tap panel 50130", BuyTenVip = "tap panel 50076";

	/// <summary>
	/// Reads as "N vip, N water" from the shop's two counters.
	/// </summary>
	string Counters() => Text("panel 51/TextGO") + " vip, " + Text("panel 54/TextGO") + " water";

	/// <summary>
	/// Treated as 0 when the player has no ball dictionary or no entry for the type.
	/// </summary>
	static int Balls(BallType type) => PlayerDataHolder.instance.player.myBalls?.GetValueOrDefault(type) ?? 0;

	static GameObject Page(int i) => ShopUIController.instance.shopPages[i];

	// The item of the scene-side shop page that is in view (the pane at the page's centre).
	static string InView(int page) => Page(page).GetComponent<PaneSwipeNew>().panes
		.Single(p => Mathf.Abs(p.position.x - Page(page).transform.position.x) < 1).Find("name").GetComponent<TextMesh>().text;

	static bool Lit<T>(int page) where T : Component
	{
		Renderer arrow = Page(page).GetComponentInChildren<T>().renderer;
		// The arrowActive texture means the arrow can still move the page.
		return arrow.material.mainTexture.name == "arrowActive";
	}

	[Fact]
	public void BuyingWithCardsChangesTheCountersAndStaysAfterARestart()
	{
		Start();
		PlayerDataHolder.instance.ChangeGlobalScores(0, 0, 5);
		Run("tap panel 23");
		Run(BuyFiveWater);
		// Five water for one card: cards go from 5 to 4 and water from 10 to 15.
		Assert.Equal("4 vip, 15 water", Counters());
		Run("tap panel 50180");
		Assert.Equal("Fire ball", Text("panel 50126/TextGO"));
		Run(BuyFireBalls);
		// The fire balls cost two cards: 4 to 2.
		Assert.Equal("2 vip, 15 water", Counters());
		Assert.Equal(3, Balls(BallType.Fire));
		Assert.Empty(Errors);

		Start();
		Assert.Equal("2", Text("Header/VipCount"));
		Assert.Equal("15", Text("Header/WaterCount"));
		Assert.Equal(3, Balls(BallType.Fire));
	}

	[Fact]
	public void TooFewCardsAskToBuyMoreAndBuyNothing()
	{
		Start();
		Run("tap panel 23");
		Run(BuyFifteenWater);
		Assert.StartsWith("You don't have enough vip cards.", Text("inHouse2(Clone)/PopupText"));
		// Nothing was bought.
		Assert.Equal("0 vip, 10 water", Counters());
		Run("tap popupBtn1");	// NOT NOW
		Assert.Null(Text("inHouse2(Clone)/PopupText"));
		Run(BuyFifteenWater);
		Run("tap popupBtn2");	// BUY: the scene-side shop on the VIP packs
		Assert.Null(Text("inHouse2(Clone)/PopupText"));
		Assert.True(Page(1).activeInHierarchy);
		Assert.False(Page(2).activeInHierarchy);	// the page the shop opened on gave way

		// the scene-side shop sends a player short of cards to the VIP packs as well (its page 2 holds the balls, group 2)
		Run("tap ShopWaterTab");
		Assert.False(Page(1).activeInHierarchy);
		// The scene-side Buy on the balls page, with 0 cards.
		Run("tap buy");
		Assert.True(Page(1).activeInHierarchy);
		Assert.False(Page(2).activeInHierarchy);
		Assert.Equal(0, PlayerDataHolder.instance.premiumPoints);
		Assert.Equal(0, Balls(BallType.Quick));
		Assert.Empty(Errors);
	}

	[Fact]
	public void AVipPackIsGivenOnlyWhenTheStoreAnswersPaid()
	{
		Start();
		Run("tap panel 23");
		Run("tap panel 50170");
		Assert.Equal("10 VIP cards", Text("panel 50074/TextGO"));
		Run(BuyTenVip);
		// By default the store answers unpaid, and no cards are given.
		Assert.Contains("[Log] [Store] purchase vip_cards_10: unpaid", log);
		Assert.Equal("0 vip, 10 water", Counters());
		try
		{
			// Makes the store answer paid for this id. It is cleared in finally, since statics
			// outlive the test.
			StoreManager.testPaidPurchaseID = "vip_cards_10";
			Run(BuyTenVip);
			Assert.Equal("10 vip, 10 water", Counters());
			Assert.Equal("10", Text("Header/VipCount"));
		}
		finally
		{
			StoreManager.testPaidPurchaseID = null;
		}
		Start();
		Assert.Equal("10", Text("Header/VipCount"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void TheSceneShopPagesThroughItsItemsAndHidesTheBannersWhileOpen()
	{
		Start();
		Assert.False(ShopEnableDisable.shopEnabled);
		Run("tap TabShopMain");
		Assert.True(ShopEnableDisable.shopEnabled);
		// Interstitial ads stay off while the shop is open and come back when it closes.
		Assert.False(AdManager.canShowInterstitial);
		Run("tap ShopVipTab");
		Assert.Equal("10 VIP cards", InView(1));
		Assert.True(Lit<PaneNext>(1));
		Assert.False(Lit<PanePrev>(1));
		// The packs run 10, 30, 100, so two steps reach the last one.
		Run("tap PaneNext");
		Run("tap PaneNext");
		Assert.Equal("100 VIP cards", InView(1));
		Assert.False(Lit<PaneNext>(1));
		Assert.True(Lit<PanePrev>(1));
		Run("tap PaneNext");	// the last stays
		Assert.Equal("100 VIP cards", InView(1));
		Run("tap PanePrev");
		Assert.Equal("30 VIP cards", InView(1));

		Vector3 at = Scenes.UICamera().WorldToScreenPoint(Page(1).transform.position);
		// The page centre in screen pixels, so the swipes start on the page.
		int x = (int)at.x, y = (int)at.y;
		Run("tap 700 640");	// a swipe moves what is under the finger, not under the last tap
		// A 400-pixel swipe to the left shows the next pack, and the reverse swipe shows the
		// previous one.
		Run($"swipe {x + 200} {y} {x - 200} {y}");
		Assert.Equal("100 VIP cards", InView(1));
		Run($"swipe {x - 200} {y} {x + 200} {y}");
		Assert.Equal("30 VIP cards", InView(1));

		Run("key Escape");
		Assert.False(Page(1).activeInHierarchy);
		Assert.False(ShopEnableDisable.shopEnabled);
		Assert.True(AdManager.canShowInterstitial);
		Assert.Empty(Errors);
	}

	// The free items' own buttons: with the shipped data the water packs (group 0) lie on the same page and the
	// same spots as the free items (ShopUIController keeps page 0 for them), so a tap there would buy water too.
	[Fact]
	public void FreeWaterFindsNoVideoAndNoOfferWallAndGivesNothing()
	{
		Start();
		Run("tap TabShopMain");
		Run("tap ShopFreeTab");
		Assert.Equal(new[] { "Free water", "Watch a video" }, Page(0).GetComponentsInChildren<ShopBuyButton>()
			.Where(b => b is AdColonyButton || b is tapJoyButton).Select(b => b.item.GetName()));

		Page(0).GetComponentInChildren<AdColonyButton>().OnClick();
		Assert.Equal("Sorry, currently there are / no videos for your region.", Text("popupInfo(Clone)/PopupText"));
		Run("tap popupBtn1");
		Assert.Null(Text("popupInfo(Clone)/PopupText"));
		// Closing the popup gives input back to the menu.
		Assert.True(MainMenuController.inputEnabled);

		Page(0).GetComponentInChildren<tapJoyButton>().OnClick();
		Assert.Contains("[Warning] [Tapjoy] offer wall unavailable: no connection", log);
		// Still the 10 bottles from the start.
		Assert.Equal(10, PlayerDataHolder.instance.waterBottles);
		Assert.Empty(Errors);
	}
}
