using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pays out coins only for a rewarded ad that this button itself started.
/// </summary>
public class CoinsReward : MonoBehaviour
{
    public Text amount;
    public int coins = 100;
    Button button;
    /// <summary>
    /// The coin button whose ad is showing; a button whose ad closed without reward loses it to
    /// the next one.
    /// </summary>
    static CoinsReward active;

    void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(ShowVideoReward);
    }

    void OnEnable()
    {
        SetSkin();
        // Subscribed only while enabled; a reward that arrives while disabled is not granted.
        Adman.OnGetReward += GetReward;
    }

    void OnDisable()
    {
        Adman.OnGetReward -= GetReward;
    }

    void SetSkin()
    {
        amount.text = coins.ToString();
    }

    void ShowVideoReward()
    {
        // If no ad is ready the player sees a message, and active stays as it was.
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            MsgManager.SendMsg(SentencesReader.instance.Translation(49));
            return;
        }

        // Set before showing so that GetReward accepts only the reward from this request.
        active = this;
        Adman.instance.ShowRewardedAd();
        AnalyticsManager.instance.SendEvent("Monetization", "Get Coins");
    }

    void GetReward()
    {
        // Other CoinsReward buttons also receive the shared reward event and ignore it unless
        // they started the ad.
        if (active != this)
            return;

        // Cleared first so that a repeated event cannot pay twice.
        active = null;
        GuiManager.coins += coins;
        MsgManager.SendMsg(SentencesReader.instance.Translation(67).Replace("#VAR", coins.ToString()));
    }
}
