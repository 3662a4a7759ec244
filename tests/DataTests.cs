// The data the game rests on: the shipped XML read into GameDataHolder, the save strings of PlayerPrefsController (in any
// locale), and Level's unlock and cool-down rules.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a fresh game with Start() against the prefs file that GameTest gives it. The
/// tests that call Start() a second time read back what the first start saved to that file.
/// </summary>
public class DataTests : GameTest
{
	/// <summary>
	/// These are expression-bodied, so every use reads the static instance again instead of keeping
	/// one from an earlier Start.
	/// </summary>
	GameDataHolder data => GameDataHolder.instance;
	PlayerDataHolder player => PlayerDataHolder.instance;
	PlayerPrefsController store => MainLoader.instance.playerPrefsController;

	[Fact]
	public void XmlControllerReadsEveryElementKindOfTheShippedFiles()
	{
		Start();
		// Range(0, 21) is the ids 0 through 20. The keys are sorted because a Dictionary's
		// enumeration order is not guaranteed.
		Assert.Equal(Enumerable.Range(0, 21), data.texts.Keys.OrderBy(k => k));
		Assert.Equal("Flies twice as fast", data.GetText(20));

		Assert.Equal(Enumerable.Range(0, 6), data.challengeLevels.Keys.OrderBy(k => k));
		Level l = data.challengeLevels[1];
		// The arrays are compared element by element as boxed objects, so the literals must carry
		// each field's own type (120f, 2f, false). A boxed int 2 does not equal a boxed float 2f.
		Assert.Equal(new object[] { 1, "Boxes", "Break the boxes", 120f, 90f, 2, "levels/level_2", 3, 3, 2, 2, false, 0, 5, 4, 2f },
			new object[] { l.ID, l.name, l.mainText, l.maxPlayTime, l.coolDownTime, l.requiredPoints, l.texturePath, l.tries,
				l.triesLeft, l.costToUnlockPremium, l.costToUnlockWater, l.isGroupParent, l.group, l.maxShots, l.targets, l.shieldTurnTime });
		Assert.Equal(new[] { 15, 30, 45, 2, 3, 2 }, new[] { l.pointsForBronze, l.pointsForSilver, l.pointsForGold,
			l.challengeBronzeRewardCount, l.challengeSilverRewardCount, l.challengeGoldRewardCount });
		Assert.Equal(new[] { ERewardType.water, ERewardType.water, ERewardType.FireBall },
			new[] { l.challengeBronzeRewardID, l.challengeSilverRewardID, l.challengeGoldRewardID });
		Assert.NotNull(l.texture);
		// Level 3 is the parent of group 1, which matches the firstLevelID of 3 that level group 1
		// declares below.
		Assert.True(data.challengeLevels[3].isGroupParent);
		Assert.Equal(1, data.challengeLevels[3].group);

		Assert.Equal(new[] { 0, 1 }, data.levelGroups.Keys.OrderBy(k => k));
		LevelGroup g = data.levelGroups[1];
		Assert.Equal(new object[] { 1, "France", "stadiums/2_France", 6, 3 },
			new object[] { g.id, g.name, g.backgroundPath, g.pointsToUnlock, g.firstLevelID });

		// Single() throws unless the shipped data holds exactly one tournament level.
		Level t = data.tournamentLevels.Single().Value;
		Assert.Equal(new object[] { 0, "Cup", "Beat three players to win the cup", 1, 5, 5, true, "vipCard", 5 },
			new object[] { t.ID, t.name, t.mainText, t.tries, t.costToUnlockPremium, t.costToUnlockWater, t.isGroupParent,
				t.GetTournamentRewardName(), t.GetTournamentRewardCount() });

		Assert.Equal(Enumerable.Range(0, 9), data.shopItems.Keys.OrderBy(k => k));
		// The values are sorted by ID so that the groups line up with ids 0 to 8, three shop items
		// to each group.
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 2, 2, 2 }, data.shopItems.Values.OrderBy(s => s.ID).Select(s => s.group));
		ShopItem vip = data.GetShopItem(3);
		Assert.Equal(new object[] { "10 VIP cards", "Ten VIP cards", "shop/vip_1", ERewardType.vipCard, 1, 10, "vip_cards_10" },
			new object[] { vip.name, vip.mainText, vip.texturePath, vip.itemShopType, vip.price, vip.quantity, vip.shopIdString });
		Assert.Equal(ERewardType.water, data.GetShopItem(0).itemShopType);
		Assert.Equal(ERewardType.QuickBall, data.GetShopItem(8).itemShopType);

		Assert.Equal(new object[] { 0, 0, "Free water", ERewardType.water, 5 }, new object[] { data.tapjoySettings.ID,
			data.tapjoySettings.group, data.tapjoySettings.name, data.tapjoySettings.itemShopType, data.tapjoySettings.quantity });
		Assert.Equal(new object[] { 1, ERewardType.water, 3 },
			new object[] { data.adColonySettings.ID, data.adColonySettings.itemShopType, data.adColonySettings.quantity });

		AchievementInfo a = data.achievementInfoDict[201];
		Assert.Equal(new[] { 200, 201 }, data.achievementInfoDict.Keys.OrderBy(k => k));
		Assert.Equal(new object[] { "Golden five", "Win 5 gold cups in one session", ERewardType.vipCard, 5, 20, false, false },
			new object[] { a.name, a.description, a.reward, a.rewardCount, a.points, a.unlocked, a.rewardClaimed });

		Assert.Equal(Enumerable.Range(0, 7), data.allBalls.Keys.OrderBy(k => k));
		Ball fire = data.allBalls[1];
		Assert.Equal(new object[] { 8, 15, 1f, 1f, 1, 0, "balls/fire_ball", "icons/icon_ball_fire" },
			new object[] { fire.nameID, fire.textID, fire.size, fire.speed, fire.fire, fire.rocket, fire.texturePath, fire.objTextureName });
		Assert.NotNull(fire.objTexture);
		// These two values are decimals in the XML. The de-DE test reads them again under a comma
		// locale.
		Assert.Equal(new[] { 0.7f, 1.5f }, new[] { data.allBalls[4].size, data.allBalls[6].speed });
		Assert.Equal(1, data.allBalls[2].rocket);
		Assert.Empty(Errors);
	}

	[Fact]
	public void SaveStringsGiveBackWhatPlayerPrefsControllerStores()
	{
		Start();
		Level l = data.challengeLevels[2];
		l.triesLeft = 1; l.playedSeconds = 12.5f; l.playedTotalSeconds = 40; l.scoreGoals = 3; l.scoreSaves = 2;
		l.scoreTrophies = 2; l.progresPercent = 0.5f; l.isLockedByTime = true; l.isLockedByPoints = false;
		// The time is fixed to the second, so the round trip has to keep the date and the time of
		// day exactly.
		l.coolDownTimePoint = new DateTime(2031, 5, 6, 7, 8, 9);
		l.mainText = "Shoot past the shields, twice";	// a comma in the text
		store.SaveLevelData(l);
		// The level is replaced with an empty one before the load. Assert.Same then shows that
		// LoadLevelData fills in and returns the Level already held in challengeLevels, not a new
		// object.
		Level fresh = data.challengeLevels[2] = new Level();
		Assert.Same(fresh, store.LoadLevelData(ELevelType.challengeLevel, 2));
		Assert.Equal(new object[] { 1, 12.5f, 40f, 3, 2, 2, 0.5f, new DateTime(2031, 5, 6, 7, 8, 9), true, false },
			new object[] { fresh.triesLeft, fresh.playedSeconds, fresh.playedTotalSeconds, fresh.scoreGoals, fresh.scoreSaves,
				fresh.scoreTrophies, fresh.progresPercent, fresh.coolDownTimePoint, fresh.isLockedByTime, fresh.isLockedByPoints });
		Assert.Null(store.LoadLevelData(ELevelType.challengeLevel, 6));	// past the last level: the load loop's end

		Ball b = data.allBalls[5];
		b.size = 1.25f; b.fire = 1;
		store.SaveBallData(b);
		Ball b2 = store.LoadBallData(5);
		// These are ball 5's shipped values, except size and fire, which were changed just before
		// the save.
		Assert.Equal(new object[] { 5, 12, 19, "balls/fat_ball", 1.25f, 1f, 1, 0, "icons/icon_ball_fat" },
			new object[] { b2.ID, b2.nameID, b2.textID, b2.texturePath, b2.size, b2.speed, b2.fire, b2.rocket, b2.objTextureName });
		// Ball ids run from 0 to 6, so id 7 has nothing stored.
		Assert.Null(store.LoadBallData(7));

		store.SaveShopItemData(data.GetShopItem(7));
		ShopItem s = store.LoadShopItemData(7);
		Assert.Equal(new object[] { 7, 2, 3, 2, "shop/ball_rocket", "Rocket ball", "Three rocket balls", ERewardType.RocketBall },
			new object[] { s.ID, s.group, s.quantity, s.price, s.texturePath, s.name, s.mainText, s.itemShopType });

		Player p = player.player;
		p.sex = 1; p.shirt = 2; p.hair = 3; p.playerName = "Zoe"; p.nationalityID = 4;
		p.myBalls.Clear(); p.AddBall(BallType.Fire, 2); p.AddBall(BallType.Quick, 5);
		store.SavePlayerData(p);
		Player p2 = store.LoadPlayerData();
		// LoadPlayerData builds a new Player, so equality below comes from the saved fields and
		// not from a shared reference.
		Assert.NotSame(p, p2);
		Assert.Equal(new object[] { true, 1, 2, 3, "Zoe", 4, p.nationalityType, p.nationality },
			new object[] { p2.isHumanPlayer, p2.sex, p2.shirt, p2.hair, p2.playerName, p2.nationalityID, p2.nationalityType, p2.nationality });
		// The ball dictionaries are sorted by key before comparing because their enumeration order
		// is not guaranteed.
		Assert.Equal(p.myBalls.OrderBy(kv => kv.Key), p2.myBalls.OrderBy(kv => kv.Key));
		// An empty ball collection must also round-trip, and it loads as empty.
		p.myBalls.Clear();
		store.SavePlayerData(p);
		Assert.Empty(store.LoadPlayerData().myBalls);

		// The analytics save and load are static, unlike the other save and load calls here, which
		// go through the controller instance.
		PlayerPrefsController.SaveAnalitycsData(new AnalData { playedTimes = 7, lastPlayedLevel = 3, lastScreen = "shop screen" });
		AnalData an = PlayerPrefsController.LoadAnalyticsData();
		Assert.Equal(new object[] { 7, 3, "shop screen" }, new object[] { an.playedTimes, an.lastPlayedLevel, an.lastScreen });
		Assert.Empty(Errors);
	}

	[Fact]
	public void UnderACommaDecimalLocaleTheDataAndTheSavesReadTheSame()
	{
		// The culture is kept so that it can be put back at the end of the test.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");	// 1.5 is "1,5" there
		Start();
		Level l = data.challengeLevels[2];
		Assert.Equal(new[] { 1.5f, 0.7f, 1.5f }, new[] { l.shieldTurnTime, data.allBalls[4].size, data.allBalls[6].speed });	// "1.5", "0.7" in the XML
		l.playedSeconds = 12.5f;
		l.scoreTrophies = 2;
		// SaveData is a coroutine. It is started on GameDataHolder and given one frame to run
		// before the second start reads the prefs file.
		data.StartCoroutine(data.SaveData());
		game.Frames(1);
		Start();	// reads the saves back
		l = data.challengeLevels[2];
		Assert.Equal(new object[] { 12.5f, 2, 0.7f, 1.5f },
			new object[] { l.playedSeconds, l.scoreTrophies, data.allBalls[4].size, data.allBalls[6].speed });
		Assert.Empty(Errors);
		CultureInfo.CurrentCulture = culture;
	}

	[Fact]
	public void VipUnlockPaysForTheLevelAndTheLockedOnesBeforeIt()
	{
		Start();
		Level l3 = data.challengeLevels[3], l4 = data.challengeLevels[4];
		// The cost adds up levels 1, 2 and 3 while all of them are locked: 2 + 3 + 4 = 9 VIP
		// cards.
		Assert.Equal(2 + 3 + 4, l3.CalculateVipsToUnlock());
		Assert.Equal(l3.CalculateVipsToUnlock(), l3.sumOfCostVip);	// the cost the level list shows

		// This sets the cards to 8, one short of 9, so the unlock below has to fail and change
		// nothing.
		player.ChangeGlobalScores(0, 0, 8 - player.premiumPoints);
		Assert.False(l3.HasEnoughVipsToUnlock());
		Assert.False(l3.VipUnlock());
		Assert.Equal(8, player.premiumPoints);
		// After the failed unlock, both the earlier level and level 3 itself are still locked.
		Assert.True(data.challengeLevels[1].isLockedByPoints && l3.isLockedByPoints);

		// With 8 + 4 = 12 cards, the unlock costs 9 and leaves 3.
		player.ChangeGlobalScores(0, 0, 4);
		Assert.True(l3.VipUnlock());
		Assert.Equal(3, player.premiumPoints);
		Assert.All(new[] { 1, 2, 3 }, i => Assert.False(data.challengeLevels[i].isLockedByPoints));
		Assert.True(l4.isLockedByPoints);
		// Levels 1 to 3 are already open, so level 4 only costs its own 5 cards.
		Assert.Equal(5, l4.CalculateVipsToUnlock());	// the earlier levels are paid for already

		game.Frames(1);	// prefs reach the file at the end of a frame, as Unity writes them at the latest on quit
		Start();	// a second start reads what was saved
		Assert.Equal(3, player.premiumPoints);
		Assert.False(data.challengeLevels[3].isLockedByPoints);
		Assert.True(data.challengeLevels[4].isLockedByPoints);
		Assert.Empty(Errors);
	}

	[Fact]
	public void WaterUnlockAndTimeLockCheckRunTheCoolDown()
	{
		Start();
		Level l = data.challengeLevels[1];
		// The level starts with its 3 tries, so there is no lock.
		Assert.False(l.TimeLockCheck());	// tries left: open
		l.triesLeft = 0;
		Assert.True(l.TimeLockCheck());		// last try used: the cool-down starts
		Assert.True(l.isLockedByTime);
		// The level's coolDownTime is 90 seconds. The lower bound of 88 leaves time for the test's
		// own run.
		Assert.InRange((l.coolDownTimePoint - DateTime.Now).TotalSeconds, 88, 90);
		Assert.True(l.TimeLockCheck());		// still locked
		Assert.Equal(0, l.triesLeft);

		// This sets the water to 1, below the level's water cost of 2.
		player.ChangeGlobalScores(0, 1 - player.waterBottles, 0);
		Assert.False(l.HasEnoughWaterToSkip());
		Assert.False(l.WaterUnlock());
		Assert.True(l.isLockedByTime);
		Assert.Equal(1, player.waterBottles);

		player.ChangeGlobalScores(0, 2, 0);
		// With 1 + 2 = 3 bottles, the skip costs 2 and leaves 1. It also refills triesLeft to
		// tries (3) and resets coolDownTimePoint to default(DateTime).
		Assert.True(l.WaterUnlock());
		Assert.Equal(new object[] { false, 3, new DateTime(), 1 },
			new object[] { l.isLockedByTime, l.triesLeft, l.coolDownTimePoint, player.waterBottles });
		// The water count reaches PlayerPrefs under "waterBottles" at once, without waiting for a
		// save.
		Assert.Equal(1, PlayerPrefs.GetInt("waterBottles"));

		Assert.True(l.TimeLockCheck(true));	// forced after a win, tries left or not
		l.triesLeft = 0;
		l.coolDownTimePoint = DateTime.Now.AddSeconds(-1);	// the cool-down has run out
		// Once the cool-down point has passed, the check clears the lock and refills the tries, as
		// WaterUnlock does.
		Assert.False(l.TimeLockCheck());
		Assert.Equal(new object[] { false, 3, new DateTime() }, new object[] { l.isLockedByTime, l.triesLeft, l.coolDownTimePoint });
		Assert.Empty(Errors);
	}
}
