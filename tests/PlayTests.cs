using System.Linq;
using UnityEngine;
using Xunit;

// Level 7: shots, hits, the end of a level and its rewards, pause.
public class PlayTests : GameTest
{
	// From the menu's home page to the level list of the first category.
	void OpenLevels()
	{
		Run("tap panel 22");
		Run("tap panel 509");
		// Panel 3011 is the first category's tile.
		Run("tap panel 3011");
	}

	// Taps Play of that level of the list, takes its five shots (the ball touching the targets named for each shot), and waits for the end.
	void Play(int level, params string[] hits)
	{
		// Play buttons sit 22 ids apart: level 0 is 3510, level 1 is 3532, level 2 is 3554.
		Run("tap panel " + (3510 + 22 * level));
		Run("wait 1");
		// Scene 7 is the level. Claim checks for 6, the menu.
		Assert.Equal(7, Application.loadedLevel);
		// There are always five shots. Shots past the end of hits touch nothing.
		for (int shot = 0; shot < 5; shot++)
		{
			// From the bottom centre straight up. A swipe starting elsewhere takes no shot.
			Run("swipe 360 100 360 700");
			if (shot < hits.Length)
				foreach (string target in hits[shot].Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
					Run("hit " + target);
			// Gives the ball, keeper and shooter time to get back in place before the next shot.
			Run("wait 4");
		}
	}

	// OK on the end popup, then claim on its rewards: back to the menu.
	void Claim()
	{
		Run("tap panel 90022");
		Run("tap panel 90031");
		Run("wait 2");
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void AWonLevelGivesTheRewardsOfItsNewCupsAndSavesThem()
	{
		Start();
		// set-up: level 1 has its bronze cup already
		GameDataHolder.instance.challengeLevels[0].scoreTrophies = 1;
		// Adds one to the cup counter, to match the bronze cup that level 1 already holds.
		PlayerDataHolder.instance.ChangeGlobalScores(1, 0, 0);
		OpenLevels();
		Play(0, "BoxTNT TrashBin");	// 45 points: gold (30); the TNT box is the one aim

		Assert.Equal("Congratulations! You won!", Text("panel 90021/TextGO"));
		Run("tap panel 90022");
		Assert.Equal("2", Text("panel 90035/TextGO"));	// two new cups
		Assert.Null(Text("panel 90043/TextGO"));	// bronze (water 1) was had before
		Assert.Equal("2", Text("panel 90047/TextGO"));	// silver: water 2
		Assert.Equal("1", Text("panel 90051/TextGO"));	// gold: VIP card 1
		foreach (UIItem item in ChallengeUI.instance.rewardsCont.SelectMany(r => r))	// each reward item keeps its own id
			Assert.Same(item, UIItemsController.Instance.GetUIItem(item.GetID()));
		Assert.Equal(1, GameDataHolder.instance.lastResults.aims);
		Run("tap panel 90031");
		Run("wait 2");
		Assert.Equal(6, Application.loadedLevel);
		// 10 at start + 2 for silver = 12. Bronze's 1 is not given again.
		Assert.Equal("12", Text("Header/WaterCount"));
		Assert.Equal("1", Text("Header/VipCount"));
		// 1 cup before + 2 new cups = 3.
		Assert.Equal("3", Text("Header/CupCount"));
		Assert.StartsWith("Wait", Text("panel 3520/TextGO"));	// the level's cool-down
		Assert.Empty(Errors);

		// Only the prefs carry over, so the counters and the level's cups must come back from the
		// save.
		Start();	// the same prefs
		Assert.Equal("12", Text("Header/WaterCount"));
		Assert.Equal("1", Text("Header/VipCount"));
		Assert.Equal("3", Text("Header/CupCount"));
		Assert.Equal(3, GameDataHolder.instance.challengeLevels[0].scoreTrophies);
	}

	[Fact]
	public void ALostLevelGivesNoCupsAndNoRewards()
	{
		Start();
		OpenLevels();
		Play(0, "GoalNet");	// 5 points, bronze needs 10

		Assert.Equal("You Lost!", Text("panel 90021/TextGO"));
		Run("tap panel 90022");
		Assert.Equal("0", Text("panel 90035/TextGO"));
		Assert.Null(Text("panel 90043/TextGO"));
		Assert.Null(Text("panel 90047/TextGO"));
		Assert.Null(Text("panel 90051/TextGO"));
		Assert.False(GameDataHolder.instance.lastResults.won);
		Run("tap panel 90031");
		Run("wait 2");
		Assert.Equal(6, Application.loadedLevel);
		// The start values, unchanged.
		Assert.Equal("10", Text("Header/WaterCount"));
		Assert.Equal("0", Text("Header/VipCount"));
		Assert.Equal("0", Text("Header/CupCount"));
		Assert.Equal(0, GameDataHolder.instance.challengeLevels[0].scoreTrophies);
		Assert.Empty(Errors);
	}

	[Fact]
	public void TheShotFollowsTheSwipe()
	{
		Start();
		OpenLevels();
		Run("tap panel 3510");
		Run("wait 1");
		Rigidbody ball = LevelControllerChallenge.instance.ball.rigidbody;

		Run("swipe 100 100 100 700");	// not from the bottom centre: no shot
		Assert.Equal("shots left:5", Text("panel 90005/TextGO"));
		Assert.Equal(Vector3.zero, ball.velocity);

		Run("swipe 360 100 200 700");	// up and to the left
		Assert.True(ball.velocity.x < 0 && ball.velocity.z > 0, ball.velocity.ToString());
		// The logged aim has a negative x, like the velocity.
		Assert.Contains(log, l => l.Contains("[LevelControllerChallenge] shot to (-"));
		Assert.Contains(log, l => l.Contains("keeper dives"));
		Assert.Equal("shots left:4", Text("panel 90005/TextGO"));
		Assert.Equal("Shots: 4", Text("HUD/ShotsText"));

		Run("wait 4");	// ball, keeper and shooter back in place
		Assert.Equal(Vector3.zero, ball.velocity);
		Run("swipe 360 100 520 700");	// up and to the right
		Assert.True(ball.velocity.x > 0, ball.velocity.ToString());
		Assert.Equal("shots left:3", Text("panel 90005/TextGO"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void PauseResumesOrGoesBackToTheMenuAsLost()
	{
		Start();
		OpenLevels();
		Run("tap panel 3510");
		Run("wait 1");

		Run("tap panel 90010");	// the top bar's back button
		Assert.Equal("Game Paused", Text("popupBase(Clone)/PopupText"));
		Run("swipe 360 100 360 700");	// paused: no shot
		Assert.Equal("shots left:5", Text("panel 90005/TextGO"));
		Run("tap popupBtn1");	// Resume game
		Assert.Null(Text("popupBase(Clone)/PopupText"));
		Run("swipe 360 100 360 700");
		Assert.Equal("shots left:4", Text("panel 90005/TextGO"));

		Run("wait 4");
		Run("tap panel 90010");
		Assert.Equal("Back to menu", Text("popupBase(Clone)/popupBtn2"));
		Run("tap popupBtn2");
		Run("wait 2");
		Assert.Equal(6, Application.loadedLevel);
		Assert.Contains(log, l => l.Contains("Levels_end / level_0 / -1"));	// ended as lost
		Assert.Equal("10", Text("Header/WaterCount"));
		Assert.Equal("0", Text("Header/CupCount"));
		Assert.Equal(0, GameDataHolder.instance.challengeLevels[0].scoreTrophies);
		Run("key Escape");	// the menu answers Escape again
		Assert.Equal("Do you want to quit?", Text("popupBase(Clone)/PopupText"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void ThreeGoldsInOneSessionUnlockAchievement200()
	{
		Start();
		Achievements.Init();	// nothing queued yet
		GameDataHolder.sessionPerfectScores = 0;	// a new session (statics outlive the test's starts)
		OpenLevels();
		for (int level = 0; level < 3; level++)
		{
			// Checked before each level, so the achievement can only come with the third gold.
			Assert.DoesNotContain(AchievID.SingleSessionGolds1, Achievements.Queued);
			if (level == 2) Run("swipe 360 300 360 700");	// the list scrolls up to its third level
			Play(level, "TrashBin", "TrashBin", "TrashBin");	// 75 points: gold on levels 1-3
			Assert.False(GameObject.Find("TrashLid").rigidbody.isKinematic);	// the bin's lid closed on the ball
			Claim();
		}
		Assert.Contains(AchievID.SingleSessionGolds1, Achievements.Queued);
		Assert.True(GameDataHolder.instance.achievementInfoDict[200].unlocked);
		// Three cups on each of three levels: 3 * 3 = 9.
		Assert.Equal("9", Text("Header/CupCount"));
		Assert.Empty(Errors);
	}
}
