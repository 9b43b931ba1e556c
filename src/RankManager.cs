/*
 * Runs the ranked multiplayer season. The persisted rank, games, points and pending reward live in
 * SerializationManager. EndGame adds one match, and reaching the rank's game count ends the
 * season, moving the rank according to the points reached and queuing a reward. The panel draws
 * this state and lets the player enter a match by paying coins or by watching a rewarded ad, once
 * multiplayer is unlocked and online.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankManager : MonoBehaviour {
    /// <summary>
    /// Inspector test controls. Ticking addPoints records a game worth points, and ticking refresh
    /// only redraws. Update clears each tick after acting on it.
    /// </summary>
    [Header("Test")]
    public int points = 0;
    public bool addPoints, refresh;

    [Header("UI References")]
    public Image rankIcon;
    public Text rankText;
    public Image bar;
    public Text gamesText;
    public Text pointsText;
    public Text priceText;
    public Button payButton;
    public Button freeButton;
    public List<Slider> marks = new List<Slider>();
    public List<Text> pointAmountTexts = new List<Text>();
    public List<Text> rewardTexts = new List<Text>();
    public GameObject relegation;
    public MultiplayerManager mm;

    /// <summary>
    /// This is set only while a rewarded ad requested by this panel is pending, so GetReward
    /// ignores rewards raised for other ads.
    /// </summary>
    bool active;

    public enum results {
        relegation = -1,
        holding = 0,
        promotion = 1,
        champion = 2
    }

    public static int currentRank {
        set {
            // The value is clamped to the rank list, so with five ranks, storing 7 saves 4 and
            // storing -1 saves 0. The getter does not clamp.
            var val = value;
            if (val <= 0) {
                val = 0;
            } else if (val >= GuiManager.ranks.Count) {
                val = GuiManager.ranks.Count - 1;
            }
            SerializationManager.SaveFile("currentRank", val);
        }
        get {
            return SerializationManager.ReadFileInt("currentRank");
        }
    }

    public static int currentGames {
        set {
            SerializationManager.SaveFile("currentGames", value);
            // The count is saved before this check. Reaching the rank's game count ends the
            // season, which resets this value to 0.
            if (value >= GetCurrentRank().games) {
                EndSeason();
            }
        }
        get {
            return SerializationManager.ReadFileInt("currentGames");
        }
    }

    public static int currentPoints {
        set { SerializationManager.SaveFile("currentPoints", value); }
        get { return SerializationManager.ReadFileInt("currentPoints"); }
    }
    public static int pendingRewardAmount {
        set { SerializationManager.SaveFile("pendingRewardAmount", value); }
        get { return SerializationManager.ReadFileInt("pendingRewardAmount"); }
    }

    void Awake () {
        freeButton.onClick.AddListener(ButtonFree);
        payButton.onClick.AddListener(ButtonPay);
    }

    void OnEnable () {
        SetSkin();
        CheckReward();
        StoryManager.instance.ShowStory("Multiplayer");
        Adman.OnGetReward += GetReward;
    }

    void OnDisable (){
        Adman.OnGetReward -= GetReward;
    }

    void SetSkin () {
        var r = GetCurrentRank();

        rankText.text = r.rankName;
        rankIcon.sprite = r.icon;
        gamesText.text = SentencesReader.instance.Translation(96) + ": " + currentGames + "/" + r.games;
        pointsText.text = SentencesReader.instance.Translation(98) + ": " + currentPoints;
        priceText.text = r.entryPrice.ToString();
        // Relegation info is shown only above the lowest rank, where the clamp stops the rank from
        // dropping any further.
        relegation.SetActive(currentRank > 0);

        for (int i = 0; i < r.points.Count; i++) {
            pointAmountTexts[i].text = r.points[i] + "P.";
            rewardTexts[i].text = r.rewards[i].ToString();
        }

        // With 10 games the scale is 30, so the default thresholds 6, 12 and 18 sit at 0.2, 0.4
        // and 0.6 along the bar.
        var maxPoints = 3 * r.games;
        bar.fillAmount = (float) currentPoints / maxPoints;
        for (int i = 0; i < marks.Count; i++) {
            marks[i].value = (float) r.points[i] / maxPoints;
        }
    }

    public void CheckReward () {
        if (pendingRewardAmount <= 0) {
            return;
        }

        RewardManager.ShowReward(pendingRewardAmount, RewardManager.buttonTypes.duplicate, string.Empty);

        // Cleared after showing, so each reward is offered once.
        pendingRewardAmount = 0;
    }

    public static RankInfo GetCurrentRank () {
        return GuiManager.ranks[currentRank];
    }
    public static void EndSeason () {
        var r = GetCurrentRank();

        results rResult = results.relegation;
        // Finds the highest threshold reached. With thresholds 6, 12 and 18, points 0 to 5 give
        // relegation, 6 to 11 holding, 12 to 17 promotion, and 18 or more champion.
        for (int i = 0; i < r.points.Count; i++) {
            if (currentPoints < r.points[i]) {
                rResult = (results) (i - 1);
                break;
            }
            rResult = (results) i;
        }
        Debug.Log("Resultado: " + rResult);
        switch (rResult) {
        case results.relegation:
            currentRank--;
            break;
        case results.holding:
            break;
        case results.promotion:
        case results.champion:
            // Promotion pays rewards[1] and champion pays rewards[2]. Both raise the rank by one,
            // held at the top by the clamp, and the reward waits for CheckReward.
            pendingRewardAmount = r.rewards[(int) rResult];
            currentRank++;
            break;
        }

        // Reset after the rank change, so the games setter compares 0 with the new rank's game
        // count.
        currentGames = 0;
        currentPoints = 0;
    }

    public static void EndGame (int points) {
        // Points are added before the game count because the count's setter may end the season and
        // judge these points.
        currentPoints += points;
        currentGames++;
    }

    void Update () {
        if (addPoints) {
            addPoints = false;
            EndGame(points);
            SetSkin();
            CheckReward();
        }
        if (refresh) {
            refresh = false;
            SetSkin();
            CheckReward();
        }
    }

    void ButtonPay() {
        if (!CheckMulti()) {return;}

        var r = GetCurrentRank();
        if (r.entryPrice > GuiManager.coins) {
            PanelManager.ShowShop();
            return;
        }
        GuiManager.coins -= r.entryPrice;

        AnalyticsManager.instance.SendEvent("Rank", "Rank Entry", "Pay");

        mm.PlayMultiplayer();
    }

    void ButtonFree() {
        if (!CheckMulti()) {return;}

        if (!Adman.instance.CheckRewardedAdIsReady()) {
            MsgManager.SendMsg(SentencesReader.instance.Translation(49));
            return;
        }

        // Marks the ad as belonging to this panel, so one reward starts one match.
        active = true;
        Adman.instance.ShowRewardedAd();
        AnalyticsManager.instance.SendEvent("Rank", "Rank Entry", "Free");
        AnalyticsManager.instance.SendEvent("Monetization", "Rank Entry", GetCurrentRank().rankName);
    }

    private void GetReward() {
        if (!active) {return;}
        active = false;

        mm.PlayMultiplayer();
    }

    bool CheckMulti () {
        if (!GuiManager.tournaments[(int) Tournaments.Multi].unlock) {
            MsgManager.SendMsg(SentencesReader.instance.Translation(48));
            AnalyticsManager.instance.SendEvent("Menu", "Game Mode", "Multiplayer Unavailable");
            return false;
        }

        if (!mm.CheckInternetConnection()) {
            mm.noInternetPanel.SetActive(true);
            return false;
        }

        return true;
    }
}
