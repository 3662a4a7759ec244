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
}
