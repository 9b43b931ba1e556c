/*
 * Drives the roulette buttons. Spin spends one ticket and raises the roulette start event, Buy
 * trades coins for tickets, and the spin button is hidden from the start to the end of a spin.
 * When a prize is announced, it is looked up and passed to RewardManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteHelper : MonoBehaviour {

	[Header ("UI References")]
	public Button buttonSpin;
	public Button buttonBuy;
	public Text priceLabel;

	[Header ("Setup")]
	public int price = 2000;
	public int amountOfTickets = 5;

	void Awake () {
		buttonSpin.onClick.AddListener(Spin);
		buttonBuy.onClick.AddListener(Buy);
	}

	void OnEnable () {
		EventManager.OnRouletteShowPrize += ShowPrize;
		EventManager.OnRouletteStarts += HideSpinButton;
		EventManager.OnRouletteEnds += ShowSpinButton;
	}

	void OnDisable () {
		EventManager.OnRouletteShowPrize -= ShowPrize;
		EventManager.OnRouletteStarts -= HideSpinButton;
		EventManager.OnRouletteEnds -= ShowSpinButton;
	}

	void Spin () {

		// With no tickets, the click does nothing.
		if(GuiManager.tickets <= 0)return;

		GuiManager.tickets--;
		EventManager.CallRouletteStarts();
	}

	void Buy () {
		// Example: a price of 2000 with 1500 coins opens the shop; with 2500 coins it leaves 500
		// coins and adds 5 tickets.
		if(price > GuiManager.coins){
			PanelManager.ShowShop();
			return;
		}

		GuiManager.coins -= price;
		GuiManager.tickets += amountOfTickets;
        AnalyticsManager.instance.SendEvent("Roulette","Buy",string.Empty);
    }

	void HideSpinButton () {
		buttonSpin.gameObject.SetActive (false);
	}

	void ShowSpinButton () {
		buttonSpin.gameObject.SetActive (true);
	}

	void ShowPrize (int tryIndex, int rewardIndex) {

		var reward = RouletteTriesManager.GetRewardByIndexes (tryIndex, rewardIndex);
		Debug.Log ("Roulette Reward: " + reward);

		// A zero prize, or no tickets left, offers the ad retry button instead of a plain claim.
		if(reward == 0 || GuiManager.tickets == 0){
			RewardManager.ShowReward(reward, RewardManager.buttonTypes.retry,"Watch a video and try another spin");
		} else {
			RewardManager.ShowReward(reward, RewardManager.buttonTypes.none,"Claim your reward");
		}

        AnalyticsManager.instance.SendEvent("Roulette", "Spin", reward.ToString());
    }

}
