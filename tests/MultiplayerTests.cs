using System;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests
{
	/// <summary>
	/// A new user whose multiplayer tournament is unlocked, at that rank of the season.
	/// </summary>
	static GameRun Unlocked(int rank)
	{
		GameRun run = new GameRun(1, false);
		GuiManager.tournaments[(int)Tournaments.Multi].unlock = true;
		RankManager.currentRank = rank;
		run.Boot();
		return run;
	}

	[Fact]
	public void PayFindARivalWinAndCountThreePointsBackOnTheRankPanel()
	{
		using (GameRun run = Unlocked(0))
		{
			run.Do("click main/multiplayerButton", "wait 1");
			Assert.Equal("Bronze", run.Text("rank/rankText"));
			Assert.Equal("Games: 0/5", run.Text("rank/gamesText"));
			Assert.Equal("Points: 0", run.Text("rank/pointsText"));
			Assert.Equal("50", run.Text("rank/priceText"));
			Assert.Equal("9P.", run.Text("rank/pointAmountText1"));
			Assert.Equal(9f / 15, run.Get<Slider>("rank/mark1").value, 3);
			Assert.True(run.Active("multiplayerStory"));

			run.Do("click multiplayerStory/closeButton", "click rank/payButton", "wait 0.1");
			Assert.Equal(700, GuiManager.coins);
			Assert.Contains(run.Text("multiplayerPanel/opponentNameText"), RivalNameManager.nicks);
			run.Do("wait 3.2");
			Assert.Equal(RivalNameManager.currentName, run.Text("multiplayerPanel/opponentNameText"));
			run.Do("wait 1.5");
			Assert.Equal("GamePlay", run.Scene);
			Assert.Equal(GameManager.modes.Multiplayer, GameManager.currentMode);
			Assert.Equal(EasyMobile.GameServices.LocalUser.userName, run.Text("MultiplayerSetterInGame/multiplayerPanel/playerNameA"));
			Assert.Equal(RivalNameManager.currentName, run.Text("MultiplayerSetterInGame/multiplayerPanel/playerNameB"));
			Assert.False(run.Active("EndPanel/pauseButton"));

			run.Play(100);
			run.Do("wait 2");
			Assert.True(run.Active("EndPanel/panelWin"));
			run.Do("click panelWin/DuplicateRewardSetter/buttonsPanel/menuButton", "wait 1");
			Assert.Equal("MainMenu", run.Scene);
			Assert.Equal("Games: 1/5", run.Text("rank/gamesText"));
			Assert.Equal("Points: 3", run.Text("rank/pointsText"));
			Assert.Equal(3f / 15, run.Get<Image>("rank/bar").fillAmount, 3);
			Assert.False(run.Active("multiplayerStory"));
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// With only the player's own score on the Rank board, every menu load still names a rival: a
	/// built-in name when the board holds nobody else.
	/// </summary>
	[Fact]
	public void WithOnlyThePlayerOnTheRankBoardEachMenuLoadNamesARival()
	{
		using (GameRun run = new GameRun())
		{
			EasyMobile.GameServices.ReportScore(3, "Rank");
			for (int i = 0; i < 10; i++)
			{
				RivalNameManager.currentName = null;
				UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
				run.Do("wait 0.1");
				Assert.Contains(RivalNameManager.currentName, RivalNameManager.nicks);
			}
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// The season's fifth game is won from those points; the rank panel then shows the new rank,
	/// and a promotion's or champion's reward (the old rank's) once. The lowest rank can't drop and
	/// the top rank can't rise.
	/// </summary>
	[Theory]
	[InlineData(1, 1, "Bronze", 0)]
	[InlineData(0, 1, "Bronze", 0)]
	[InlineData(1, 3, "Silver", 0)]
	[InlineData(1, 6, "Gold", 600)]
	[InlineData(1, 10, "Gold", 2000)]
	[InlineData(3, 10, "Diamond", 8000)]
	public void TheSeasonEndsInRelegationHoldingPromotionOrChampion(int rank, int points, string rankAfter, int reward)
	{
		using (GameRun run = new GameRun(1, false))
		{
			RankManager.currentRank = rank;
			RankManager.currentGames = 4;
			RankManager.currentPoints = points;
			RankManager.EndGame(3);
			run.Boot();
			run.Do("click main/multiplayerButton", "wait 1");
			Assert.Equal(rankAfter, run.Text("rank/rankText"));
			Assert.Equal("Games: 0/5", run.Text("rank/gamesText"));
			Assert.Equal("Points: 0", run.Text("rank/pointsText"));
			Assert.Equal(reward > 0, run.Active("RewardManager/rewardPanel"));
			if (reward > 0)
			{
				Assert.Equal(reward.ToString(), run.Text("rewardPanel/amountLabel"));
				Assert.True(run.Active("rewardPanel/duplicateButton"));
				run.Do("click rewardPanel/claimButton", "click backButton", "click main/multiplayerButton");
				Assert.Equal(750 + reward, GuiManager.coins);
				Assert.False(run.Active("RewardManager/rewardPanel"));
			}
			run.AssertNoExceptions();
		}
	}

	static void ClickPayAndFree(GameRun run)
	{
		run.Do("click main/multiplayerButton", "wait 1", "click multiplayerStory/closeButton", "click rank/payButton", "click rank/freeButton", "wait 1");
		Assert.False(run.Active("multiplayerPanel"));
		Assert.DoesNotContain("Ads: shown rewardedVideo", run.Log);
		Assert.Equal(750, GuiManager.coins);
	}

	/// <summary>
	/// Locked: message 48; offline: the no-internet panel; too few coins: the shop, where a video
	/// for coins starts no match, while the rank's own video gives a free entry.
	/// </summary>
	[Fact]
	public void LockedOfflineOrShortOfCoinsTheEntryIsRefused()
	{
		using (GameRun run = new GameRun())
		{
			ClickPayAndFree(run);
			Assert.Equal("Multiplayer is locked. Win the Amateur tournament to unlock it!", run.Text("MsgManager/panel/msgText"));
			run.AssertNoExceptions();
		}

		string offline = Environment.GetEnvironmentVariable("GAME_OFFLINE");
		try
		{
			Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
			using (GameRun run = Unlocked(0))
			{
				ClickPayAndFree(run);
				Assert.True(run.Active("rank/noInternetPanel"));
				Assert.False(run.Active("MsgManager/panel"));
				run.AssertNoExceptions();
			}
		}
		finally { Environment.SetEnvironmentVariable("GAME_OFFLINE", offline); }

		using (GameRun run = Unlocked(3))
		{
			GuiManager.coins = 350;
			run.Do("click main/multiplayerButton", "wait 1", "click multiplayerStory/closeButton", "click rank/payButton");
			Assert.True(run.Active("shop"));
			run.Do("click shop/CoinsReward", "click shop/closeButton", "wait 1");
			Assert.Equal(450, GuiManager.coins);
			Assert.False(run.Active("multiplayerPanel"));
			run.Do("click rank/freeButton", "wait 5");
			Assert.Equal("GamePlay", run.Scene);
			Assert.Equal(SetDifficult.difficulties.hard, SetDifficult.difficulty);
			Assert.Equal(450, GuiManager.coins);
			run.AssertNoExceptions();
		}
	}
}
