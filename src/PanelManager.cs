/*
 * Switches the menu scene's panels and starts gameplay loads. Other scripts open panels either
 * through the static delegates, which point at this component's methods only while it is enabled,
 * or through the instance set in Awake. Full-screen panels first hide every panel with
 * OffAllPanels. The shop, settings, random character, retry, remove-ads and loading panels are
 * switched on over whatever is already shown. The Play methods store the stadium and mode in
 * static fields, show the loading panel and load the GamePlay scene half a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelManager : MonoBehaviour {

    public static PanelManager instance;

    [Header("Top Buttons")]
    public GameObject removeAdsButton;
    public GameObject backButton;

    [Header("General Panels")]
    public GameObject main;
    public GameObject customize;
    public GameObject shop;
    public GameObject randomCharacter;
    public GameObject tournament;
    public GameObject tournamentTree;
    public GameObject retryTournament;   
    public GameObject roulettte;
    public GameObject settings;
    public GameObject removeAds;
    public GameObject rank;
    public GameObject loading;

    //Events
    public delegate void Delegator();
    public delegate void DelegatorMode(GameManager.modes mode);

    /// <summary>
    /// These static delegates are null until OnEnable subscribes, so invoking one while no
    /// PanelManager is enabled throws a NullReferenceException.
    /// </summary>
    public static Delegator ShowMain;
    public static Delegator ShowCustomize;
    public static Delegator ShowShop;
    public static DelegatorMode ShowRandomCharacter; 
    public static Delegator ShowTournament;
    public static Delegator ShowRetryTournament;
    public static Delegator ShowRoulette;
    public static Delegator ShowSettings;
    public static Delegator ShowRemoveAds;
    public static Delegator ShowRank;
    public static Delegator ShowLoading;


    void OnEnable () {
        ShowMain += ShowMainPanel;
        ShowCustomize += ShowCustomizePanel;
        ShowShop += ShowShopPanel;
        ShowRandomCharacter += ShowRandomCharacterPanel;
        ShowTournament += ShowTournamentPanel;
        ShowRetryTournament += ShowRetryTournamentPanel;
        ShowRoulette += ShowRoulettePanel;
        ShowSettings += ShowSettingsPanel;
        ShowRemoveAds += ShowRemoveAdsPanel;
        ShowRank += ShowRankPanel;
        ShowLoading += ShowLoadingPanel;
    }

    /// <summary>
    /// Unsubscribing on disable stops the static delegates from calling this instance once it is
    /// disabled or destroyed by a scene change.
    /// </summary>
    void OnDisable(){
        ShowMain -= ShowMainPanel;
        ShowCustomize -= ShowCustomizePanel;
        ShowShop -= ShowShopPanel;
        ShowRandomCharacter -= ShowRandomCharacterPanel;
        ShowTournament -= ShowTournamentPanel;
        ShowRetryTournament -= ShowRetryTournamentPanel;
        ShowRoulette -= ShowRoulettePanel;
        ShowSettings -= ShowSettingsPanel;
        ShowRemoveAds -= ShowRemoveAdsPanel;
        ShowRank -= ShowRankPanel;
        ShowLoading -= ShowLoadingPanel;
    }

	void Awake () {
		instance = this;
	}

	void Start () {
		// The remove-ads button is visible only while the saved flag that ShowRemoveAdsPanel also
		// checks is false.
		removeAdsButton.SetActive(!SerializationManager.ReadFileBool("topsecret"));
		
		Init();
	}

	/// <summary>
	/// Chooses the first panel from the mode left by the previous scene. Multiplayer opens the rank
	/// panel, Tournament with currentPhase below 4 opens the tournament panel, and anything else
	/// opens the main panel.
	/// </summary>
	void Init(){

        if(GameManager.currentMode == GameManager.modes.Multiplayer){
            ShowRankPanel();
            return;
        }

		if(GameManager.currentMode == GameManager.modes.Tournament && TreeTournamentManager.currentPhase < 4){
			ShowTournamentPanel();
			return;
		}

        ShowMainPanel();
	}

	public void ShowMainPanel () {
		OffAllPanels();
		main.SetActive(true);
	}

    public void ShowRankPanel(){
        OffAllPanels();
        rank.SetActive(true);
    }

	public void ShowCustomizePanel () {
		OffAllPanels();
		customize.SetActive(true);
        AnalyticsManager.instance.SendEvent("Menu","Customize",string.Empty);
    }

    public void ShowShopPanel () {
		// The shop opens without OffAllPanels, so it lies over the current panel;
		// ShowMoreCoinsPanel opens the same panel under a different analytics label.
		shop.SetActive(true);
        AnalyticsManager.instance.SendEvent("Menu","Shop",string.Empty);
    }

	public void ShowMoreCoinsPanel () {
		shop.SetActive(true);
        AnalyticsManager.instance.SendEvent("Menu","More Coins",string.Empty);
    }

	public void ShowRandomCharacterPanel (GameManager.modes mode) {
		RandomCharacterReward.mode = mode;
		randomCharacter.SetActive(true);
	}

	public void ShowTournamentPanel () {
	    OffAllPanels();

		// For example, phase 2 shows tournamentTree, while phase 4 or higher shows the tournament
		// panel.
		if(TreeTournamentManager.currentPhase < 4){
			tournamentTree.SetActive(true);
		} else {
			tournament.SetActive(true);
		}

        AnalyticsManager.instance.SendEvent("Menu","Game Mode","Tournament");
    }

    public void ShowRetryTournamentPanel () {
		retryTournament.SetActive(true);
	}

	public void ShowRoulettePanel () {
	    OffAllPanels();
		roulettte.SetActive(true);
        AnalyticsManager.instance.SendEvent("Menu","Roulette",string.Empty);
    }

	public void ShowSettingsPanel () {
		settings.SetActive(true);
        AnalyticsManager.instance.SendEvent("Menu","Settings",string.Empty);
    }

	public void ShowRemoveAdsPanel () {
        bool isRemovedAds = SerializationManager.ReadFileBool("topsecret");

        // Returns before opening or logging anything when the saved flag is already set.
        if(isRemovedAds)return;

		removeAds.SetActive(true);
        AnalyticsManager.instance.SendEvent("Menu","Remove Ads",string.Empty);
    }

    public void ShowLoadingPanel(){
        loading.SetActive(true);
    }

	/// <summary>
	/// Every panel field must be assigned in the Inspector, because each is switched off here
	/// without a null check.
	/// </summary>
	void OffAllPanels () {
		main.SetActive(false);
		customize.SetActive(false);
		shop.SetActive(false);
		randomCharacter.SetActive(false);
		tournament.SetActive(false);
		tournamentTree.SetActive(false);
		retryTournament.SetActive(false);
		roulettte.SetActive(false);
		settings.SetActive(false);
		removeAds.SetActive(false);
		rank.SetActive(false);
        loading.SetActive(false);
	}

	/// <summary>
	/// The back button and the remove-ads button are shown in turn; hiding the back button restores
	/// remove-ads only if the saved flag is unset.
	/// </summary>
	public void ShowButtonBack(){
		backButton.SetActive(true);
		removeAdsButton.SetActive(false);
	}

	public void HideButtonBack () {
		backButton.SetActive(false);
        removeAdsButton.SetActive (!SerializationManager.ReadFileBool("topsecret"));
	}

	public void PlayQuickGame () {
        // The int overload of Random.Range excludes its upper bound, so the stadium is 0, 1, 2 or
        // 3.
        StadioSetter.currentStadio = Random.Range(0,4);
		GameManager.currentMode = GameManager.modes.QuickGame;
		ShowLoadingPanel();
        // Invoke finds LoadGameplay by name, so renaming that method stops the scene load without
        // a compile error. The loading panel stays up for 0.5 s before the load starts.
        Invoke("LoadGameplay",0.5f);
	}
	
	public void PlayTournament () {
        // The stadium is the current tournament index, and the loading panel opens through the
        // static delegate, which needs this component enabled.
        StadioSetter.currentStadio = TournamentManager.currentTournament;
		GameManager.currentMode = GameManager.modes.Tournament;
        ShowLoading();
        Invoke("LoadGameplay",0.5f);
	}

    public void PlayMultiplayer () {
        StadioSetter.currentStadio = Random.Range(0,4);
        GameManager.currentMode = GameManager.modes.Multiplayer;
        ShowLoadingPanel();
        Invoke("LoadGameplay",0.5f);
    }

    void LoadGameplay(){
        UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
    }
}
