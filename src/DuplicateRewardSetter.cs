/*
 * Runs the end-of-match coin panel. In quick games it offers up to two rewarded ads, each adding
 * the base amount to the coins, then switches to the buttons panel showing the total. Other modes
 * show the buttons panel at once. The base amount, coins per goal times the player's goals, is
 * fixed in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class DuplicateRewardSetter : MonoBehaviour
{
    [Header("DuplicatePanel UI References")]
    public GameObject duplicatePanel;
    public Text currentAmount;
    public Button button;

    [Header("ButtonsPanel UI References")]
    public GameObject buttonsPanel;
    public Text finalAmount;

    [HideInInspector]
    public int amountOfVideos = 0;

    private int baseAmount;

    private void Awake()
    {
        buttonsPanel.SetActive(!(GameManager.currentMode == GameManager.modes.QuickGame));
        duplicatePanel.SetActive((GameManager.currentMode == GameManager.modes.QuickGame));
        button.onClick.AddListener(ButtonVideoReward);

        baseAmount = GameManager.coinsFactor * GameManager.p1Goals;
    }

    private void OnEnable()
    {
        SetSkin();

        Adman.OnGetReward += GetVideoReward;
    }
    private void OnDisable()
    {
        Adman.OnGetReward -= GetVideoReward;
    }

    private void SetSkin()
    {
        // Zero ads shows the base amount in white, one shows double in green, and two or more
        // close the offer.
        if (amountOfVideos <= 0)
        {
            currentAmount.text = baseAmount.ToString();
            currentAmount.color = Color.white;
        }
        else if (amountOfVideos == 1)
        {
            currentAmount.text = (baseAmount * 2).ToString();
            currentAmount.color = Color.green;
        }
        else if (amountOfVideos >= 2)
        {
            Continue();
        }
    }

    private void ButtonVideoReward()
    {
        // Logged on every press, even when no ad is ready; the label is the ad count this press
        // would reach.
        AnalyticsManager.instance.SendEvent("Monetization", "Duplicate Reward", (amountOfVideos+1).ToString());
        if (!Adman.instance.CheckRewardedAdIsReady())
            return;

        // Marks the pending ad as this panel's, so GetVideoReward ignores rewards raised for ads
        // shown elsewhere.
        active = true;
        Adman.instance.ShowRewardedAd();
    }

    bool active = false;
    private void GetVideoReward()
    {
        if (!active)
            return;

        active = false;

        amountOfVideos++;
        // Each ad pays the base amount once more: base 30 gives 30 then 30, so 90 with the first
        // payout.
        GuiManager.coins += baseAmount;

        if (amountOfVideos >= 2)
        {
            Continue();
        }

        SetSkin();
    }

    public void Continue()
    {
        // Total is base times ads plus one: base 20 after one ad shows "+40".
        finalAmount.text = "+" + (baseAmount* (amountOfVideos+1));
        duplicatePanel.SetActive(false);
        buttonsPanel.SetActive(true);
    }
}
