/*
 * Drives the tournament selection screen: arrows browse a static index over
 * GuiManager.tournaments. An unlocked tournament is entered by paying its coin price or by
 * watching a rewarded ad. Entering stores the index as the persisted currentTournamentPlaying and
 * resets TreeTournamentManager's phase before showing the bracket panel. GetTournamentReward later
 * pays that tournament's reward and clears the index. The screen redraws through
 * OnChangeTournament, which every assignment to currentTournament raises.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentManager : MonoBehaviour
{
    public delegate void EventHandler();

    [Header("UI References")]
    public Image logo;
    public Text rewardLabel;
    public Text priceLabel;
    public Button buttonVideoReward;
    public Button buttonBuyEntry;
    public Button buttonLeft;
    public Button buttonRight;
    public Text buyEntryText;
    public GameObject lockedLabel;

    static int currentTournamentR = 0;
    public static int currentTournamentPlaying
    {
        // Persisted index of the tournament in progress; -1, the default when nothing is saved,
        // means none.
        get { return SerializationManager.ReadFileInt("currentTournamentPlaying", -1); }
        set { SerializationManager.SaveFile("currentTournamentPlaying", value); }
    }

    public static int currentTournament
    {
        get { return currentTournamentR; }
        set
        {
            // Clamps into the list: with four tournaments, 5 stores 3 and -2 stores 0. The event
            // fires even when the value is unchanged.
            if (value < 0)
                currentTournamentR = 0;
            else if (value >= GuiManager.tournaments.Count)
                currentTournamentR = GuiManager.tournaments.Count - 1;
            else
                currentTournamentR = value;

            NotifyChangeTournament();
        }
    }

    public static int tournamentLevel
    {
        get { return SerializationManager.ReadFileInt("tournamentLevel", 0); }
        set
        {
            // Clamped like currentTournament before saving, but raises no event.
            int finalvalue = value;

            if (finalvalue < 0)
                finalvalue = 0;

            if (finalvalue >= GuiManager.tournaments.Count)
                finalvalue = GuiManager.tournaments.Count - 1;

            SerializationManager.SaveFile("tournamentLevel", finalvalue);
        }
    }

    public static event EventHandler OnChangeTournament;
    public static void NotifyChangeTournament()
    {
        if (OnChangeTournament != null)
            OnChangeTournament();
    }


    private void Awake()
    {
        buttonLeft.onClick.AddListener(Left);
        buttonRight.onClick.AddListener(Right);
        buttonBuyEntry.onClick.AddListener(BuyEntry);
        buttonVideoReward.onClick.AddListener(VideoRewardEntry);
    }

    private void OnEnable()
    {
        // This assignment raises the change event before SetSkin is subscribed, so the explicit
        // call below draws the panel.
        currentTournament = tournamentLevel;
        SetSkin();

        OnChangeTournament += SetSkin;
        Adman.OnGetReward += GetReward;
    }
    private void OnDisable()
    {
        OnChangeTournament -= SetSkin;
        Adman.OnGetReward -= GetReward;
    }

    private void SetSkin()
    {
        TournamentInfo current = GuiManager.tournaments[currentTournament];

        logo.sprite = current.icon;
        rewardLabel.text = current.reward.ToString();
        priceLabel.text = current.price.ToString();

        // Arrows hide at either end of the list.
        buttonLeft.gameObject.SetActive(currentTournament > 0);
        buttonRight.gameObject.SetActive(currentTournament < GuiManager.tournaments.Count - 1);
        lockedLabel.gameObject.SetActive(!current.unlock);
        buyEntryText.enabled = current.unlock;
    }
    private void Left()
    {
        currentTournament--;
    }
    private void Right()
    {
        currentTournament++;
    }

    private void BuyEntry()
    {
        TournamentInfo current = GuiManager.tournaments[currentTournament];

        // A locked tournament can't be entered.
        if (!current.unlock)
            return;

        // A price equal to the coin balance is allowed and leaves zero coins.
        if (current.price > GuiManager.coins)
        {
            PanelManager.ShowShop();
            return;
        }

        GuiManager.coins -= current.price;
        InitTournament();

        AnalyticsManager.instance.SendEvent("Tournament", GuiManager.tournaments[currentTournament].tournamentName, "Paid");
        AnalyticsManager.instance.SendEvent("Tournament", "Global", "Paid");
    }
    /// <summary>
    /// Set when this screen starts an ad, so GetReward only enters a tournament for ads shown from
    /// here.
    /// </summary>
    bool active = false;
    private void VideoRewardEntry()
    {
        if (!GuiManager.tournaments[currentTournament].unlock)
            return;

        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            MsgManager.SendMsg(SentencesReader.instance.Translation(49));
            return;
        }

        active = true;
        Adman.instance.ShowRewardedAd();

        // These are logged when the ad is shown, before any reward is granted.
        AnalyticsManager.instance.SendEvent("Tournament", GuiManager.tournaments[currentTournament].tournamentName, "Free");
        AnalyticsManager.instance.SendEvent("Tournament", "Global", "Free");
        AnalyticsManager.instance.SendEvent("Monetization", "Tournament Entry", GuiManager.tournaments[currentTournament].tournamentName);
    }
    private void GetReward()
    {
        if (!active)
            return;

        active = false;

        InitTournament();
    }

    private void InitTournament()
    {
        currentTournamentPlaying = currentTournament;
        // Phase 0 makes TreeTournamentManager draw a fresh bracket the next time it checks its
        // step.
        TreeTournamentManager.currentPhase = 0;
        PanelManager.ShowTournament();
    }

    public static void GetTournamentReward()
    {
        // The index is read before being cleared to -1, since the reward comes from that
        // tournament.
        TournamentInfo current = GuiManager.tournaments[currentTournamentPlaying];
        currentTournamentPlaying = -1;
        RewardManager.ShowReward(current.reward, RewardManager.buttonTypes.duplicate, "Watch a video and double your reward");
    }
}
