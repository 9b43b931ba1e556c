/*
 * Scripted clicks and waits drive a running game through the shop and remove-ads panels. The tests
 * then check prices, the coin balance, logged store and ad events, and which buttons stay shown. A
 * pack pays out only after InAppPurchasing.LetTestPay has named it, and each test disposes its own
 * GameRun.
 */
using EasyMobile;
using Xunit;

public class StoreTests
{
	[Fact]
	public void PaidGoldPackAddsItsCoinsUnpaidAndRestoreAddNone()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("wait 7", "click PanelManager/main/shopButton", "wait 1");
			Assert.Equal("$0.99", run.Text("PanelManager/shop/gold1/price"));
			Assert.Equal("800", run.Text("PanelManager/shop/gold1/amount"));

			// Buying gold2 unpaid and then restoring must leave the balance at 750.
			run.Do("click PanelManager/shop/gold2", "wait 1", "click PanelManager/shop/closeButton",
				"click PanelManager/main/settingsButton", "click PanelManager/settings/restoreButton", "wait 1");
			Assert.Contains("Store: restore", run.Log);
			Assert.Equal(750, GuiManager.coins);

			// Only Gold1 is let through, so 750 plus the pack's 800 gives 1550, both in
			// GuiManager.coins and on the coins label.
			InAppPurchasing.LetTestPay("Gold1");
			run.Do("click PanelManager/settings/closeButton", "click PanelManager/main/shopButton", "click PanelManager/shop/gold1", "wait 1");
			Assert.Equal(1550, GuiManager.coins);
			Assert.Equal("1550", run.Text("PanelManager/coins"));
			// a gold pack does not remove the ads
			Assert.True(run.Active("PanelManager/removeAdsButton"));
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void AfterNoAdsNoInterstitialNoBannerAndNoRemoveAdsButton()
	{
		using (GameRun run = new GameRun())
		{
			// NoAds is let through before the panel opens, so the buy click completes.
			InAppPurchasing.LetTestPay("NoAds");
			run.Do("wait 7", "click PanelManager/removeAdsButton", "wait 1");
			Assert.Equal("Remove ads for $1.99", run.Text("PanelManager/removeAds/priceText"));
			run.Do("click PanelManager/removeAds/buyButton", "wait 1", "click PanelManager/removeAds/closeButton", "wait 1");
			Assert.False(run.Active("PanelManager/removeAdsButton"));

			// a quick game left from its pause panel brings the menu back, which shows an interstitial
			// the second time the main panel opens
			int start = run.Log.Length;
			run.Do("click PanelManager/main/PlayQuickGame", "click PanelManager/randomCharacter/cancelButton", "wait 2", "click EndPanel/pauseButton", "click EndPanel/panelPause/menuButton", "wait 2");
			// Only log text written after start is checked, so earlier ad entries cannot count.
			string log = run.Log.Substring(start);
			Assert.Contains("InGame Panel:Menu", log);
			Assert.Equal("MainMenu", run.Scene);
			Assert.DoesNotContain("Ads: shown", log);
			Assert.DoesNotContain("Ads: banner shown", log);
			Assert.False(run.Active("PanelManager/removeAdsButton"));
			run.AssertNoExceptions();
		}
	}
}
