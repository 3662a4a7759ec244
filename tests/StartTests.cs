/*
 * Checks that a first start loads the shipped data from XML and reaches the menu with its four
 * tabs, and that a second start with the same prefs loads the saved data instead and restores the
 * counters and the player's sex.
 */
using System.Linq;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartReachesTheMenuWithTheShippedData()
	{
		Start();
		string shown = game.Show();
		foreach (string tab in new[] { "Home", "Play", "Shop", "Player" })
			Assert.Contains(": " + tab, shown);
		Assert.DoesNotContain("TAP TO PLAY", shown);
		Assert.Equal(6, GameDataHolder.instance.challengeLevels.Count);
		Assert.Equal(10, PlayerDataHolder.instance.waterBottles);
		Assert.Contains(log, l => l.Contains("Loading from XML"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void ASecondStartRestoresWhatTheFirstSaved()
	{
		Start();
		PlayerDataHolder.instance.ChangeGlobalScores(2, 5, 3);	// set-up: counters changed and saved
		Run("tap panel 24");
		Run("tap panel 721");	// the player: female
		Assert.Equal(1, PlayerDataHolder.instance.player.sex);

		// The log keeps the first start's lines, so its length is taken here to check the second
		// start's lines on their own.
		int firstStart = log.Count;
		Start();	// the same prefs
		var second = log.Skip(firstStart).ToList();
		Assert.Contains(second, l => l.Contains("Loading data from saved data"));
		Assert.DoesNotContain(second, l => l.Contains("Loading from XML"));
		// Water starts at 10 and ChangeGlobalScores added 5, giving 15, while its first and third
		// values show as cups and VIP cards.
		Assert.Equal("15", Text("Header/WaterCount"));
		Assert.Equal("3", Text("Header/VipCount"));
		Assert.Equal("2", Text("Header/CupCount"));
		Assert.Equal(1, PlayerDataHolder.instance.player.sex);
		Assert.Empty(Errors);
	}
}
