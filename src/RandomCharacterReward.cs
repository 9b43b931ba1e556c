/*
 * Offers a rewarded ad before a match and starts the match when its panel closes. OnDisable calls
 * PlayGame, so both cancelling and collecting the reward end with PanelManager starting a quick
 * game or a tournament.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomCharacterReward : MonoBehaviour {

	public GameObject panel;
	public Button videoButton;
	public Button cancelButton;
	public static GameManager.modes mode = GameManager.modes.QuickGame;

	/// <summary>
	/// This flag is set only when this panel started the ad, so rewards raised for other listeners
	/// of Adman.OnGetReward are ignored.
	/// </summary>
	bool active;

	void Awake () {
		videoButton.onClick.AddListener(ShowVideoReward);
		cancelButton.onClick.AddListener(Cancel);
	}

	void OnEnable () {
		Adman.OnGetReward += GetReward;
	
	}

	void OnDisable () {
		Adman.OnGetReward -= GetReward;
		PlayGame();
	}

	void ShowVideoReward () {

		if(!Adman.instance.CheckRewardedAdIsReady()){
			MsgManager.SendMsg(SentencesReader.instance.Translation (49));
			return;
		}

		active = true;
		Adman.instance.ShowRewardedAd();
        AnalyticsManager.instance.SendEvent(mode.ToString(),"Get Random Character",string.Empty);
        AnalyticsManager.instance.SendEvent("Monetization", "Get Random Character", string.Empty);
    }

	void Cancel () {
        AnalyticsManager.instance.SendEvent(mode.ToString(), "No Thanks Get Random Character",string.Empty);
        panel.SetActive(false);
	}

	void GetReward () {
		if(!active)return;
		active = false;

		PlayerSkinSetter.custom = new SkinSetterBase.CustomizeData();
		panel.SetActive(false);
	}

	void PlayGame () {
		// Any mode other than QuickGame or Tournament starts nothing.
		if(mode == GameManager.modes.QuickGame){
			PanelManager.instance.PlayQuickGame();
		} else if(mode == GameManager.modes.Tournament){
			PanelManager.instance.PlayTournament();
		}
	}
}
