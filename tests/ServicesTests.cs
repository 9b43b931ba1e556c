/*
 * Checks sign-in, achievements, leaderboards, analytics, language, rate-me, the multiplayer story
 * and the offline panel by reading log lines. Most checks match whole lines exactly and require
 * each one once, so a missing event and a repeated one both fail. GameRun.Restart continues from a
 * finished run, and the restarted run must act on the choices the first run stored: a sign-out, a
 * rating, a shown story.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	/// <summary>
	/// Prefixes of the analytics progression lines and of the game services lines.
	/// </summary>
	const string GA = "GameAnalytics: progression Complete ", GS = "GameServices: ";

	/// <summary>
	/// Counts log lines equal to the given text; a line holding extra text does not count.
	/// </summary>
	static int Lines(GameRun run, string line) { return run.Log.Split('\n').Count(l => l == line); }

	/// <summary>
	/// Each given line must appear exactly once; the message names the first one that does not.
	/// </summary>
	static void Once(GameRun run, params string[] lines) { foreach (string l in lines) Assert.True(Lines(run, l) == 1, "not once: " + l); }

	static string Phrase(int id, int language)
	{
		string table = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", "GameMessages.txt");
		// Finds the row that starts with the id and a bar and returns the column for that
		// language, with each "#NL#" turned into a newline. Column 1 is English here; column 2
		// serves both es_ES and ca_ES.
		return File.ReadAllLines(table).First(l => l.StartsWith(id + "|")).Split('|')[language].Replace("#NL#", "\n");
	}

	/// <summary>
	/// Boots on, then opens the main panel twice more: the third opening asks for a rating.
	/// </summary>
	static readonly string[] ThirdMain = { "wait 7", "click customizeButton", "click backButton", "wait 1", "click customizeButton", "click backButton", "wait 1" };

	[Fact]
	public void LogInOutButtonSignsOutAndInAndServicesWorkOnlyWhileSignedIn()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("wait 7", "click PanelManager/main/settingsButton", "wait 0.1", "click achievementsButtton", "click leaderboardsButton", "click moreGamesButton", "click privacyPolicyButton");
			// Each settings button acts once, and the Kraken achievement is logged once during
			// these clicks.
			Once(run, GS + "achievements UI", GS + "leaderboards UI", "OpenURL: https://play.google.com/store/apps/dev?id=DEVELOPER_ID", GS + "achievement Kraken", "OpenURL: http://studio.example/terms-and-privacy-policy/");

			run.Do("click logInOutButton", "wait 0.1", "click moreGamesButton");
			Once(run, GS + "signed out");
			// Signed out, the achievements and leaderboards buttons are hidden and the Kraken line
			// is not logged again.
			Assert.False(run.Active("achievementsButtton") || run.Active("leaderboardsButton"));
			Once(run, GS + "achievement Kraken");
			// The default 1 makes a missing key fail, so the sign-out must be stored as 0.
			Assert.Equal(0, PlayerPrefs.GetInt("GSLogin", 1));

			run.Do("click logInOutButton", "wait 0.1");
			// Signing in again adds a second "signed in Player" line next to the one from boot.
			Assert.Equal(2, Lines(run, GS + "signed in Player"));
			Assert.True(run.Active("achievementsButtton") && run.Active("leaderboardsButton"));
			// Signs out once more, so the restarted run must boot without signing in.
			run.Do("click logInOutButton");
			run.AssertNoExceptions();

			using (GameRun again = GameRun.Restart(run))
			{
				again.Do("wait 5");
				Assert.Equal("MainMenu", again.Scene);
				Assert.DoesNotContain(GS + "signed in", again.Log);
				again.AssertNoExceptions();
			}
		}
	}

	/// <summary>
	/// A signed-in match submits its result's board (QuickGameTests checks each board); signed out,
	/// none.
	/// </summary>
	[Fact]
	public void MatchResultSubmitsNoScoreWhileSignedOut()
	{
		using (GameRun run = new GameRun())
		{
			// Signs out in settings, then plays a whole quick game, waiting 100 s for its end.
			run.Do("wait 7", "click settingsButton", "click logInOutButton", "click settings/closeButton", "click PlayQuickGame", "click randomCharacter/cancelButton", "wait 100");
			Assert.Contains(GA + "QuickGame:End Game:", run.Log);
			Assert.DoesNotContain(GS + "score", run.Log);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void AnalyticsEventsReachTheStandInWithTheirLevels()
	{
		using (GameRun run = new GameRun())
		{
			// One click each for settings, privacy policy and tournament mode; each must give
			// exactly one progression line.
			run.Do("wait 7", "click PanelManager/main/settingsButton", "click privacyPolicyButton", "click PanelManager/main/tournamentButton");
			Once(run, "GameAnalytics: initialized", GA + "Menu:Settings", GA + "Settings:Privacy Policy", GA + "Menu:Game Mode:Tournament");
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void LabelsAndTipsFollowTheSystemLanguage()
	{
		string lang = Environment.GetEnvironmentVariable("LANG");
		try
		{
			foreach (string system in new[] { "es_ES", "ca_ES", "en_US" })
			{
				Environment.SetEnvironmentVariable("LANG", system);
				// Both Spanish-region systems are expected to use the second column; English uses
				// the first.
				int language = system == "en_US" ? 1 : 2;
				using (GameRun run = new GameRun())
				{
					run.Do("wait 7");
					Assert.Equal(Phrase(2, language), run.Text("PanelManager/main/PlayQuickGame/label"));
					run.Do("click PlayQuickGame", "click randomCharacter/cancelButton", "wait 0.1");
					Assert.Equal(Phrase(10, language), run.Text("PanelManager/loading/label"));
					// The loading tip is one of the phrases with ids 20 to 24 in the chosen
					// language.
					Assert.Contains(run.Text("PanelManager/loading/tip"), Enumerable.Range(20, 5).Select(id => Phrase(id, language)));
					run.AssertNoExceptions();
				}
			}
		}
		finally { Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void RateMeOpensAfterItsCountAndRateWithEnoughStarsNeverAsksAgain()
	{
		using (GameRun run = new GameRun())
		{
			run.Do(ThirdMain.Take(4).ToArray());
			Assert.False(run.Active("RateMeManager/rateMePanel"));
			run.Do(ThirdMain.Skip(4).Concat(new[] { "click star2", "click star4" }).ToArray());
			// Clicking the fourth star turns on the first four toggles and leaves the fifth off.
			Assert.Equal(new[] { true, true, true, true, false }, RateMeManager.instance.starsToggles.Select(t => t.isOn));
			run.Do("click rateButton");
			Assert.False(run.Active("RateMeManager/rateMePanel"));
			// Four stars open the store page and log the rating once, and the panel closes.
			Once(run, "OpenURL: https://play.google.com/store/apps/details?id=com.example.football", GA + "RateMe:Rate 4");
			run.AssertNoExceptions();

			using (GameRun again = GameRun.Restart(run))
			{
				// After a rating with enough stars, the third opening asks no more, even after a
				// restart.
				again.Do(ThirdMain);
				Assert.False(again.Active("RateMeManager/rateMePanel"));
				again.AssertNoExceptions();
			}
		}
	}

	[Fact]
	public void RateMeLaterAsksAgainNextStartAndFewStarsOpenNoStore()
	{
		using (GameRun run = new GameRun())
		{
			// "Later" closes the panel and logs once, and the request comes again on the next
			// start.
			run.Do(ThirdMain.Concat(new[] { "click laterButton" }).ToArray());
			Assert.False(run.Active("RateMeManager/rateMePanel"));
			Once(run, GA + "RateMe:Later");
			run.AssertNoExceptions();

			using (GameRun again = GameRun.Restart(run))
			{
				again.Do(ThirdMain.Concat(new[] { "click star2", "click rateButton" }).ToArray());
				Once(again, GA + "RateMe:Rate 2");
				// Two stars log the rating but open no URL.
				Assert.DoesNotContain("OpenURL", again.Log);
				again.AssertNoExceptions();
			}
		}
	}

	[Fact]
	public void MultiplayerStoryShowsOnceEver()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("wait 7", "click PanelManager/main/multiplayerButton", "wait 1");
			// The story's text is phrase 30 in English.
			Assert.Equal(Phrase(30, 1), run.Text("StoryManager/multiplayerStory/labelText"));
			run.Do("click StoryManager/multiplayerStory/closeButton", "click backButton", "click PanelManager/main/multiplayerButton", "wait 1");
			Assert.False(run.Active("StoryManager/multiplayerStory"));
			run.AssertNoExceptions();

			using (GameRun again = GameRun.Restart(run))
			{
				again.Do("wait 7", "click PanelManager/main/multiplayerButton", "wait 1");
				// After the restart the button leads straight to the rank panel and the story
				// stays hidden.
				Assert.True(again.Active("PanelManager/rank"));
				Assert.False(again.Active("StoryManager/multiplayerStory"));
				again.AssertNoExceptions();
			}
		}
	}

	[Fact]
	public void NoInternetPanelShowsOnlyInAMultiplayerMatchWhileOffline()
	{
		string offline = Environment.GetEnvironmentVariable("GAME_OFFLINE");
		try
		{
			using (GameRun run = new GameRun())
			{
				// Unlocks the multiplayer tournament so the pay button can start a match.
				GuiManager.tournaments[(int)Tournaments.Multi].unlock = true;
				run.Do("wait 7", "click PanelManager/main/multiplayerButton", "wait 1", "click StoryManager/multiplayerStory/closeButton", "click PanelManager/rank/payButton", "wait 5");
				Assert.Equal("GamePlay", run.Scene);
				// The variable is set only after the match has begun, so only the in-match check
				// sees the offline state.
				Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
				run.Do("wait 5");
				Assert.True(run.Active("InternetRequire/internetPanel"));
				Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
				run.Do("wait 5");
				// Within five seconds of going back online the panel is gone.
				Assert.False(run.Active("InternetRequire/internetPanel"));
				run.AssertNoExceptions();
			}

			using (GameRun run = new GameRun())
			{
				run.Do("click PlayQuickGame", "click randomCharacter/cancelButton", "wait 1");
				Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
				// In a quick game going offline shows no panel and the match goes on.
				run.Do("wait 11");
				Assert.Equal("GamePlay", run.Scene);
				Assert.False(run.Active("InternetRequire/internetPanel"));
				run.AssertNoExceptions();
			}
		}
		finally { Environment.SetEnvironmentVariable("GAME_OFFLINE", offline); }
	}
}
