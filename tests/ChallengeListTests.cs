// The challenge list's levels: unlocking with VIP cards, skipping a cool-down with water, too few of
// either, playing, cups, a cool-down running out; the scene-side level groups and level cards.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A Start() later in a test starts the game again and reads back what was saved, so the asserts
/// after it check the saves, not the live objects.
/// </summary>
public class ChallengeListTests : GameTest
{
	// Play, Challenge, then category 1's Play: its levels 1-3, 22 items a level from 3504 (Play text +6,
	// water Unlock +10, VIP Unlock +14, name +15, timer +16, required points +18, cups +3, +17, +21).
	void OpenCategory1()
	{
		Run("tap panel 22");
		Run("tap panel 509");
		Run("tap panel 3011");
	}

	/// <summary>
	/// Indexes start at 0: Challenge(0) is the list's level 1 ("1 First kick") and Challenge(1) is
	/// its level 2.
	/// </summary>
	static Level Challenge(int id) => GameDataHolder.instance.challengeLevels[id];

	/// <summary>
	/// Offsets 3, 17 and 21 from a level's first item are its three cups. The texture name tells
	/// gold from black.
	/// </summary>
	static string[] Cups(int firstItem) =>
		new[] { 3, 17, 21 }.Select(i => UIItemsController.Instance.GetUIItem(firstItem + i).GetTransform().renderer.material.mainTexture.name).ToArray();

	[Fact]
	public void VipCardsUnlockALevelAndTheEarlierOnes()
	{
		Start();
		// The arguments go points, water, VIP cards: this gives the 5 cards level 3 will cost.
		PlayerDataHolder.instance.ChangeGlobalScores(0, 0, 5);
		OpenCategory1();
		Assert.Equal("Unlock", Text("panel 3540/TextGO"));
		// 5 = level 3's own 3 cards + level 2's 2 (Challenge(2) and Challenge(1) in DataTests' 2 +
		// 3 + 4).
		Assert.Equal("5", Text("panel 3561/TextGO"));	// level 3 costs its own and level 2's cards
		Run("swipe 360 300 360 600");	// level 3's buttons up into the list
		Run("tap panel 3562");
		Assert.Equal("Do you want to unlock this level / using VIP cards?", Text("popupBase(Clone)/PopupText"));
		// On popupBase, popupBtn1 accepts. On the inHouse2 shop offer, popupBtn1 is NOT NOW.
		Run("tap popupBtn1");
		// 3532 and 3554 are the Play texts of levels 2 and 3 (first items 3526 and 3548, +6).
		// Level 2's VIP Unlock at 3540 is gone once paid.
		Assert.Equal("Play", Text("panel 3532/TextGO"));
		Assert.Equal("Play", Text("panel 3554/TextGO"));
		Assert.Null(Text("panel 3540/TextGO"));
		Assert.Equal("0", Text("Header/VipCount"));
		Run("wait 2");	// no cards left: the shop's offer
		Assert.Equal("If you want to play more get VIP cards or water bottles.", Text("inHouse2(Clone)/PopupText"));
		Start();
		// Challenge(3) is past category 1's levels 1-3, so this unlock leaves it locked.
		Assert.False(Challenge(1).isLockedByPoints);
		Assert.False(Challenge(2).isLockedByPoints);
		Assert.True(Challenge(3).isLockedByPoints);
		Assert.Equal(0, PlayerDataHolder.instance.premiumPoints);
		Assert.Empty(Errors);
	}

	[Fact]
	public void WaterSkipsACoolDownAndCancelSpendsNothing()
	{
		Start();
		Challenge(0).TimeLockCheck(true);	// as after a play
		OpenCategory1();
		// While the cool-down runs, the Play text is hidden and Text gives null. 3514 is level 1's
		// water Unlock.
		Assert.Null(Text("panel 3510/TextGO"));
		Run("tap panel 3514");
		Assert.Equal("Do you want to skip waiting time / using water bottles?", Text("popupBase(Clone)/PopupText"));
		Run("tap popupBtn1");
		Assert.Equal("Play", Text("panel 3510/TextGO"));
		// The skip costs level 1's one bottle: 9 left.
		Assert.Equal("9", Text("Header/WaterCount"));
		Start();
		Assert.False(Challenge(0).isLockedByTime);
		Assert.Equal(9, PlayerDataHolder.instance.waterBottles);
		// locked again, the skip cancelled
		Challenge(0).TimeLockCheck(true);
		OpenCategory1();
		Run("tap panel 3514");
		// popupBtn2 cancels: the level stays locked and no water is spent.
		Run("tap popupBtn2");
		Assert.Null(Text("panel 3510/TextGO"));
		Assert.Equal("Unlock", Text("panel 3514/TextGO"));
		Assert.Equal("9", Text("Header/WaterCount"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void TooFewCardsOrTooLittleWaterOffersTheShop()
	{
		Start();
		Challenge(0).TimeLockCheck(true);
		// With the water taken away and no VIP cards from the start, neither unlock can be paid.
		PlayerDataHolder.instance.ChangeGlobalScores(0, -10, 0);
		OpenCategory1();
		Run("tap panel 3540");	// level 2: 2 cards, none
		Assert.Equal("You don't have enough vip cards. / Do you want to buy more now?", Text("inHouse2(Clone)/PopupText"));
		Run("tap popupBtn1");	// NOT NOW
		Run("tap panel 3514");	// level 1's skip: 1 water, none
		Assert.Equal("You don't have enough water bottles. / Do you want to buy more now?", Text("inHouse2(Clone)/PopupText"));
		// NOT NOW again closes the offer and leaves both locks and both Unlock texts as they were.
		Run("tap popupBtn1");
		Assert.Null(Text("inHouse2(Clone)/PopupText"));
		Assert.True(Challenge(1).isLockedByPoints);
		Assert.True(Challenge(0).isLockedByTime);
		Assert.Equal("Unlock", Text("panel 3540/TextGO"));
		Assert.Equal("Unlock", Text("panel 3514/TextGO"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void PlayLoadsLevel7WithTheChosenLevel()
	{
		Start();
		PlayerDataHolder.instance.ChangeGlobalScores(2, 0, 0);	// the points level 2 needs
		OpenCategory1();
		// 3532 is level 2's Play (3526 + 6). currentLevelID is its index, 1.
		Run("tap panel 3532");
		Run("wait 1");
		// Play always goes through scene 7; the chosen level is carried in GameDataHolder.
		Assert.Equal(7, Application.loadedLevel);
		Assert.Equal(ELevelType.challengeLevel, GameDataHolder.instance.currentLevelTypePlaying);
		Assert.Equal(1, GameDataHolder.instance.currentLevelID);
		Assert.Equal(1, LevelControllerChallenge.instance.thisLevel.ID);
		Assert.Empty(Errors);
	}

	[Fact]
	public void ALevelShowsItsNamePointsAndEachOfItsCups()
	{
		Start();
		// Two cups earned on Challenge(0): its first two cups are gold, the third black.
		Challenge(0).scoreTrophies = 2;
		OpenCategory1();
		Assert.Equal("1 First kick", Text("panel 3519/TextGO"));
		Assert.Equal("2 Boxes", Text("panel 3541/TextGO"));
		Assert.Equal("2", Text("panel 3544/TextGO"));	// the points level 2 needs
		Assert.Equal(new[] { "icon_cup_gold", "icon_cup_gold", "icon_cup_black" }, Cups(3504));
		Assert.Equal(new[] { "icon_cup_black", "icon_cup_black", "icon_cup_black" }, Cups(3526));
		Run("tap panel 3501");	// back to the categories: 2 of category 1's 9 cups
		// 2 / 9 = 22.2%, shown as 22%.
		Assert.Equal("Progress:  / 22%", Text("panel 3007/TextGO"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void APlayedLevelCoolsDownThenOpensWithItsTries()
	{
		Start();
		OpenCategory1();
		// Played from the list. After the swipes, taps and waits below, the level is back on the
		// list, locked by time.
		Run("tap panel 3510");
		Run("wait 2");
		for (int i = 0; i < 5; i++)
		{
			Run("swipe 360 100 360 700");
			Run("wait 4");
		}
		Run("tap panel 90022");
		Run("tap panel 90031");
		Run("wait 3");
		Level l = Challenge(0);
		Assert.True(l.isLockedByTime);
		// The pattern lets the timer read 00m or 01m, so the wait left must be under two minutes
		// when checked.
		Assert.Matches(@"^Wait / 00h:0[01]m:\d\ds$", Text("panel 3520/TextGO"));
		Assert.Null(Text("panel 3510/TextGO"));
		// Moving the end into the past stands in for waiting out the cool-down. The next frame
		// reopens the level.
		l.coolDownTimePoint = DateTime.Now.AddSeconds(-1);
		Run("wait 1");
		Assert.Equal("Play", Text("panel 3510/TextGO"));
		Assert.Null(Text("panel 3520/TextGO"));
		Assert.False(l.isLockedByTime);
		// Reopening refills the tries.
		Assert.Equal(l.tries, l.triesLeft);
		Assert.Empty(Errors);
	}

	[Fact]
	public void ALevelGroupOpensAtItsPointsAndItsCardPlaysItsLevel()
	{
		Start();
		Run("tap LevelGroup1");	// France needs 6 points
		Assert.Contains("[Log] Level group 1 needs 6 points", log);
		// A refused tap stores nothing: the group's key is only written once the group opens.
		Assert.False(PlayerPrefs.HasKey("player.alreadyUnlockedGroups.1"));
		PlayerDataHolder.instance.ChangeGlobalScores(6, 0, 0);
		Run("tap LevelGroup1");
		Assert.NotNull(GameObject.Find("LevelsMenu"));
		// 3 is level group 1's firstLevelID (see DataTests), so the pager opens at the group's
		// first level.
		Assert.Equal(3, GameObject.Find("LevelPager").GetComponent<PaneSwipeNew>().activeItemIndex);	// its first level
		Assert.Equal(1, PlayerPrefs.GetInt("player.alreadyUnlockedGroups.1"));
		Assert.Null(GameObject.Find("VipUnlockButton3"));
		Assert.Null(GameObject.Find("PlayButton4"));	// the next card's level needs 9 points: it offers the VIP unlock
		Assert.NotNull(GameObject.Find("VipUnlockButton4"));
		Run("tap PlayButton3");
		Run("wait 1");
		Assert.Equal(7, Application.loadedLevel);
		Assert.Equal(3, GameDataHolder.instance.currentLevelID);
		Assert.Equal(ELevelType.challengeLevel, GameDataHolder.instance.currentLevelTypePlaying);
		Assert.Equal(3, LevelControllerChallenge.instance.thisLevel.ID);
		// Restarting reads alreadyUnlockedGroups back from the prefs. Group 0 was never opened, so
		// it stays false.
		Start();
		Assert.True(PlayerDataHolder.instance.alreadyUnlockedGroups[1]);
		Assert.False(PlayerDataHolder.instance.alreadyUnlockedGroups[0]);
		Assert.Empty(Errors);
	}
}
