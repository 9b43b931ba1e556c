using System;
using UnityEngine;
using Xunit;

public class AdsTests
{
	/// <summary>
	/// In the shop, the free-coins video pays once; the video pack counts only its own videos,
	/// keeps the count and completes at its amount.
	/// </summary>
	[Fact]
	public void AVideoPaysOnceAndOnlyTheButtonThatStartedIt()
	{
		using (GameRun run = new GameRun())
		{
			string completed = null;
			VideoPurchase.EventHandler complete = id => completed = id;
			VideoPurchase.OnCompletePurchase += complete;
			try
			{
				run.Do("click PanelManager/main/shopButton", "click PanelManager/shop/CoinsReward");
				Assert.Contains("Ads: shown rewardedVideo", run.Log);
				Assert.Equal(850, GuiManager.coins);
				Assert.Equal("You got 100 coins!", run.Text("MsgManager/panel/msgText"));
				Assert.Equal("3", run.Text("PanelManager/shop/VideoPurchase/priceLabel"));

				run.Do("click MsgManager/panel/closeButton", "click PanelManager/shop/VideoPurchase", "click PanelManager/shop/VideoPurchase");
				Assert.Equal("1", run.Text("PanelManager/shop/VideoPurchase/priceLabel"));
				Assert.Null(completed);
				run.Do("click PanelManager/shop/VideoPurchase");
				Assert.Equal("videoPack", completed);
				Assert.Equal(3, SerializationManager.ReadFileInt("currentAds_videoPack"));
				Assert.Equal(850, GuiManager.coins);
				Assert.False(run.Active("MsgManager/panel"));
				run.AssertNoExceptions();
			}
			finally { VideoPurchase.OnCompletePurchase -= complete; }
		}
	}

	/// <summary>
	/// A coin button whose video the player closed early does not take the next coin button's
	/// reward.
	/// </summary>
	[Fact]
	public void ASkippedCoinVideoLeavesTheNextCoinButtonsRewardToItsOwn()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("click PanelManager/main/shopButton");
			GameObject more = new GameObject("moreCoins");
			more.SetActive(false);
			more.transform.SetParent(run.Find("PanelManager/shop").transform);
			more.AddComponent<UnityEngine.UI.Button>();
			CoinsReward second = more.AddComponent<CoinsReward>();
			second.amount = new GameObject("amount").AddComponent<UnityEngine.UI.Text>();
			second.coins = 200;
			more.SetActive(true);

			UnityEngine.Advertisements.Advertisement.LetTestSkip();
			run.Do("click PanelManager/shop/CoinsReward");
			Assert.Equal(750, GuiManager.coins);
			run.Do("click PanelManager/shop/moreCoins");
			Assert.Equal(950, GuiManager.coins);
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// Takes a power boost from the offer at kick-off: its reward panel names it, and closing it
	/// goes back to the match.
	/// </summary>
	static void TakeBoost(GameRun run, string stat)
	{
		run.StartQuickGame();
		run.Do("click powerBoostPanel/" + stat + "/button");
		Assert.Equal(stat, run.Text("powerBoostPanel/rewardPanel/rewardLabel"));
		run.Do("click powerBoostPanel/rewardPanel/closeButton");
		Assert.False(run.Active("powerBoostPanel"));
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// As BaseController reads it, Attack cuts the tackled rival's 0.75 s on the ground to 0.5 s
	/// (1.15 s to 0.9 s until it moves again); the tackle lands about 0.12 s before it is seen.
	/// </summary>
	[Fact]
	public void TheAttackBoostShortensTheTackledRivalsStun()
	{
		using (GameRun run = new GameRun())
		{
			TakeBoost(run, "Attack");
			run.Tackle();
			run.Do("axis 0 0", "wait 0.85");
			Assert.False(BaseController.p2Instance.isStunned);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void TheShotBoostShootsATapAtFullPower()
	{
		using (GameRun run = new GameRun())
		{
			TakeBoost(run, "Shot");
			run.TakeTheBall();
			run.Do(BaseController.p1Instance.transform.position.z >= 0 ? "axis 0 -1" : "axis 0 1", "key M down", "wait 0.02", "key M up", "wait 0.02");
			Assert.Equal(BallController.states.neutral, BallController.instance.currentState);
			Assert.Equal(GameManager.maxPower, BallController.instance.GetComponent<Rigidbody>().velocity.magnitude, 1);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void TheSpeedBoostMakesThePlayerRunFaster()
	{
		using (GameRun run = new GameRun())
		{
			TakeBoost(run, "Speed");
			run.Do("wait 1", "axis 0 1", "wait 0.1");
			Vector3 start = BaseController.p1Instance.transform.position;
			run.Do("wait 0.5", "axis 0 0");
			Assert.Equal(8 * 1.3f * 0.5f, Vector3.Distance(start, BaseController.p1Instance.transform.position), 1);
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// After a quick-game win each of the two videos pays the base again, as much as the panel
	/// shows; the boosts on offer take nothing from those ads.
	/// </summary>
	[Fact]
	public void EachDuplicateVideoPaysTheBaseOnce()
	{
		using (GameRun run = new GameRun())
		{
			run.StartQuickGame();
			run.Play(100);
			run.Do("wait 2");
			int win = 10 * GameManager.p1Goals;
			Assert.True(win > 0);
			Assert.Equal(750 + win, GuiManager.coins);
			const string panel = "EndPanel/panelWin/DuplicateRewardSetter/";
			run.Do("click " + panel + "duplicatePanel/button");
			Assert.Equal(750 + 2 * win, GuiManager.coins);
			Assert.Equal((2 * win).ToString(), run.Text(panel + "duplicatePanel/currentAmount"));
			run.Do("click " + panel + "duplicatePanel/button");
			Assert.Equal(750 + 3 * win, GuiManager.coins);
			Assert.False(run.Active(panel + "duplicatePanel"));
			Assert.True(run.Active(panel + "buttonsPanel"));
			Assert.Equal("+" + 3 * win, run.Text(panel + "buttonsPanel/finalAmount"));
			Assert.False(StatRewardSetter.getAttack || StatRewardSetter.getShot || StatRewardSetter.getSpeed);
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// Offline no ad can load: the buttons say so and pay nothing, and the refused button does not
	/// take a later video that another button starts.
	/// </summary>
	[Fact]
	public void WithNoAdReadyTheButtonsSayNoVideoAndWaitForNone()
	{
		string offline = Environment.GetEnvironmentVariable("GAME_OFFLINE");
		try
		{
			using (GameRun run = new GameRun())
			{
				Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
				run.Do("click PanelManager/main/PlayQuickGame", "click PanelManager/randomCharacter/videoButton");
				Assert.Equal("No video is available right now. Please try again later.", run.Text("MsgManager/panel/msgText"));
				Assert.True(run.Active("PanelManager/randomCharacter"));
				run.Do("click MsgManager/panel/closeButton", "click PanelManager/main/shopButton", "click PanelManager/shop/CoinsReward");
				Assert.True(run.Active("MsgManager/panel"));
				Assert.DoesNotContain("Ads: shown", run.Log);

				Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
				run.Do("click MsgManager/panel/closeButton", "click PanelManager/shop/VideoPurchase");
				Assert.Contains("Ads: shown rewardedVideo", run.Log);
				Assert.Equal(750, GuiManager.coins);
				Assert.Null(PlayerSkinSetter.custom);
				Assert.Equal("MainMenu", run.Scene);
				run.AssertNoExceptions();
			}
		}
		finally { Environment.SetEnvironmentVariable("GAME_OFFLINE", offline); }
	}

	/// <summary>
	/// The main panel shows an interstitial on its second enable; with the flag the wait then grows
	/// by one each time (5th), without it stays (4th, 6th).
	/// </summary>
	[Theory]
	[InlineData(true, 2)]
	[InlineData(false, 3)]
	public void EnableTimesLengthensTheWaitOnlyWithItsFlag(bool exponential, int interstitials)
	{
		using (GameRun run = new GameRun())
		{
			run.Get<EnableTimes>("PanelManager/main").exponential = exponential;
			for (int i = 0; i < 5; i++)
				run.Do("click PanelManager/main/customizeButton", "wait 1", "click PanelManager/backButton", "wait 1");
			Assert.Equal(interstitials, run.Log.Split("Ads: shown video").Length - 1);
			run.AssertNoExceptions();
		}
	}
}
