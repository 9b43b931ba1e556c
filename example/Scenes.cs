// The three scenes, built in code as the Unity scenes would be: each holds the scripts of src/ that
// belong there with only the objects their jobs use, wired through the same public fields and
// button bindings. Objects are named after the field that holds them, roots after their main script.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each public method lays out one scene, and the static helpers below do all object and component
/// creation; the class keeps no state but wallLayer. When a method runs as a registered scene
/// build, the engine holds back Awake and OnEnable of every component until the method returns.
/// That is why fields can be wired after AddComponent and still be set before any script wakes.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Layer of the four field walls. The player and computer get it back as the mask 1 &lt;&lt; 8,
	/// which is 256, selecting layer 8 alone.
	/// </summary>
	const int wallLayer = 8;

	/// <summary>
	/// Parents with worldPositionStays false, so a child sits at local zero under its parent. An
	/// inactive object is switched off here, before any component is added to it. Its components
	/// then neither Awake nor OnEnable until it or an ancestor is switched on, and every hidden
	/// panel below relies on this.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Makes a root object and then sets its world position; used for spawns, the camera and the
	/// goals.
	/// </summary>
	static GameObject Obj(string name, Vector3 position)
	{
		GameObject go = Obj(name);
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Text starts empty unless given; active is passed straight on to Obj, so a hidden label
	/// starts with its own object off.
	/// </summary>
	static Text Txt(string name, GameObject parent, string text = "", bool active = true)
	{
		Text t = Obj(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// A label whose text comes from the phrase table.
	/// </summary>
	static Text Phrase(string name, GameObject parent, int id)
	{
		// Sentences sits beside the Text on the same object and takes only the id; the Text itself
		// starts empty.
		Text t = Txt(name, parent);
		t.gameObject.AddComponent<Sentences>().idPhrase = id;
		return t;
	}

	/// <summary>
	/// Listeners are added in argument order and a click runs them in that order, so backButton
	/// shows the main panel before hiding itself. With no calls the button is built bare, with no
	/// listener from this file.
	/// </summary>
	static Button Btn(string name, GameObject parent, params UnityAction[] calls)
	{
		Button b = Obj(name, parent).AddComponent<Button>();
		foreach (UnityAction call in calls) b.onClick.AddListener(call);
		return b;
	}

	/// <summary>
	/// A button that hides the panel it sits on.
	/// </summary>
	static Button Close(GameObject panel) { return Btn("closeButton", panel, () => panel.SetActive(false)); }

	static Image Img(string name, GameObject parent) { return Obj(name, parent).AddComponent<Image>(); }

	/// <summary>
	/// A clip here carries only a name, and each call makes a new object. So the two beep clips and
	/// the three whistle clips in GamePlay are separate clips.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// Names each part by appending its index, so Parts("hair", x, 5) gives hair0 to hair4, and the
	/// list order equals the index in the name. By default all parts start inactive, so none shows
	/// until a script switches one on.
	/// </summary>
	static List<GameObject> Parts(string name, GameObject parent, int count, bool active = false)
	{
		List<GameObject> parts = new List<GameObject>();
		for (int i = 0; i < count; i++) parts.Add(Obj(name + i, parent, active));
		return parts;
	}

	/// <summary>
	/// A character model: the Animator under animParents, the skin's renderers and the hair, helmet
	/// and weapon objects that items pick by index.
	/// </summary>
	static AnimController Model(GameObject character, SkinSetterBase skin)
	{
		// The model is two levels deep, character/model/animParents. The Animator and the skin
		// parts sit on animParents, while the AnimController goes on the character itself and
		// keeps only animParents' transform. GamePlay reaches the model object again through
		// animParents.parent to hang RandomHair on it.
		GameObject animParents = Obj("animParents", Obj("model", character));
		animParents.AddComponent<Animator>();
		AnimController anim = character.AddComponent<AnimController>();
		anim.animParents = animParents.transform;
		// A null skin, as the goalkeepers pass, builds the Animator and AnimController only, with
		// no renderers and no hair, helmet or weapon parts. Otherwise each of the three lists
		// holds five inactive parts, indexes 0 to 4.
		if (skin != null)
		{
			skin.body = Obj("body", animParents).AddComponent<SkinnedMeshRenderer>();
			skin.head = Obj("head", animParents).AddComponent<SkinnedMeshRenderer>();
			skin.hairs = Parts("hair", animParents, 5);
			skin.helmets = Parts("helmet", animParents, 5);
			skin.weapons = Parts("weapon", animParents, 5);
		}
		return anim;
	}

	// ---- Initialize (build index 0) ----

	public static void Initialize()
	{
		// Only adds the service components, with no fields wired and no objects hidden. Every
		// object here is a root, and when another scene loads the engine destroys each root not
		// marked kept. So these last past the menu only if their own scripts keep them.
		GameObject adman = Obj("Adman");
		adman.AddComponent<UnityAdsManager>();
		adman.AddComponent<Adman>();
		// A child of Adman, so it is destroyed or kept together with it.
		Obj("AdsKrakenReader", adman).AddComponent<AdsKrakenReader>();
		Obj("GameServicesManager").AddComponent<GameServicesManager>();
		Obj("AnalyticsManager").AddComponent<AnalyticsManager>();
		GameObject reader = Obj("SentencesReader");
		reader.AddComponent<SentencesReader>();
		reader.AddComponent<LanguageSetter>();
		GameObject purchases = Obj("InAppPurchaseManager");
		purchases.AddComponent<InAppPurchaseManager>();
		purchases.AddComponent<OnGetProduct>();
	}

	// ---- MainMenu (build index 1) ----

	public static void MainMenu()
	{
		// MainMenu and GamePlay each add their own AdmanChecker root.
		Obj("AdmanChecker").AddComponent<AdmanChecker>();

		GameObject menuCharacter = Obj("MenuCharacter");
		PlayerSkinSetter menuSkin = menuCharacter.AddComponent<PlayerSkinSetter>();
		// Kept for the tournament result below, which plays on this same character's
		// AnimController.
		AnimController menuAnim = Model(menuCharacter, menuSkin);

		GameObject pmGo = Obj("PanelManager");
		PanelManager pm = pmGo.AddComponent<PanelManager>();
		// These controls sit on the PanelManager root and not in a panel, so switching panels
		// never hides them. backButton runs ShowMainPanel and then HideButtonBack.
		pm.removeAdsButton = Btn("removeAdsButton", pmGo, pm.ShowRemoveAdsPanel).gameObject;
		pm.backButton = Btn("backButton", pmGo, pm.ShowMainPanel, pm.HideButtonBack).gameObject;
		Text coins = Txt("coins", pmGo);
		// extraCoins starts as a hidden child of the coins label.
		coins.gameObject.AddComponent<CoinsSetter>().extraCoins = Txt("extraCoins", coins.gameObject, "", false);
		Btn("moreCoinsButton", pmGo, pm.ShowMoreCoinsPanel);
		Txt("tickets", pmGo).gameObject.AddComponent<TicketSetter>();

		// Every panel starts inactive, so nothing on it wakes at build time. A panel's scripts get
		// Awake and OnEnable the first time it is switched on.
		pm.main = Obj("main", pmGo, false);
		pm.customize = Obj("customize", pmGo, false);
		pm.shop = Obj("shop", pmGo, false);
		pm.randomCharacter = Obj("randomCharacter", pmGo, false);
		pm.tournament = Obj("tournament", pmGo, false);
		pm.tournamentTree = Obj("tournamentTree", pmGo, false);
		pm.retryTournament = Obj("retryTournament", pmGo, false);
		pm.roulettte = Obj("roulettte", pmGo, false);
		pm.settings = Obj("settings", pmGo, false);
		pm.removeAds = Obj("removeAds", pmGo, false);
		pm.rank = Obj("rank", pmGo, false);
		pm.loading = Obj("loading", pmGo, false);

		// main
		Phrase("label", Btn("PlayQuickGame", pm.main).gameObject, 2).transform.parent.gameObject.AddComponent<PlayQuickGame>();
		// The tournament, multiplayer, customize and roulette buttons also call ShowButtonBack;
		// shop and settings don't, and carry their own closeButton instead. The PlayQuickGame
		// script just above goes on the button, reached through its label's transform.parent.
		Phrase("label", Btn("tournamentButton", pm.main, pm.ShowTournamentPanel, pm.ShowButtonBack).gameObject, 3);
		Phrase("label", Btn("multiplayerButton", pm.main, pm.ShowRankPanel, pm.ShowButtonBack).gameObject, 4);
		Phrase("label", Btn("customizeButton", pm.main, pm.ShowCustomizePanel, pm.ShowButtonBack).gameObject, 5);
		Phrase("label", Btn("shopButton", pm.main, pm.ShowShopPanel).gameObject, 6);
		Phrase("label", Btn("settingsButton", pm.main, pm.ShowSettingsPanel).gameObject, 8);
		// The roulette button is kept for its alert and for timeLabelInButton, which
		// RouletteTimeReward picks up later from another root.
		GameObject rouletteButton = Btn("rouletteButton", pm.main, pm.ShowRoulettePanel, pm.ShowButtonBack).gameObject;
		Phrase("label", rouletteButton, 7);
		ShowRouletteAlert alert = rouletteButton.AddComponent<ShowRouletteAlert>();
		alert.alert = Obj("alert", rouletteButton);
		alert.label = Txt("label", alert.alert);
		Text timeLabelInButton = Txt("timeLabelInButton", rouletteButton);
		// EnableTimes sits on the main panel, so it wakes only once main is shown.
		EnableTimes enableTimes = pm.main.AddComponent<EnableTimes>();
		enableTimes.exponential = true;
		enableTimes.OnTimeEnd = new EnableTimes.EventHandler();
		// The lambda reads Adman.instance when the event fires, not now, so the Adman built in
		// Initialize need only exist by then.
		enableTimes.OnTimeEnd.AddListener(() => Adman.instance.ShowInterstitial());
		pm.main.AddComponent<OnEnableShowRate>().waitTimes = 2;
		pm.main.AddComponent<ShowBanner>();

		// customize
		CustomizeManager cm = pm.customize.AddComponent<CustomizeManager>();
		// The six customize buttons get no listeners from this file.
		cm.buttonSkin = Btn("buttonSkin", pm.customize);
		cm.buttonFace = Btn("buttonFace", pm.customize);
		cm.buttonHair = Btn("buttonHair", pm.customize);
		cm.buttonHelmet = Btn("buttonHelmet", pm.customize);
		cm.buttonWeapon = Btn("buttonWeapon", pm.customize);
		cm.buttonBuy = Btn("buttonBuy", pm.customize);
		// The price and equip labels are children of their buttons, so they hide and show with
		// them.
		cm.labelPrice = Txt("labelPrice", cm.buttonBuy.gameObject);
		cm.buttonEquip = Btn("buttonEquip", pm.customize);
		cm.labelEquip = Txt("labelEquip", cm.buttonEquip.gameObject);
		cm.itemButtons = new List<ItemButton>();
		cm.itemIcons = new List<Image>();
		// Four item slots, each one object carrying Button, Outline, Image and ItemButton.
		// itemIcons[i] and itemButtons[i] come from the same slot, so the two lists stay in step.
		for (int i = 0; i < 4; i++)
		{
			GameObject item = Obj("itemButton" + i, pm.customize);
			item.AddComponent<Button>();
			item.AddComponent<Outline>();
			cm.itemIcons.Add(item.AddComponent<Image>());
			cm.itemButtons.Add(item.AddComponent<ItemButton>());
		}

		// shop
		foreach (PurchaseIds.codes code in new[] { PurchaseIds.codes.no_ads, PurchaseIds.codes.gold1, PurchaseIds.codes.gold2, PurchaseIds.codes.gold3, PurchaseIds.codes.gold4 })
		{
			// Each pack is named from its code, as no_ads or gold1 to gold4, and carries a price
			// label. Only the gold packs get an amount label, so the no_ads button's amount is
			// never assigned here.
			GameObject pack = Obj(code.ToString(), pm.shop);
			pack.AddComponent<Button>();
			PurchaseButton purchase = pack.AddComponent<PurchaseButton>();
			purchase.code = code;
			purchase.price = Txt("price", pack);
			if (code != PurchaseIds.codes.no_ads) purchase.amount = Txt("amount", pack);
		}
		GameObject freeCoins = Obj("CoinsReward", pm.shop);
		freeCoins.AddComponent<Button>();
		freeCoins.AddComponent<CoinsReward>().amount = Txt("amount", freeCoins);
		GameObject videoPurchaseGo = Obj("VideoPurchase", pm.shop);
		VideoPurchase videoPurchase = videoPurchaseGo.AddComponent<VideoPurchase>();
		// Its click goes to ShowVideoReward through a Button added after it.
		videoPurchase.id = "videoPack";
		videoPurchase.maxAmount = 3;
		videoPurchase.priceLabel = Txt("priceLabel", videoPurchaseGo);
		videoPurchaseGo.AddComponent<Button>().onClick.AddListener(videoPurchase.ShowVideoReward);
		// The shop's close button only hides the shop and does not call HideButtonBack, matching
		// that shopButton never showed the back button.
		Close(pm.shop);

		// random character
		RandomCharacterReward randomCharacter = pm.randomCharacter.AddComponent<RandomCharacterReward>();
		// The reward's panel is the very object it sits on.
		randomCharacter.panel = pm.randomCharacter;
		randomCharacter.videoButton = Btn("videoButton", pm.randomCharacter);
		randomCharacter.cancelButton = Btn("cancelButton", pm.randomCharacter);

		// tournament
		TournamentManager tm = pm.tournament.AddComponent<TournamentManager>();
		tm.logo = Img("logo", pm.tournament);
		tm.rewardLabel = Txt("rewardLabel", pm.tournament);
		tm.priceLabel = Txt("priceLabel", pm.tournament);
		tm.buttonVideoReward = Btn("buttonVideoReward", pm.tournament);
		tm.buttonBuyEntry = Btn("buttonBuyEntry", pm.tournament);
		// buyEntryText and lockedLabel start with English text; lockedLabel is stored as its
		// GameObject.
		tm.buyEntryText = Txt("buyEntryText", tm.buttonBuyEntry.gameObject, "Buy entry");
		tm.buttonLeft = Btn("buttonLeft", pm.tournament);
		tm.buttonRight = Btn("buttonRight", pm.tournament);
		tm.lockedLabel = Txt("lockedLabel", pm.tournament, "Locked").gameObject;

		// tournament tree, its retry panel, and the result panel over it
		TreeTournamentManager tree = pm.tournamentTree.AddComponent<TreeTournamentManager>();
		tree.logo = Img("logo", pm.tournamentTree);
		tree.phase1UI = new List<CombatSetter>();
		tree.phase2UI = new List<CombatSetter>();
		for (int i = 0; i < 7; i++)
		{
			// Seven slots in creation order. i from 0 to 3 gives phase1Combat0 to phase1Combat3 in
			// phase1UI; 4 and 5 give phase2Combat0 and phase2Combat1 in phase2UI; 6 gives the
			// single phase3Combat. For i = 5 the name is phase2Combat + (5 - 4), phase2Combat1.
			GameObject combat = Obj(i < 4 ? "phase1Combat" + i : i < 6 ? "phase2Combat" + (i - 4) : "phase3Combat", pm.tournamentTree);
			CombatSetter setter = combat.AddComponent<CombatSetter>();
			setter.iconA = Img("iconA", combat);
			setter.iconB = Img("iconB", combat);
			setter.labelA = Txt("labelA", combat);
			setter.labelB = Txt("labelB", combat);
			if (i < 4) tree.phase1UI.Add(setter);
			else if (i < 6) tree.phase2UI.Add(setter);
			else tree.phase3UI = setter;
		}
		tree.buttonPlay = Btn("buttonPlay", pm.tournamentTree);
		// The retry panel is a sibling of the tree panel but holds the TreeTournamentManager
		// directly.
		RetryTournamentReward retry = pm.retryTournament.AddComponent<RetryTournamentReward>();
		retry.tournament = tree;
		retry.buttonVideo = Btn("buttonVideo", pm.retryTournament);
		retry.buttonCancel = Btn("buttonCancel", pm.retryTournament);

		// The result is its own root, outside PanelManager, with an inactive panel; its anim field
		// shares menuAnim with the menu character.
		GameObject resultGo = Obj("TournamentResult");
		TournamentResult result = resultGo.AddComponent<TournamentResult>();
		result.panel = Obj("panel", resultGo, false);
		result.logo = Img("logo", result.panel);
		result.winMsg = Txt("winMsg", result.panel, "Champion!").gameObject;
		result.loseMsg = Txt("loseMsg", result.panel, "Eliminated").gameObject;
		result.button = Btn("button", result.panel);
		result.anim = menuAnim;

		// roulette
		RouletteHelper roulette = pm.roulettte.AddComponent<RouletteHelper>();
		pm.roulettte.AddComponent<RouletteTriesManager>();
		roulette.buttonSpin = Btn("buttonSpin", pm.roulettte);
		roulette.buttonBuy = Btn("buttonBuy", pm.roulettte);
		// roulette.price is read right after AddComponent, before the hidden panel lets
		// RouletteHelper wake, so the label shows the field's initial value.
		roulette.priceLabel = Txt("priceLabel", roulette.buttonBuy.gameObject, roulette.price.ToString());
		Txt("tickets", pm.roulettte).gameObject.AddComponent<TicketSetter>();
		GameObject timeReward = Obj("RouletteTimeReward");
		// The clock and the time reward sit on an active root of their own, so unlike the roulette
		// panel they wake as soon as the build ends.
		ClockManager clock = timeReward.AddComponent<ClockManager>();
		clock.clockName = "rouletteClock";
		clock.hours = 6;
		RouletteTimeReward rtr = timeReward.AddComponent<RouletteTimeReward>();
		rtr.timeLabelInButton = timeLabelInButton;
		// rtr.label is a hidden child of the roulette panel and holds timeLabel; timeLabelInButton
		// is the text on the main panel's roulette button.
		rtr.label = Obj("label", pm.roulettte, false);
		rtr.timeLabel = Txt("timeLabel", rtr.label);

		// settings
		ButtonServices services = pm.settings.AddComponent<ButtonServices>();
		// Only the achievements and leaderboards buttons are stored, as GameObjects; the log-in
		// and more-games buttons just call ButtonServices.
		Btn("logInOutButton", pm.settings, services.ButtonLogInOut);
		services.achievementsButtton = Btn("achievementsButtton", pm.settings, services.ButtonShowAchievements).gameObject;
		services.leaderboardsButton = Btn("leaderboardsButton", pm.settings, services.ButtonShowLeaderboards).gameObject;
		Btn("moreGamesButton", pm.settings, services.ButtonMoreGames);
		// The privacy button has no listener of its own. PrivacyPolicyButton and AnalyticsButton
		// sit beside it on the same object, the latter given the Settings category and its action
		// name.
		GameObject privacy = Btn("privacyPolicyButton", pm.settings).gameObject;
		privacy.AddComponent<PrivacyPolicyButton>();
		AnalyticsButton privacyEvent = privacy.AddComponent<AnalyticsButton>();
		privacyEvent.category = "Settings";
		privacyEvent.action = "Privacy Policy";
		Btn("restoreButton", pm.settings).gameObject.AddComponent<RestorePurchases>();
		Close(pm.settings);

		// remove ads
		GameObject buyNoAds = Btn("buyButton", pm.removeAds).gameObject;
		// This PurchaseButton gets only its code, with no price or amount label; the price text is
		// a separate ShowLocalizatedPrice with its own code and prefix.
		buyNoAds.AddComponent<PurchaseButton>().code = PurchaseIds.codes.no_ads;
		ShowLocalizatedPrice noAdsPrice = Txt("priceText", pm.removeAds).gameObject.AddComponent<ShowLocalizatedPrice>();
		noAdsPrice.code = PurchaseIds.codes.no_ads;
		noAdsPrice.prefix = "Remove ads for ";
		// Unlike Close, this button hides the panel and then also calls HideButtonBack.
		Btn("closeButton", pm.removeAds, () => pm.removeAds.SetActive(false), pm.HideButtonBack);

		// rank, with the multiplayer search over it
		RankManager rank = pm.rank.AddComponent<RankManager>();
		// RankManager and MultiplayerManager share the rank panel, and rank.mm points at the one
		// beside it.
		MultiplayerManager mm = pm.rank.AddComponent<MultiplayerManager>();
		rank.mm = mm;
		rank.rankIcon = Img("rankIcon", pm.rank);
		rank.rankText = Txt("rankText", pm.rank);
		rank.bar = Img("bar", pm.rank);
		rank.gamesText = Txt("gamesText", pm.rank);
		rank.pointsText = Txt("pointsText", pm.rank);
		rank.priceText = Txt("priceText", pm.rank);
		rank.payButton = Btn("payButton", pm.rank);
		rank.freeButton = Btn("freeButton", pm.rank);
		// marks, pointAmountTexts and rewardTexts are only added to here, never created, so
		// RankManager must start them as lists. Each index 0 to 2 takes one entry in all three.
		for (int i = 0; i < 3; i++)
		{
			rank.marks.Add(Obj("mark" + i, pm.rank).AddComponent<Slider>());
			rank.pointAmountTexts.Add(Txt("pointAmountText" + i, pm.rank));
			rank.rewardTexts.Add(Txt("rewardText" + i, pm.rank));
		}
		rank.relegation = Txt("relegation", pm.rank, "Relegation zone").gameObject;
		// The search panel and the no-internet panel are hidden children of rank. The search panel
		// holds its own cpu model, whose CpuSkinSetter Model fills with parts.
		mm.multiplayerPanel = Obj("multiplayerPanel", pm.rank, false);
		mm.playerNameText = Txt("playerNameText", mm.multiplayerPanel);
		mm.opponentNameText = Txt("opponentNameText", mm.multiplayerPanel);
		mm.cancelButton = Btn("cancelButton", mm.multiplayerPanel);
		GameObject searchCpu = Obj("cpu", mm.multiplayerPanel);
		mm.cpuSkin = searchCpu.AddComponent<CpuSkinSetter>();
		Model(searchCpu, mm.cpuSkin);
		mm.noInternetPanel = Obj("noInternetPanel", pm.rank, false);
		Txt("msg", mm.noInternetPanel, "No internet connection");
		Close(mm.noInternetPanel);

		// loading
		Phrase("label", pm.loading, 10);
		// The loading tip gets phrase ids 20 to 24 to choose from.
		Txt("tip", pm.loading).gameObject.AddComponent<RandomTips>().tipsIds = new List<int> { 20, 21, 22, 23, 24 };

		// overlays that any panel may open
		GameObject rewardGo = Obj("RewardManager");
		// These overlays are roots outside PanelManager, each with its own hidden panel. The
		// manager object stays active and awake while its panel is off.
		RewardManager reward = rewardGo.AddComponent<RewardManager>();
		reward.rewardPanel = Obj("rewardPanel", rewardGo, false);
		reward.amountLabel = Txt("amountLabel", reward.rewardPanel);
		reward.rewardMsg = Txt("rewardMsg", reward.rewardPanel);
		reward.retryButton = Btn("retryButton", reward.rewardPanel);
		reward.duplicateButton = Btn("duplicateButton", reward.rewardPanel);
		reward.claimButton = Btn("claimButton", reward.rewardPanel);

		GameObject msgGo = Obj("MsgManager");
		// MsgManager's object stays active, so it subscribes to the message events as soon as it
		// wakes; only its panel starts hidden. closeButton goes through msg.Close and the event
		// rather than hiding the panel directly.
		MsgManager msg = msgGo.AddComponent<MsgManager>();
		msg.panel = Obj("panel", msgGo, false);
		msg.titleText = Txt("titleText", msg.panel);
		msg.msgText = Txt("msgText", msg.panel);
		Btn("closeButton", msg.panel, msg.Close);

		GameObject rateGo = Obj("RateMeManager");
		RateMeManager rate = rateGo.AddComponent<RateMeManager>();
		rate.rateMePanel = Obj("rateMePanel", rateGo, false);
		// Stars 1 to 5 go into starsToggles in order, and only star1 starts on. As with rank's
		// lists, starsToggles is added to but not created here.
		for (int i = 1; i <= 5; i++)
		{
			Toggle star = Obj("star" + i, rate.rateMePanel).AddComponent<Toggle>();
			star.isOn = i == 1;
			rate.starsToggles.Add(star);
		}
		rate.rateButton = Btn("rateButton", rate.rateMePanel);
		rate.laterButton = Btn("laterButton", rate.rateMePanel);

		GameObject storyGo = Obj("StoryManager");
		// The one story has id Multiplayer and phrase 30; both its panel and its label start
		// hidden.
		StoryManager.Story story = new StoryManager.Story { id = "Multiplayer", translationId = 30 };
		story.panel = Obj("multiplayerStory", storyGo, false);
		story.labelText = Txt("labelText", story.panel, "", false);
		Close(story.panel);
		// The stories list is assigned after the story's panel and label exist, in one step with
		// AddComponent.
		storyGo.AddComponent<StoryManager>().stories = new List<StoryManager.Story> { story };

		Obj("FakeMultiplayerManager").AddComponent<FakeMultiplayerManager>();
	}

	// ---- GamePlay (build index 2) ----

	static Movement Character<T>(GameObject go, string pointName, float speed, SkinSetterBase skin, AnimController anim = null) where T : Movement
	{
		// The point is a root of its own at the origin, not a child of the character, so it does
		// not move with it. Its rangePoint child is what CharacterNavigation targets.
		GameObject point = Obj(pointName);
		T mov = go.AddComponent<T>();
		mov.character = go.transform;
		mov.point = point.transform;
		mov.rangePoint = Obj("rangePoint", point).transform;
		// The trigger sphere and the CharacterController share a centre 1.5 above the feet. The
		// trigger's radius of 2 reaches 1.2 past the controller's 0.8.
		SphereCollider trigger = go.AddComponent<SphereCollider>();
		trigger.isTrigger = true;
		trigger.center = new Vector3(0, 1.5f, 0);
		trigger.radius = 2;
		CharacterController cc = go.AddComponent<CharacterController>();
		cc.center = new Vector3(0, 1.5f, 0);
		cc.radius = 0.8f;
		CharacterNavigation nav = go.AddComponent<CharacterNavigation>();
		nav.target = mov.rangePoint;
		nav.speed = speed;
		// Model adds the AnimController to the same object, and the navigation keeps it. Returning
		// Movement, not T, is why the goalkeeper calls cast the result.
		nav.anim = Model(go, skin);
		return mov;
	}

	/// <summary>
	/// Colliders are plain boxes on layer 0 unless given one. With no parent the box is a root, so
	/// its position is its world position.
	/// </summary>
	static void Box(string name, Vector3 position, Vector3 size, int layer = 0, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		go.layer = layer;
		go.AddComponent<BoxCollider>().size = size;
	}

	/// <summary>
	/// Four face objects each get a MeshFilter. All five flip digits share the same tops and bots
	/// lists, not copies, and maxNum6 is true for secDec alone.
	/// </summary>
	static NumScoreAnim FlipDigit(string name, GameObject parent, NumScoreAnim.modes mode, List<Mesh> tops, List<Mesh> bots, bool maxNum6 = false)
	{
		GameObject go = Obj(name, parent);
		NumScoreAnim digit = go.AddComponent<NumScoreAnim>();
		digit.mode = mode;
		digit.maxNum6 = maxNum6;
		digit.tops = tops;
		digit.bots = bots;
		digit.newTop = Obj("newTop", go);
		digit.newBot = Obj("newBot", go);
		digit.oldTop = Obj("oldTop", go);
		digit.oldBot = Obj("oldBot", go);
		foreach (GameObject face in new[] { digit.newTop, digit.newBot, digit.oldTop, digit.oldBot }) face.AddComponent<MeshFilter>();
		return digit;
	}

	/// <summary>
	/// Seven segment objects, all active at build time.
	/// </summary>
	static NumScoreAnim2 SegmentDigit(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		NumScoreAnim2 digit = go.AddComponent<NumScoreAnim2>();
		digit.top = Obj("top", go);
		digit.mid = Obj("mid", go);
		digit.bot = Obj("bot", go);
		digit.leftTop = Obj("leftTop", go);
		digit.rightTop = Obj("rightTop", go);
		digit.leftBot = Obj("leftBot", go);
		digit.rightBot = Obj("rightBot", go);
		return digit;
	}

	/// <summary>
	/// Retry, Continue and Menu buttons; Retry has no place in a tournament.
	/// </summary>
	static void EndButtons(GameObject panel, EndPanel ep)
	{
		// DisableInTournament goes on the retry button's own object.
		Btn("retryButton", panel, ep.Retry).gameObject.AddComponent<DisableInTournament>();
		Btn("continueButton", panel, ep.Continue);
		Btn("menuButton", panel, ep.Menu);
	}

	public static void GamePlay()
	{
		Obj("AdmanChecker").AddComponent<AdmanChecker>();

		GameObject gm = Obj("GameManager");
		// The match clock is set to 1 min 30 s, 90 seconds, on the GameManager object, with
		// TimeBeep and GameManager beside it.
		ClockInGame matchClock = gm.AddComponent<ClockInGame>();
		matchClock.mins = 1;
		matchClock.secs = 30;
		TimeBeep beep = gm.AddComponent<TimeBeep>();
		beep.clipBeep = Clip("beep");
		beep.clipWhistle = Clip("whistle");
		gm.AddComponent<GameManager>();
		Obj("SetDifficult").AddComponent<SetDifficult>();

		GameObject stadios = Obj("StadioSetter");
		// The four stadio objects, stadio0 to stadio3, are built active.
		stadios.AddComponent<StadioSetter>().stadios = Parts("stadio", stadios, 4, true);

		// Placed at y 15, z -15 with no rotation set; the MainCamera tag is set by string.
		GameObject camera = Obj("Main Camera", new Vector3(0, 15, -15));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		// the field: the computer attacks GoalA at negative x, the player GoalB
		Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(30, 1, 22));
		// walls thick and tall enough that no ball or character gets through or over them
		Box("WallNorth", new Vector3(0, 10, 15), new Vector3(48, 20, 9), wallLayer);
		// With centre ±15 and depth 9, the north and south walls' inner faces are at z = ±10.5.
		// The end walls at x = ±18.5, 9 wide, face the field at x = ±14. All stand from y 0 to 20
		// on wallLayer, around the floor whose top is y 0 and spans x ±15, z ±11.
		Box("WallSouth", new Vector3(0, 10, -15), new Vector3(48, 20, 9), wallLayer);
		Box("WallA", new Vector3(-18.5f, 10, 0), new Vector3(9, 20, 40), wallLayer);
		Box("WallB", new Vector3(18.5f, 10, 0), new Vector3(9, 20, 40), wallLayer);
		// GoalA's trigger is 2.5 wide around x -12.75, so it runs from x -14, flush with WallA's
		// inner face, to -11.5. It is 3 tall from the floor and 6 wide in z and gets GoalChecker
		// player 1. GoalB, its mirror at x 11.5 to 14, gets player 2.
		GameObject goalA = Obj("GoalA", new Vector3(-12.75f, 1.5f, 0));
		BoxCollider goalATrigger = goalA.AddComponent<BoxCollider>();
		goalATrigger.size = new Vector3(2.5f, 3, 6);
		goalATrigger.isTrigger = true;
		goalA.AddComponent<GoalChecker>().player = 1;
		GameObject goalB = Obj("GoalB", new Vector3(12.75f, 1.5f, 0));
		BoxCollider goalBTrigger = goalB.AddComponent<BoxCollider>();
		goalBTrigger.size = new Vector3(2.5f, 3, 6);
		goalBTrigger.isTrigger = true;
		goalB.AddComponent<GoalChecker>().player = 2;

		// Centre at y 0.25 with radius 0.25, so the ball rests on the floor's top at y 0.
		GameObject ball = Obj("Ball", new Vector3(0, 0.25f, 0));
		ball.tag = "Ball";
		ball.AddComponent<SphereCollider>().radius = 0.25f;
		ball.AddComponent<Rigidbody>().drag = 0.5f;
		ball.AddComponent<BallController>();

		// the player, side 1
		GameObject player = Obj("Player", Obj("PlayerSpawn", new Vector3(-4, 0, 0)));
		// Player is a child of PlayerSpawn at local zero, so it starts at x -4, and the cpu under
		// CpuSpawn at x 4. Speeds are 8 for the player, 7.5 for the cpu and 5 for each goalkeeper.
		PlayerSkinSetter playerSkin = player.AddComponent<PlayerSkinSetter>();
		Character<AxisMovementSetter>(player, "PlayerPoint", 8, playerSkin);
		player.AddComponent<InputController>();
		player.AddComponent<SoundController>();
		PlayerController pc = player.AddComponent<PlayerController>();
		// ballPoint is 0.25 up, the ball's own resting centre height.
		pc.ballPoint = Obj("ballPoint", player).transform;
		pc.ballPoint.localPosition = new Vector3(0, 0.25f, 0);
		pc.layermaskWall = 1 << wallLayer;
		// The status indicator object starts hidden, carrying the Projector and the
		// StatusIndicator handed to PowerIndicatorSetter.
		GameObject status = Obj("status", player, false);
		status.AddComponent<Projector>();
		player.AddComponent<PowerIndicatorSetter>().status = status.AddComponent<Werewolf.StatusIndicators.Components.StatusIndicator>();

		// the computer, side 2
		GameObject cpu = Obj("Cpu", Obj("CpuSpawn", new Vector3(4, 0, 0)));
		CpuSkinSetter cpuSkin = cpu.AddComponent<CpuSkinSetter>();
		Character<IaMovementSetter>(cpu, "CpuPoint", 7.5f, cpuSkin);
		// The cpu's AngleChecker aims at GoalA, the goal it attacks.
		cpu.AddComponent<AngleChecker>().target = goalA.transform;
		cpu.AddComponent<SoundController>();
		IaController ia = cpu.AddComponent<IaController>();
		ia.ballPoint = Obj("ballPoint", cpu).transform;
		ia.ballPoint.localPosition = new Vector3(0, 0.25f, 0);
		ia.layermaskWall = 1 << wallLayer;

		// the goalkeepers on their goal lines; no skin setter dresses them, each model wears a hair
		// picked from the prefabs, which stay out of play as assets do
		List<GameObject> hairPrefabs = Parts("hair", Obj("hairPrefabs", null, false), 3, true);
		// Each keeper stands half a unit in front of its goal trigger: x -11 against GoalA's inner
		// edge at -11.5, and x 11 against GoalB's at 11.5. Both pass a null skin, so Model gives
		// them no parts.
		GameObject keeperA = Obj("KeeperA", new Vector3(-11, 0, 0));
		((GoalKeeperController)Character<GoalKeeperController>(keeperA, "KeeperAPoint", 5, null)).playerTeam = 1;
		GameObject keeperB = Obj("KeeperB", new Vector3(11, 0, 0));
		((GoalKeeperController)Character<GoalKeeperController>(keeperB, "KeeperBPoint", 5, null)).playerTeam = 2;
		// Character does not return the AnimController, so each keeper looks it up. It then goes
		// to animParents.parent, the model object, to add RandomHair with the shared prefab list.
		foreach (GameObject keeper in new[] { keeperA, keeperB })
			keeper.GetComponent<AnimController>().animParents.parent.gameObject.AddComponent<RandomHair>().hairs = hairPrefabs;

		// the start count and the scoreboards
		GameObject countGo = Obj("StartCount");
		StartCount count = countGo.AddComponent<StartCount>();
		// Three numbers and the start sign, in that order, all hidden.
		count.nums = new List<GameObject> { Obj("num0", countGo, false), Obj("num1", countGo, false), Obj("num2", countGo, false), Obj("startSign", countGo, false) };
		count.clipBeep = Clip("beep");
		count.clipWhistle = Clip("whistle");

		// ScoreSetter's Text has no parent, so it is a root of its own.
		Txt("ScoreSetter", null).gameObject.AddComponent<ScoreSetter>();
		List<Mesh> tops = new List<Mesh>(), bots = new List<Mesh>();
		// Ten meshes in each list, top0 to top9 and bot0 to bot9; the list index equals the number
		// in the name.
		for (int i = 0; i < 10; i++)
		{
			tops.Add(new Mesh { name = "top" + i });
			bots.Add(new Mesh { name = "bot" + i });
		}
		GameObject flip = Obj("ScoreController");
		ScoreController score = flip.AddComponent<ScoreController>();
		// The two scores use increase mode and the three clock digits decrease mode.
		score.scoreA = FlipDigit("scoreA", flip, NumScoreAnim.modes.increase, tops, bots);
		score.scoreB = FlipDigit("scoreB", flip, NumScoreAnim.modes.increase, tops, bots);
		score.mins = FlipDigit("mins", flip, NumScoreAnim.modes.decrease, tops, bots);
		score.secDec = FlipDigit("secDec", flip, NumScoreAnim.modes.decrease, tops, bots, true);
		score.secUnits = FlipDigit("secUnits", flip, NumScoreAnim.modes.decrease, tops, bots);
		GameObject segments = Obj("ScoreController2");
		ScoreController2 score2 = segments.AddComponent<ScoreController2>();
		// The segment board repeats the same five places as separate SegmentDigit objects.
		score2.scoreA = SegmentDigit("scoreA", segments);
		score2.scoreB = SegmentDigit("scoreB", segments);
		score2.mins = SegmentDigit("mins", segments);
		score2.secDec = SegmentDigit("secDec", segments);
		score2.secUnits = SegmentDigit("secUnits", segments);

		// goal effects and sounds
		GameObject fxGo = Obj("FxGoal");
		FxGoal fx = fxGo.AddComponent<FxGoal>();
		// fxA, fxB and confeti start hidden, so confeti's SoundWhistle wakes only when it is
		// shown.
		fx.fxA = Obj("fxA", fxGo, false);
		fx.fxB = Obj("fxB", fxGo, false);
		fx.confeti = Obj("confeti", fxGo, false);
		fx.confeti.AddComponent<SoundWhistle>().clip = Clip("whistle");
		Obj("SoundGoal").AddComponent<SoundGoal>().clip = Clip("goal");
		GameObject soundEndGo = Obj("SoundEnd");
		SoundEnd soundEnd = soundEndGo.AddComponent<SoundEnd>();
		soundEnd.clipWin = Clip("win");
		soundEnd.clipLose = Clip("lose");
		soundEnd.clipDraw = Clip("draw");
		soundEnd.music = Obj("music", soundEndGo).AddComponent<AudioSource>();

		// the end panel with its result panels, the pause panel and the duplicate reward
		GameObject epGo = Obj("EndPanel");
		EndPanel ep = epGo.AddComponent<EndPanel>();
		// The pause button sits on the EndPanel root, visible whatever result panel is shown, and
		// carries DisableInMultiplayer.
		Btn("pauseButton", epGo, ep.Pause).gameObject.AddComponent<DisableInMultiplayer>();
		ep.panelWin = Obj("panelWin", epGo, false);
		ep.panelLose = Obj("panelLose", epGo, false);
		ep.panelDraw = Obj("panelDraw", epGo, false);
		ep.panelPause = Obj("panelPause", epGo, false);
		ep.coinsRewards = Txt("coinsRewards", Obj("coinsReward", ep.panelWin));
		// The duplicate offer lives inside panelWin, with duplicatePanel and buttonsPanel as
		// active children. The win panel's Retry, Continue and Menu go into buttonsPanel beside
		// finalAmount, and noThanksButton calls drs.Continue.
		GameObject duplicate = Obj("DuplicateRewardSetter", ep.panelWin);
		DuplicateRewardSetter drs = duplicate.AddComponent<DuplicateRewardSetter>();
		drs.duplicatePanel = Obj("duplicatePanel", duplicate);
		drs.currentAmount = Txt("currentAmount", drs.duplicatePanel);
		drs.button = Btn("button", drs.duplicatePanel);
		Btn("noThanksButton", drs.duplicatePanel, drs.Continue);
		drs.buttonsPanel = Obj("buttonsPanel", duplicate);
		drs.finalAmount = Txt("finalAmount", drs.buttonsPanel);
		EndButtons(drs.buttonsPanel, ep);
		EndButtons(ep.panelLose, ep);
		// OnEnableShowAd goes on the lose panel, which is hidden, so it wakes when the panel is
		// first shown.
		ep.panelLose.AddComponent<OnEnableShowAd>();
		EndButtons(ep.panelDraw, ep);
		// The pause panel gets Return and Menu only, with no Retry or Continue.
		Btn("returnButton", ep.panelPause, ep.Return);
		Btn("menuButton", ep.panelPause, ep.Menu);

		// the power-boost offer
		GameObject boostPanel = Obj("powerBoostPanel");
		NoThanksPowerBoost noThanks = boostPanel.AddComponent<NoThanksPowerBoost>();
		// One hidden reward panel, label and icon are shared by all three stat offers.
		GameObject boostReward = Obj("rewardPanel", boostPanel, false);
		Text boostRewardLabel = Txt("rewardLabel", boostReward);
		Image boostRewardIcon = Img("rewardIcon", boostReward);
		// Closing the reward panel runs ep.PlayTime first, then hides the whole boost panel.
		Btn("closeButton", boostReward, ep.PlayTime, () => boostPanel.SetActive(false));
		foreach (StatRewardSetter.stats stat in new[] { StatRewardSetter.stats.Attack, StatRewardSetter.stats.Shot, StatRewardSetter.stats.Speed })
		{
			GameObject boostGo = Obj(stat.ToString(), boostPanel);
			StatRewardSetter boost = boostGo.AddComponent<StatRewardSetter>();
			boost.stat = stat;
			boost.label = Txt("label", boostGo);
			boost.icon = Img("icon", boostGo);
			// Each stat's button calls ep.StopTime; the matching PlayTime comes from the reward
			// panel's close button or from noThanksButton.
			boost.button = Btn("button", boostGo, ep.StopTime);
			boost.infoText = Txt("infoText", boostGo);
			boost.rewardPanel = boostReward;
			boost.rewardLabel = boostRewardLabel;
			boost.rewardIcon = boostRewardIcon;
		}
		// noThanks runs ep.PlayTime before NoThanks.
		Btn("noThanksButton", boostPanel, ep.PlayTime, noThanks.NoThanks);

		GameObject namesGo = Obj("MultiplayerSetterInGame");
		MultiplayerSetterInGame names = namesGo.AddComponent<MultiplayerSetterInGame>();
		// Unlike the menu's search panel, this multiplayerPanel is built active.
		names.multiplayerPanel = Obj("multiplayerPanel", namesGo);
		names.playerNameA = Txt("playerNameA", names.multiplayerPanel);
		names.playerNameB = Txt("playerNameB", names.multiplayerPanel);

		GameObject internetGo = Obj("InternetRequire");
		// The internet panel starts hidden and holds the no-connection message.
		internetGo.AddComponent<InternetRequire>().internetPanel = Obj("internetPanel", internetGo, false);
		Txt("msg", internetGo.GetComponent<InternetRequire>().internetPanel, "No internet connection");

		Obj("CaptureScreenshot").AddComponent<CaptureScreenshot>().captureName = string.Empty;
	}
}
