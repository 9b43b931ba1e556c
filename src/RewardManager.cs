/*
 * Shows a coin reward panel where the player can claim the coins, or watch a rewarded ad to double
 * them or gain a roulette ticket. Other scripts open the panel through the static ShowReward
 * delegate. currentReward records which ad option was chosen, so GetReward knows what to grant.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardManager : MonoBehaviour {

	[Header("Reward Panel")]
	public GameObject rewardPanel;
	public Text amountLabel;
	public Text rewardMsg;
	public Button retryButton,duplicateButton,claimButton;

	/// <summary>
	/// Holds the coins shown on the panel, which Claim adds to the balance.
	/// </summary>
	int amount;

    public enum buttonTypes {none,duplicate,retry}

	public buttonTypes currentReward = buttonTypes.none;

	public delegate void ShowRewardDelegate(int reward, buttonTypes buttonType = buttonTypes.none,string msg = "");
	public static ShowRewardDelegate ShowReward;

	void Awake () {
		retryButton.onClick.AddListener(Retry);
		duplicateButton.onClick.AddListener(Duplicate);
		claimButton.onClick.AddListener(Claim);
	}

	void OnEnable () {
		ShowReward += ShowRewardSkin;
		Adman.OnGetReward += GetReward;
	}

	void OnDisable () {
		ShowReward -= ShowRewardSkin;
		Adman.OnGetReward -= GetReward;
	}

	void Retry () {
		if(!Adman.instance.CheckRewardedAdIsReady()){
			MsgManager.SendMsg(SentencesReader.instance.Translation (49));
			return;
		}

		currentReward = buttonTypes.retry;
		Adman.instance.ShowRewardedAd();
	    AnalyticsManager.instance.SendEvent("Monetization", "Roulette Retry",string.Empty);
	    }

	void Duplicate () {
		if(!Adman.instance.CheckRewardedAdIsReady()){
			MsgManager.SendMsg(SentencesReader.instance.Translation (49));
			return;
		}

		currentReward = buttonTypes.duplicate;
		Adman.instance.ShowRewardedAd();
	    AnalyticsManager.instance.SendEvent("Monetization", "Duplicate Reward",amount.ToString());
	    }

	void Claim () {
		GuiManager.coins += amount;
		// An ad started here that closed without reward is no longer pending.
		currentReward = buttonTypes.none;
		rewardPanel.SetActive (false);
	}

	void ShowRewardSkin (int rewardAmount, buttonTypes buttonType = buttonTypes.none, string msg = "") {
		amount = rewardAmount;
		// Showing a new reward drops any ad option still pending from the previous one.
		currentReward = buttonTypes.none;
		amountLabel.text = rewardAmount.ToString ();
		rewardMsg.text = msg;
		claimButton.gameObject.SetActive (true);
		duplicateButton.gameObject.SetActive (buttonType == buttonTypes.duplicate);
		retryButton.gameObject.SetActive (buttonType == buttonTypes.retry);
		rewardPanel.SetActive (true);
	}

	void GetReward () {
		if(currentReward == buttonTypes.none)return;
		if(currentReward == buttonTypes.duplicate){
			// Example: an amount of 50 reopens the panel with 100 and no ad buttons.
			// ShowRewardSkin resets currentReward, so the retry branch below is skipped, and Claim
			// later adds 100.
			ShowRewardSkin (amount * 2, buttonTypes.none, "You have doubled your reward");
		}
		if(currentReward == buttonTypes.retry){
			// A retry grants one ticket and claims the current amount at once, which closes the
			// panel.
			GuiManager.tickets++;
			Claim();
		}

		currentReward = buttonTypes.none;
	}
}
