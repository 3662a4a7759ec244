// The Player page's sex and country, the name, claiming an achievement, the ball menus, the Tournament tile.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test here ends by asserting that Errors is empty, and several call Start a second time so
/// that their checks read what was saved rather than what is still held in memory.
/// </summary>
public class ProfileTests : GameTest
{
	// The Player page's preview model (PlayerProfileUI.playerPrefabs: 0 male, 2 female), when shown.
	static GameObject Model() =>
		EngineHost.SceneObjects.SingleOrDefault(g => g.activeInHierarchy && (g.name == "PlayerMale(Clone)" || g.name == "PlayerFemale(Clone)"));

	[Fact]
	public void SexAndCountryChangeTheModelAndStay()
	{
		Start();
		Run("tap panel 24");
		// A fresh start shows the male model and Australia, so both later values are real changes.
		Assert.Equal("PlayerMale(Clone)", Model().name);
		Assert.Equal("Australia", Text("panel 830/TextGO"));
		Run("tap panel 721");	// Female
		Run("swipe 650 235 350 235");	// the country list, on to the second flag
		Run("tap panel 728");	// Belgium
		Assert.Equal("Belgium", Text("panel 830/TextGO"));
		Assert.Equal("PlayerFemale(Clone)", Model().name);
		Nationality belgium = Nationalities.instance.GetNationality(ENationalityType.Belgium);
		// The Belgian female suit must be the texture on the Body's first material, so sex and
		// country together pick the suit and not only the model.
		Assert.Same(belgium.GetSuitForFemale(), Model().transform.Find("Body").renderer.materials[0].mainTexture);
		Run("tap panel 21");	// Home hides the model
		// Model uses SingleOrDefault over active objects, so null means no preview model is
		// active, while two active models would throw.
		Assert.Null(Model());
		Start();
		// Sex 1 goes with the female model chosen above.
		Assert.Equal(1, PlayerDataHolder.instance.player.sex);
		Assert.Equal(ENationalityType.Belgium, PlayerDataHolder.instance.player.nationalityType);
		Run("tap panel 24");
		Assert.Equal("Belgium", Text("panel 830/TextGO"));
		Assert.Equal("PlayerFemale(Clone)", Model().name);
		Assert.Empty(Errors);
	}

	[Fact]
	public void TheNameChangesThroughTheKeyboardAndStays()
	{
		Start();
		Run("tap TabProfileMenu");
		Run("tap ChangePlayerName");
		// Run returns the command's output, and typing a name is expected to print nothing.
		Assert.Equal("", Run("type Zed"));
		Assert.Equal("Zed", PlayerDataHolder.instance.player.playerName);
		Start();
		Assert.Equal("Zed", PlayerDataHolder.instance.player.playerName);
		Run("tap TabProfileMenu");
		Run("tap ChangePlayerName");
		Run("type Zed, Jr");	// a comma in the name
		// The comma must not split or cut the name when it is read back after the restart.
		Start();
		Assert.Equal("Zed, Jr", PlayerDataHolder.instance.player.playerName);
		Assert.Empty(Errors);
	}

	[Fact]
	public void AnUnlockedAchievementIsClaimedOnce()
	{
		Start();
		GameDataHolder.sessionPerfectScores = 3;	// three gold cups in a session unlock achievement 200
		Run("tap TabHomeImage");
		Run("tap HomeAchievements");
		Run("tap ClaimAchievement201");	// still locked
		// Tapping the locked achievement gives nothing, so the count stays 0.
		Assert.Equal("0", Text("Header/VipCount"));
		Run("tap ClaimAchievement200");
		// Claiming 200 adds 2 VIP cards, and a second tap must not add them again.
		Assert.Equal("2", Text("Header/VipCount"));
		Run("tap ClaimAchievement200");
		Assert.Equal("2", Text("Header/VipCount"));
		Start();
		Assert.True(GameDataHolder.instance.achievementInfoDict[200].rewardClaimed);
		Run("tap TabHomeImage");
		Run("tap HomeAchievements");
		Run("tap ClaimAchievement200");
		Assert.Equal("2", Text("Header/VipCount"));
		// The header and premiumPoints must agree at 2 after the restart.
		Assert.Equal(2, PlayerDataHolder.instance.premiumPoints);
		Assert.Empty(Errors);
	}

	[Fact]
	public void TheBallMenuListsTheBallsAndAPickClosesIt()
	{
		Start();
		// Two fire balls give the menu a second entry next to the basic ball.
		PlayerDataHolder.instance.ChangeBalls(BallType.Fire, 2);
		Run("tap panel 22");
		Run("tap panel 509");
		Run("tap panel 3011");
		Run("tap panel 3510");
		Run("wait 2");
		Run("tap BallMenuIcon");
		// Opening the menu turns swipe input off, and the pick must turn it back on.
		Assert.False(SwipeCatcher.inputEnabled);
		Assert.Equal(2, EngineHost.SceneObjects.Count(g => g.name == "ballIcon(Clone)" && g.activeInHierarchy));	// the basic ball and the fire balls
		Assert.Equal("2", Text("ballIcon(Clone)/count"));
		Run("tap ballIcon(Clone)");
		Assert.Equal(BallType.Fire, BallIconHelper.selectedBall);
		// After the pick no icon count is found and BallMenuIcon is back, so the menu has closed.
		Assert.Null(Text("ballIcon(Clone)/count"));
		Assert.NotNull(GameObject.Find("BallMenuIcon"));
		Assert.True(SwipeCatcher.inputEnabled);
		Assert.Empty(Errors);
	}

	[Fact]
	public void TheUpperBallMenuShowsThePickedBallsIcon()
	{
		Start();
		// The object stays inactive until doBallsMenu and points are set, so these values are
		// already in place when it is activated and its Start runs.
		GameObject go = new GameObject("BallBallsMenu");
		go.SetActive(false);
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Texture"));
		BallBallsMenu menu = go.AddComponent<BallBallsMenu>();
		menu.doBallsMenu = true;
		menu.points = new Vector3[3];
		go.SetActive(true);
		game.Frames(1);	// its Start builds the balls
		// Index 1 must put the fat ball's icon on the object's own material.
		menu.MoveSelector(1);
		Assert.Equal("icon_ball_fat", go.renderer.material.mainTexture.name);
		Assert.Empty(Errors);
	}

	[Fact]
	public void TheTournamentTileChoosesFourOpponents()
	{
		Start();
		Run("tap panel 22");
		Run("tap panel 503");
		TournamentInfo t = GameDataHolder.instance.tournamentLevels[0].GetTournamentInfo();
		Assert.True(t.tournamentInProgress);
		// Distinct plus the null filter requires four different, non-null contestants.
		Assert.Equal(4, t.contestants.Distinct().Count(p => p != null));
		Assert.Equal(4, log.Count(l => l.Contains(" player: ")));
		Run("tap panel 503");	// the tournament goes on with them
		Assert.Contains("[Log] ...continue play", log);
		// The second tap must keep the same TournamentInfo object, not start a new tournament.
		Assert.Same(t, GameDataHolder.instance.tournamentLevels[0].GetTournamentInfo());
		Assert.Empty(Errors);
	}
}
