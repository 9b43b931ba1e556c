/*
 * Tournaments are played end to end through scripted clicks on a fixed seed, checking entry costs,
 * the eight-seat bracket, match outcomes, retries, rewards and unlocks. Start builds a seeded
 * GameRun or hands an earlier run to GameRun.Restart, which the restart tests use to check that
 * bracket and retry state carry over. Match plays the waiting match and returns to the menu, and
 * Bracket reads the tree so two runs can be compared. Assertions read tournament state straight
 * from static fields of the managers.
 */
using System;
using System.Linq;
using Xunit;

public class TournamentTests
{
	/// <summary>
	/// With this seed, standing still loses each match (the computer scores).
	/// </summary>
	const int seed = 2;

	/// <summary>
	/// With no old run this returns a new seeded run; otherwise the restart keeps the same seed.
	/// </summary>
	static GameRun Start(GameRun old = null)
	{
		return old == null ? new GameRun(seed) : GameRun.Restart(old, seed);
	}

	/// <summary>
	/// The bracket's labels, combat by combat, as the tree shows them.
	/// </summary>
	static string[] Bracket(GameRun run)
	{
		// Four first-phase combats, two second-phase and the final, in a fixed order so two
		// Bracket results compare entry by entry.
		string[] combats = { "phase1Combat0", "phase1Combat1", "phase1Combat2", "phase1Combat3", "phase2Combat0", "phase2Combat1", "phase3Combat" };
		// Each entry joins labelA and labelB with a hyphen.
		return combats.Select(c => run.Text("tournamentTree/" + c + "/labelA") + "-" + run.Text("tournamentTree/" + c + "/labelB")).ToArray();
	}

	/// <summary>
	/// Plays the bracket's waiting match: Play, refuse the random character, win it (or stand still
	/// till the clock runs out: the computer scores), then the end panel's button back to the menu.
	/// </summary>
	static void Match(GameRun run, bool win)
	{
		run.Do("click tournamentTree/buttonPlay", "click randomCharacter/cancelButton", "wait 1");
		Assert.Equal("GamePlay", run.Scene);
		Assert.Equal(GameManager.modes.Tournament, GameManager.currentMode);
		// The match must run at the difficulty of the tournament indexed by
		// currentTournamentPlaying.
		Assert.Equal(GuiManager.tournaments[TournamentManager.currentTournamentPlaying].difficulty, SetDifficult.difficulty);
		if (win)
			run.Play(100);
		else
			run.Do("wait 100");
		// A win and a loss leave through different end panels, and both must return to the menu.
		run.Do("wait 2", "click " + (win ? "panelWin/DuplicateRewardSetter/buttonsPanel/continueButton" : "panelLose/menuButton"), "wait 1");
		Assert.Equal("MainMenu", run.Scene);
	}

	[Fact]
	public void EnterWinTheThreeMatchesAndTakeTheReward()
	{
		using (GameRun run = Start())
		{
			run.Do("click tournamentButton");
			Assert.False(run.Active("tournament/lockedLabel"));
			// The next tournament is locked and shows a 1000 reward, so the test steps back left
			// before buying the first one.
			run.Do("click tournament/buttonRight");
			Assert.True(run.Active("tournament/lockedLabel"));
			Assert.Equal("1000", run.Text("tournament/rewardLabel"));
			run.Do("click tournament/buttonLeft", "click tournament/buttonBuyEntry");
			// The entry fee is taken from the 750 start, leaving 650.
			Assert.Equal(650, GuiManager.coins);
			// Joining the four first-phase entries and splitting on hyphens must give each seat P1
			// to P8 once, sorted for comparison.
			string[] seats = string.Join("-", Bracket(run).Take(4)).Split('-');
			Assert.Equal(new[] { "P1", "P2", "P3", "P4", "P5", "P6", "P7", "P8" }, seats.OrderBy(s => s));
			// Each win must advance currentPhase by one, from 1 up to the final in phase 3.
			for (int phase = 1; phase <= 3; phase++)
			{
				Assert.Equal(phase, TreeTournamentManager.currentPhase);
				Match(run, true);
			}
			// the semi-final the player was not in was settled, and its winner met the player
			var semis = TreeTournamentManager.phase2;
			var final = TreeTournamentManager.phase3;
			Assert.Equal(new[] { semis[0].winner, semis[1].winner }, new[] { final.playerA, final.playerB });
			Assert.True(run.Active("TournamentResult/panel/winMsg"));
			Assert.Contains("GameServices: achievement Amateur", run.Log);
			int coins = GuiManager.coins;
			run.Do("click TournamentResult/panel/button");
			// The panel shows 500, and duplicating before claiming doubles it, so the balance
			// rises by 1000.
			Assert.Equal("500", run.Text("RewardManager/rewardPanel/amountLabel"));
			run.Do("click rewardPanel/duplicateButton", "click rewardPanel/claimButton");
			Assert.Equal(coins + 1000, GuiManager.coins);
			// Winning unlocks tournament index 1 only.
			Assert.True(GuiManager.tournaments[1].unlock);
			Assert.False(GuiManager.tournaments[2].unlock);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void ALostMatchOffersTheRetryAndARefusedRetryLosesTheTournament()
	{
		using (GameRun run = Start())
		{
			// Entering through the video reward leaves the 750 coins untouched.
			run.Do("click tournamentButton", "click tournament/buttonVideoReward");
			Assert.Equal(750, GuiManager.coins);
			Assert.Equal(1, TreeTournamentManager.currentPhase);
			Match(run, false);
			Assert.True(run.Active("PanelManager/retryTournament"));
			run.Do("click retryTournament/buttonVideo", "click randomCharacter/cancelButton", "wait 1");
			Assert.Equal("GamePlay", run.Scene);
			// The retry replays the same combat, with its winner back at 0.
			Assert.Equal(0, TreeTournamentManager.currentCombat.winner);
			run.Do("wait 100", "wait 2", "click panelLose/menuButton", "wait 1");
			Assert.True(run.Active("PanelManager/retryTournament"));
			run.Do("click retryTournament/buttonCancel", "wait 2");
			// After a refused retry the remaining rounds play out without the player: currentPhase
			// reaches 4, and the final's winner is neither 0 nor 1.
			Assert.Equal(4, TreeTournamentManager.currentPhase);
			Assert.True(run.Active("TournamentResult/panel/loseMsg"));
			Assert.True(run.Active("PanelManager/tournament"));
			Assert.NotEqual(0, TreeTournamentManager.phase3.winner);
			Assert.NotEqual(1, TreeTournamentManager.phase3.winner);
			int coins = GuiManager.coins;
			run.Do("click TournamentResult/panel/button");
			// A lost tournament opens no reward panel, pays nothing and unlocks nothing.
			Assert.False(run.Active("RewardManager/rewardPanel"));
			Assert.Equal(coins, GuiManager.coins);
			Assert.False(GuiManager.tournaments[1].unlock);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void ALockedTournamentCannotBeEntered()
	{
		using (GameRun run = new GameRun())
		{
			// Every entry path is tried on the locked second tournament, and none of them charges
			// coins, sets currentTournamentPlaying or opens the tree.
			run.Do("click tournamentButton", "click tournament/buttonRight", "click tournament/buttonBuyEntry", "click tournament/buttonVideoReward", "wait 1");
			Assert.True(run.Active("tournament/lockedLabel"));
			Assert.Equal(750, GuiManager.coins);
			Assert.Equal(-1, TournamentManager.currentTournamentPlaying);
			Assert.False(run.Active("PanelManager/tournamentTree"));
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// The game restarts after a lost match: the tree offers the retry again, and its video replays
	/// that match.
	/// </summary>
	[Fact]
	public void ALostMatchCanBeRetriedAfterARestart()
	{
		using (GameRun run = Start())
		{
			run.Do("click tournamentButton", "click tournament/buttonBuyEntry");
			Match(run, false);
			// After the restart the lost match is still pending, so the retry button shows and the
			// replay stays in phase 1.
			using (GameRun again = Start(run))
			{
				again.Do("click tournamentButton");
				Assert.True(again.Active("PanelManager/retryTournament"));
				again.Do("click retryTournament/buttonVideo", "click randomCharacter/cancelButton", "wait 1");
				Assert.Equal("GamePlay", again.Scene);
				Assert.Equal(0, TreeTournamentManager.currentCombat.winner);
				Assert.Equal(1, TreeTournamentManager.currentPhase);
				again.AssertNoExceptions();
			}
		}
	}

	/// <summary>
	/// The game restarts while the rounds after a refused retry are played out: the tree plays
	/// them to the end and shows the loss, in either later round.
	/// </summary>
	[Theory]
	[InlineData(0.6f, 2)]
	[InlineData(1.1f, 3)]
	public void ABracketPlayedOutWithoutThePlayerEndsInALossAfterARestart(float wait, int phase)
	{
		using (GameRun run = Start())
		{
			run.Do("click tournamentButton", "click tournament/buttonBuyEntry");
			Match(run, false);
			// Waiting 0.6 or 1.1 stops the play-out in phase 2 or phase 3, so the restart lands in
			// the middle of either round.
			run.Do("click retryTournament/buttonCancel", "wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
			Assert.Equal(phase, TreeTournamentManager.currentPhase);
			using (GameRun again = Start(run))
			{
				again.Do("click tournamentButton");
				// With the player out, the tree offers no Play button, yet the play-out must
				// resume and reach phase 4 and the lose message.
				Assert.False(again.Active("tournamentTree/buttonPlay"));
				again.Do("wait 2");
				Assert.Equal(4, TreeTournamentManager.currentPhase);
				Assert.True(again.Active("TournamentResult/panel/loseMsg"));
				Assert.NotEqual(0, TreeTournamentManager.phase3.winner);
				Assert.NotEqual(1, TreeTournamentManager.phase3.winner);
				again.AssertNoExceptions();
			}
		}
	}

	[Fact]
	public void EntryWithoutEnoughCoinsOpensTheShop()
	{
		using (GameRun run = new GameRun())
		{
			// 99 is one short of the 100 the first entry costs (750 down to 650 above), so the
			// shop opens over the tournament panel and nothing is charged or started.
			GuiManager.coins = 99;
			run.Do("click tournamentButton", "click tournament/buttonBuyEntry");
			Assert.True(run.Active("PanelManager/shop"));
			Assert.True(run.Active("PanelManager/tournament"));
			Assert.Equal(99, GuiManager.coins);
			Assert.Equal(-1, TournamentManager.currentTournamentPlaying);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void ABracketInProgressSurvivesARestart()
	{
		using (GameRun run = Start())
		{
			// as a won Amateur leaves it
			GuiManager.tournaments[1].unlock = true;
			run.Do("click tournamentButton", "click tournament/buttonRight", "click tournament/buttonBuyEntry");
			// The second tournament's entry costs 300, taking 750 to 450.
			Assert.Equal(450, GuiManager.coins);
			Match(run, true);
			Assert.Equal(2, TreeTournamentManager.currentPhase);
			// The bracket is saved after the first win so the restarted run can be checked to show
			// the same labels.
			string[] bracket = Bracket(run);
			using (GameRun again = Start(run))
			{
				again.Do("click tournamentButton");
				Assert.Equal(bracket, Bracket(again));
				// Two more wins after the restart finish phases 2 and 3.
				Match(again, true);
				Match(again, true);
				Assert.True(again.Active("TournamentResult/panel/winMsg"));
				Assert.Contains("GameServices: achievement Challenge", again.Log);
				again.Do("click TournamentResult/panel/button");
				// This tournament's reward panel shows 1000, and winning it unlocks index 2.
				Assert.Equal("1000", again.Text("RewardManager/rewardPanel/amountLabel"));
				Assert.True(GuiManager.tournaments[2].unlock);
				again.AssertNoExceptions();
			}
		}
	}
}
