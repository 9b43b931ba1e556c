/*
 * Checks the customize shop from the main menu: which item is outlined, buying with the 750
 * starting coins, equipping and unequipping, and the look the player wears in the next quick game.
 * The menu model and the player model are read under fixed paths to compare colours and active
 * hair objects. The coin figures run on from one purchase to the next: 750, then 450 after a 300
 * skin and 150 after a 300 hair.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	const string menuModel = "MenuCharacter/model/animParents/";
	const string playerModel = "Player/model/animParents/";

	static void PlayQuickGame(GameRun run, string offer)
	{
		// Goes back from the customize panel to the menu and starts a quick game, answering the
		// random character offer with the given button.
		run.Do("click PanelManager/backButton", "click PanelManager/main/PlayQuickGame", "click PanelManager/randomCharacter/" + offer, "wait 1");
		Assert.Equal("GamePlay", run.Scene);
	}

	[Fact]
	public void BoughtItemsAreEquippedStoredAndWornInTheNextMatch()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("click PanelManager/main/customizeButton");
			// opens on skins with the worn one outlined
			Assert.Same(GuiManager.skins[0], run.Get<ItemButton>("itemButton0").currentItem);
			Assert.True(run.Get<Outline>("itemButton0").enabled);
			Assert.False(run.Get<Outline>("itemButton1").enabled);

			run.Do("click itemButton1");
			// Selecting an item shows its colour on the menu model before buying.
			Assert.Equal(GuiManager.skins[1].color, run.Get<Renderer>(menuModel + "body").material.color);
			Assert.Equal("300", run.Text("buttonBuy/labelPrice"));
			run.Do("click buttonBuy");
			Assert.Equal(450, GuiManager.coins);
			Assert.True(GuiManager.skins[1].unlock);
			// A purchase unlocks the skin, equips it at once and moves the outline to it; the
			// equip button now reads "Unequip".
			Assert.Equal(1, SkinInfo.GetSelectedIndex());
			Assert.Equal("Unequip", run.Text("buttonEquip/labelEquip"));
			Assert.True(run.Get<Outline>("itemButton1").enabled);

			// Switches to hairs, where the second button holds hair 1, shown on the menu model.
			run.Do("click buttonHair", "click itemButton1");
			Assert.Same(GuiManager.hairs[1], run.Get<ItemButton>("itemButton1").currentItem);
			Assert.True(run.Active(menuModel + "hair1"));
			run.Do("click buttonBuy");
			Assert.Equal(150, GuiManager.coins);
			Assert.Equal(1, HairInfo.GetSelectedIndex());

			PlayQuickGame(run, "cancelButton");
			// In the match the player wears the bought skin colour and hair 1, and hair 0 is
			// hidden.
			Assert.Equal(GuiManager.skins[1].color, run.Get<Renderer>(playerModel + "body").material.color);
			Assert.True(run.Active(playerModel + "hair1"));
			Assert.False(run.Active(playerModel + "hair0"));
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void TheRandomCharacterRewardIsWornInsteadForThatMatchOnly()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("click PanelManager/main/customizeButton");
			PlayQuickGame(run, "videoButton");
			// Taking the video offer sets a custom look for the match, with a skin other than 0.
			SkinSetterBase.CustomizeData custom = PlayerSkinSetter.custom;
			Assert.NotNull(custom);
			Assert.NotEqual(0, custom.skin);
			Assert.Equal(GuiManager.skins[custom.skin].color, run.Get<Renderer>(playerModel + "body").material.color);
			Assert.True(run.Active(playerModel + "hair" + GuiManager.hairs[custom.hair].index));

			run.Do("click EndPanel/pauseButton", "click EndPanel/panelPause/menuButton", "wait 1");
			Assert.Equal("MainMenu", run.Scene);
			// Leaving through the pause menu clears the custom look, and the menu model is back in
			// skin 0's colour.
			Assert.Null(PlayerSkinSetter.custom);
			Assert.Equal(GuiManager.skins[0].color, run.Get<Renderer>(menuModel + "body").material.color);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void TooFewCoinsOpensTheShopAndBuysNothing()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("click PanelManager/main/customizeButton", "click itemButton3");
			// Skin 3 costs 1200, more than the 750 coins.
			Assert.Equal("1200", run.Text("buttonBuy/labelPrice"));
			run.Do("click buttonBuy");
			// The purchase is refused: the shop opens, and coins, lock and selected skin stay
			// unchanged.
			Assert.True(run.Active("PanelManager/shop"));
			Assert.Equal(750, GuiManager.coins);
			Assert.False(GuiManager.skins[3].unlock);
			Assert.Equal(0, SkinInfo.GetSelectedIndex());
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void EquippingClearsTheOthersOfItsTypeAndUnequipClearsAHair()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("click PanelManager/main/customizeButton", "click buttonHair", "click itemButton1", "click buttonBuy");
			// After buying hair 1, which equips it, the second hair is picked again and offers
			// Equip.
			run.Do("click itemButton0");
			Assert.Equal("Equip", run.Text("buttonEquip/labelEquip"));
			run.Do("click buttonEquip");
			// Equipping one hair clears every other hair's selection and moves the outline, and
			// the selected skin stays at 0.
			Assert.True(GuiManager.hairs[0].selected);
			Assert.False(GuiManager.hairs[1].selected);
			Assert.True(run.Get<Outline>("itemButton0").enabled);
			Assert.False(run.Get<Outline>("itemButton1").enabled);
			Assert.Equal(0, SkinInfo.GetSelectedIndex());

			// A second click on the equipped hair unequips it, leaving no hair selected.
			run.Do("click buttonEquip");
			Assert.Null(HairInfo.GetSelected());
			Assert.Equal("Equip", run.Text("buttonEquip/labelEquip"));
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void AWornSkinCannotBeTakenOff()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("click PanelManager/main/customizeButton", "click itemButton0");
			Assert.Equal("Unequip", run.Text("buttonEquip/labelEquip"));
			// On a worn skin, "Unequip" does nothing: the skin stays selected and the label stays.
			run.Do("click buttonEquip");
			Assert.True(GuiManager.skins[0].selected);
			Assert.Equal("Unequip", run.Text("buttonEquip/labelEquip"));
			run.AssertNoExceptions();
		}
	}
}
