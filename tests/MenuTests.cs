// The menu's tabs, the shop shortcut, Escape with the scene-side pages and the quit popup; UIItemsController's layouts
// and texture styles.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	// The code-built tab's label (panel 21 Home, 22 Play, 23 Shop, 24 Player): bold is the ExoBold font and material.
	static bool Bold(int tab)
	{
		TextMesh label = UIItemsController.Instance.GetUIItem(tab).GetText().GetTextMesh();
		// The font and the material must change together. A mismatch fails here instead of reading
		// as plain.
		Assert.Equal(label.font.name, label.renderer.material.name);
		return label.font.name == "ExoBold";
	}

	static bool Shown(string sceneObject) => GameObject.Find(sceneObject) != null;

	[Fact]
	public void EachTabShowsItsPageAndBoldsItsTab()
	{
		Start();
		Assert.Contains("Welcome in Penalty Tournament", game.Show());
		Run("tap panel 22");
		Assert.Equal("Challenge", Text("panel 509/TextGO"));
		Assert.True(Bold(22));
		Assert.False(Bold(21));
		// Only the chosen tab's page shows, so Home's text is gone under Play.
		Assert.Null(Text("panel 4/TextGO"));
		Run("tap panel 24");
		Assert.Equal("Choose country", Text("panel 722/TextGO"));
		Assert.True(Bold(24));
		Assert.False(Bold(22));
		Run("tap panel 21");
		Assert.Contains("Welcome in Penalty Tournament", Text("panel 4/TextGO"));
		Assert.Null(Text("panel 722/TextGO"));
		Assert.True(Bold(21));
		Assert.False(Bold(24));
		// the shop trades the tab bar for the counters with their "+"
		Run("tap panel 23");
		Assert.Equal("5 water", Text("panel 50028/TextGO"));
		Assert.Equal("10", Text("panel 54/TextGO"));
		// In the shop the tab bar gives way to the counters.
		Assert.Null(Text("panel 21/TextGO"));
		Assert.True(Bold(23));
		Assert.Empty(Errors);
	}

	[Fact]
	public void ThePlusBesideTheVipCardsOpensTheShopOnTheVipPacks()
	{
		Start();
		Run("tap panel 22");
		Run("tap panel 509");	// the challenges show the counters
		Assert.Equal("Category 1", Text("panel 3020/TextGO"));
		Run("tap panel 50");
		Assert.Equal("10 VIP cards", Text("panel 50074/TextGO"));
		Assert.Null(Text("panel 50028/TextGO"));
		Assert.Null(Text("panel 3020/TextGO"));
		Run("tap panel 53");	// and the one beside the water, on the water
		Assert.Equal("5 water", Text("panel 50028/TextGO"));
		Assert.Null(Text("panel 50074/TextGO"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void EscapeAtTheRootAsksToQuitCancelGivesInputBackOkQuits()
	{
		Start();
		Run("key Escape");
		Assert.Equal("Do you want to quit?", Text("popupBase(Clone)/PopupText"));
		Assert.Equal("OK", Text("popupBase(Clone)/popupBtn1"));
		Assert.Equal("Cancel", Text("popupBase(Clone)/popupBtn2"));
		// While the popup is up, the tab under it does not open its page.
		Run("tap panel 22");	// the menu under the popup does not answer
		Assert.Null(Text("panel 509/TextGO"));

		Run("tap popupBtn2");
		Assert.Null(Text("popupBase(Clone)/PopupText"));
		// Cancel only closes the popup and never asks to quit.
		Assert.False(EngineHost.QuitRequested);
		Run("tap panel 22");
		Assert.Equal("Challenge", Text("panel 509/TextGO"));

		Run("key Escape");
		Assert.Equal("Do you want to quit?", Text("popupBase(Clone)/PopupText"));
		Run("tap popupBtn1");
		Assert.True(EngineHost.QuitRequested);
		Assert.Empty(Errors);
	}

	[Fact]
	public void EscapeBringsBackTheScenePageThatWasLeft()
	{
		Start();
		Assert.True(Shown("PlayMenu"));
		Run("tap ToLevels");
		Assert.True(Shown("LevelsMenu"));
		Assert.False(Shown("PlayMenu"));
		Run("key Escape");
		Assert.True(Shown("PlayMenu"));
		Assert.False(Shown("LevelsMenu"));
		Assert.Null(Text("popupBase(Clone)/PopupText"));
		// a tab of the scene's bar, then Escape: back again, and at the root Escape asks to quit
		Run("tap TabShopMain");
		Assert.True(Shown("ShopMain"));
		Run("key Escape");
		Assert.True(Shown("PlayMenu"));
		Assert.False(Shown("ShopMain"));
		Run("key Escape");
		Assert.Equal("Do you want to quit?", Text("popupBase(Clone)/PopupText"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void CentredLayoutsPutEachChildAfterTheOnesBeforeIt()
	{
		Start();
		foreach (ELayuotChildren layout in new[] { ELayuotChildren.centerHorizontal, ELayuotChildren.centerVertical })
		{
			// Ids 95000 + 10 * layout keep the two parents apart. Each parent's children take
			// parent + 1 to parent + 3.
			int parent = UIItemsController.Instance.CreateUIItem(new UIItem(95000 + 10 * (int)layout, "", -1, false, -1, EsnapType.upperLeft,
				EsnapType.upperLeft, new Vector3(0, 0, 1), 0, new Vector2(600, 600), "", 0, false, null, null, ETextureStyle.none, layout));
			UIItem[] children = new[] { 100, 200, 50 }.Select((size, i) => UIItemsController.Instance.GetUIItem(UIItemsController.Instance.CreateUIItem(
				new UIItem(parent + 1 + i, "", parent, false, -1, EsnapType.upperLeft, EsnapType.upperLeft, new Vector3(0, 0, 1), 0,
					new Vector2(size, size))))).ToArray();
			// the gap: (600 - 350) / 4 = 62
			float[] expected = { 62, 62 * 2 + 100, 62 * 3 + 100 + 200 };
			// The horizontal layout is checked on x and the vertical one on y.
			Assert.Equal(expected, children.Select(c => layout == ELayuotChildren.centerHorizontal ? c.GetScreenPosition().x : c.GetScreenPosition().y));
		}
		Assert.Empty(Errors);
	}

	[Fact]
	public void AspectRatioStylesFitTheTextureToTheItemsOwnSize()
	{
		Start();
		foreach (ETextureStyle style in new[] { ETextureStyle.v2_retainAspectRatio, ETextureStyle.v2_retainAspectRatioCrop,
			ETextureStyle.v2_retainAspectRatioCropToCenter })
		{
			// a root item twice as wide as high, with a square texture: half of the texture's height shows
			int id = UIItemsController.Instance.CreateUIItem(new UIItem(96000 + (int)style, "", -1, true, -1, EsnapType.upperLeft,
				EsnapType.upperLeft, new Vector3(0, 0, 1), 0, new Vector2(200, 100), "", 0, false, "UISystem/icons/icon_play", null, style));
			// All three styles give the same scale here, because the item's aspect is the only
			// input that differs from the texture's.
			Assert.Equal(new Vector2(1, 0.5f), UIItemsController.Instance.GetUIItem(id).GetTransform().renderer.material.mainTextureScale);
		}
		Assert.Empty(Errors);
	}

	[Fact]
	public void AListButtonThatWakesBeforeAnyBasicButtonSetsUpThePages()
	{
		Start();
		// activePages is static and outlives the test's starts, so it is kept here and put back at
		// the end.
		var pages = BasicButton.activePages;
		BasicButton.activePages = null;	// as before the first button of a scene wakes
		GameObject go = new GameObject("ListButton");
		// Left inactive while its fields are set, so the button wakes only once targetPage and
		// firstPage hold their values.
		go.SetActive(false);
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Texture"));
		ListButton button = go.AddComponent<ListButton>();
		button.targetPage = new GameObject("Page");
		button.firstPage = true;
		go.SetActive(true);
		// One frame lets the woken button set up the pages before they are read.
		game.Frames(1);
		Assert.Same(button.targetPage, BasicButton.activePages[0]);
		Assert.Empty(Errors);
		BasicButton.activePages = pages;
	}
}
