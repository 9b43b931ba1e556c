/*
 * Offers one stat boost (Attack, Shot or Speed) in return for watching a rewarded ad. On enable it
 * fills the label and info text from translated sentences and loads the icon from a Resources
 * sprite named after the stat. A click shows the ad if one is ready and marks this instance as the
 * one waiting. When Adman.OnGetReward fires, only that waiting instance sets its static flag and
 * shows the reward panel. Other scripts read the static flags; for example, PowerIndicatorSetter
 * hides its ring while getShot is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatRewardSetter : MonoBehaviour
{
    public enum stats { Attack, Shot, Speed }
    /// <summary>
    /// These flags are shared by every instance, so a boost applies game-wide and not to one offer.
    /// </summary>
    public static bool getAttack;
    public static bool getShot;
    public static bool getSpeed;

    public stats stat;

    [Header("UI References")]
    public Text label;
    public Image icon;
    public Button button;
    public Text infoText;
    public GameObject rewardPanel;
    public Text rewardLabel;
    public Image rewardIcon;

    /// <summary>
    /// Every instance listens to the same static reward event, so this flag lets only the instance
    /// that started the ad grant its boost.
    /// </summary>
    private bool active;

    void Awake ()
    {
        // Each instance's Awake clears all three flags, so a newly loaded scene starts with no
        // boost.
        getAttack = false;
        getShot = false;
        getSpeed = false;
               
        button.onClick.AddListener(ButtonVideoReward);
    }

    void OnEnable()
    {
        SetSkin();
        Adman.OnGetReward += GetVideoReward;
    }

    void OnDisable()
    {
        Adman.OnGetReward -= GetVideoReward;
    }

    void SetSkin ()
    {
        switch (stat)
        {
            case stats.Attack:
                label.text = SentencesReader.instance.Translation(55);
                infoText.text = SentencesReader.instance.Translation(58);
                break;
            case stats.Shot:
                label.text = SentencesReader.instance.Translation(56);
                infoText.text = SentencesReader.instance.Translation(59);
                break;
            case stats.Speed:
                label.text = SentencesReader.instance.Translation(57);
                infoText.text = SentencesReader.instance.Translation(60);
                break;
        }

        // The sprite path is "UI References/" plus the stat name, for example "UI
        // References/Speed".
        icon.sprite = Resources.Load<Sprite>("UI References/" + stat.ToString());
    }

    void SetRewardSkin ()
    {
        switch (stat)
        {
            case stats.Attack:
                rewardLabel.text = SentencesReader.instance.Translation(55);
                break;
            case stats.Shot:
                rewardLabel.text = SentencesReader.instance.Translation(56);
                break;
            case stats.Speed:
                rewardLabel.text = SentencesReader.instance.Translation(57);
                break;
        }

        rewardIcon.sprite = Resources.Load<Sprite>("UI References/" + stat.ToString());

        rewardPanel.SetActive(true);
    }

    void ButtonVideoReward ()
    {
        // If no ad is ready, the click does nothing and no analytics are sent.
        if (!Adman.instance.CheckRewardedAdIsReady())
            return;

        active = true;
        Adman.instance.ShowRewardedAd();

        AnalyticsManager.instance.SendEvent("Monetization", "Power Boost", stat.ToString(), -1);
        AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "Power Boost", stat.ToString(), -1);
    }

    void GetVideoReward ()
    {      
        if (!active)
            return;

        // The flag is cleared first so that a second reward event does not grant the boost again.
        active = false;

        switch (stat)
        {
            case stats.Attack:
                getAttack = true;
                break;
            case stats.Shot:
                getShot = true;
                break;
            case stats.Speed:
                getSpeed = true;
                break;
        }

        SetRewardSkin();
    }

}
