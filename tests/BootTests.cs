/*
 * Boots a fresh run and waits seven seconds, then expects the main menu, the starting 750 coins
 * and 1 ticket, the ads, sign-in and analytics start-up lines in the log, and no exceptions.
 */
using Xunit;

public class BootTests
{
	[Fact]
	public void BootStartsAdsSignsInAndOpensTheMainMenu()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("wait 7");
			Assert.Equal("MainMenu", run.Scene);
			Assert.Equal("750", run.Text("PanelManager/coins"));
			Assert.Equal("1", run.Text("PanelManager/tickets"));
			Assert.Contains("Ads: initialized", run.Log);
			Assert.Contains("GameServices: signed in", run.Log);
			Assert.Contains("GameAnalytics: initialized", run.Log);
			run.AssertNoExceptions();
		}
	}
}
