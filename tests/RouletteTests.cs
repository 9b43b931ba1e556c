/*
 * Checks the roulette flow with real clicks on the menu and the reward panel, and reads
 * GuiManager's coins and tickets afterwards. Some tests build the run with boot: false so that
 * they can set coins or tickets before Boot reads them. Others change the culture or the stored
 * clock start and boot again, to check how the ticket timer survives a restart.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class RouletteTests
{
	/// <summary>
	/// The reward panel's label for the prize just won; tests parse it as an int.
	/// </summary>
	const string amount = "RewardManager/rewardPanel/amountLabel";

	[Fact]
	public void SpinTakesATicketAndClaimPaysTheShownPrize()
	{
		using (GameRun run = new GameRun())
		{
			Assert.Equal("1", run.Text("rouletteButton/alert/label"));
			// Spinning spends the only ticket at once, before the prize is claimed.
			run.Do("click PanelManager/main/rouletteButton", "click buttonSpin", "wait 1");
			Assert.Equal("0", run.Text("roulettte/tickets"));
			int prize = int.Parse(run.Text(amount));
			Assert.True(prize > 0, "the first try always wins");
			run.Do("click claimButton", "wait 1");
			// Claiming adds exactly the shown prize to the 750 starting coins and closes the
			// reward panel.
			Assert.Equal(750 + prize, GuiManager.coins);
			Assert.False(run.Active("RewardManager/rewardPanel"));
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void BuyTradesCoinsForTicketsAndWithTooFewOpensTheShop()
	{
		using (GameRun run = new GameRun(boot: false))
		{
			// Coins and tickets are set before Boot so that the menu starts from 2000 coins and no
			// ticket.
			GuiManager.coins = 2000;
			GuiManager.tickets = 0;
			run.Boot();
			// With no ticket the alert shows "!" instead of a count, and a spin opens no reward
			// panel.
			Assert.Equal("!", run.Text("rouletteButton/alert/label"));
			run.Do("click PanelManager/main/rouletteButton", "click buttonSpin", "wait 1");
			Assert.False(run.Active("RewardManager/rewardPanel"), "no ticket, no spin");

			// One purchase turns 2000 coins into 5 tickets, leaving 0 coins, and stays in the
			// roulette.
			run.Do("click buttonBuy", "wait 1");
			Assert.Equal(0, GuiManager.coins);
			Assert.Equal("5", run.Text("roulettte/tickets"));
			Assert.False(run.Active("PanelManager/shop"));

			// A second purchase with 0 coins only opens the shop; coins and tickets stay as they
			// were.
			run.Do("click buttonBuy", "wait 1");
			Assert.True(run.Active("PanelManager/shop"));
			Assert.Equal(0, GuiManager.coins);
			Assert.Equal(5, GuiManager.tickets);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void ZeroPrizeOffersAVideoThatGivesTheTicketBack()
	{
		// Seed 7 gives 750 on the first try, then 0 on the second.
		using (GameRun run = new GameRun(7, false))
		{
			GuiManager.tickets = 3;
			run.Boot();
			run.Do("click PanelManager/main/rouletteButton", "click buttonSpin", "wait 1");
			Assert.Equal("750", run.Text(amount));
			Assert.False(run.Active("rewardPanel/retryButton"), "a prize with tickets left is only claimed");
			// Two spins use two of the three tickets; the second gives 0, so the retry offer is
			// the way to go on.
			run.Do("click claimButton", "click buttonSpin", "wait 1");
			Assert.Equal("0", run.Text(amount));
			Assert.Equal(1, GuiManager.tickets);

			// The rewarded video gives the spent ticket back (1 becomes 2) and adds no coins, so
			// the coins stay at 750 plus the first prize, 1500.
			run.Do("click retryButton", "wait 1");
			Assert.Contains("Ads: shown rewardedVideo", run.Log);
			Assert.Equal(2, GuiManager.tickets);
			Assert.Equal(1500, GuiManager.coins);
			Assert.False(run.Active("RewardManager/rewardPanel"));
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// A retry video closed early and then the prize claimed: a later video from the shop pays no
	/// ticket and no prize again.
	/// </summary>
	[Fact]
	public void ARetryVideoClosedEarlyPaysNothingLater()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("click PanelManager/main/rouletteButton", "click buttonSpin", "wait 1");
			int prize = int.Parse(run.Text(amount));
			// Makes the next video close early, so the retry gives nothing.
			UnityEngine.Advertisements.Advertisement.LetTestSkip();
			run.Do("click retryButton", "click claimButton", "click backButton", "click PanelManager/main/shopButton", "click PanelManager/shop/CoinsReward");
			// The later shop video pays its own 100 coins only: neither the retry's ticket nor the
			// prize again, so tickets stay at 0.
			Assert.Equal(750 + prize + 100, GuiManager.coins);
			Assert.Equal(0, GuiManager.tickets);
			Assert.False(run.Active("RewardManager/rewardPanel"));
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// The clock started under one region's calendar counts on under another's.
	/// </summary>
	[Fact]
	public void TheClockCountsOnAfterTheDevicesRegionChanges()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			using (GameRun run = new GameRun())
			{
				// The spin, claim and timer start all happen under the th-TH culture, whose
				// default calendar is the Thai Buddhist one.
				CultureInfo.CurrentCulture = new CultureInfo("th-TH");
				run.Do("click PanelManager/main/rouletteButton", "click buttonSpin", "wait 1", "click claimButton", "click backButton", "wait 1");
				CultureInfo.CurrentCulture = new CultureInfo("en-US");
				// Booting again under en-US must read the stored start back and show about six
				// hours to go, with no ticket added.
				run.Boot();
				Assert.StartsWith("05:59:", run.Text("rouletteButton/timeLabelInButton"));
				Assert.Equal(0, GuiManager.tickets);
				run.AssertNoExceptions();
			}
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void ClockAddsATicketOnceItsStoredStartLiesSixHoursBack()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("click PanelManager/main/rouletteButton", "click buttonSpin", "wait 1", "click claimButton", "click backButton", "wait 1");
			// Spending the last ticket schedules a local notification and starts a timer of just
			// under six hours.
			Assert.Contains("Notifications: scheduled", run.Log);
			Assert.StartsWith("05:59:", run.Text("rouletteButton/timeLabelInButton"));
			run.AssertNoExceptions();

			// the game is quit; when it starts again, the clock's start lies six hours back
			PlayerPrefs.SetString("rouletteClock", DateTime.Now.AddHours(-6).ToString(CultureInfo.InvariantCulture));
			run.Boot();
			Assert.Equal(1, GuiManager.tickets);
			// The new ticket also cancels the scheduled notification whose id is stored in the
			// prefs, and the timer label is hidden.
			Assert.Contains("Notifications: cancelled " + PlayerPrefs.GetString("LocalNotification_n_roulette"), run.Log);
			Assert.False(run.Active("rouletteButton/timeLabelInButton"));
			Assert.Equal("1", run.Text("PanelManager/tickets"));
			run.AssertNoExceptions();
		}
	}
}
