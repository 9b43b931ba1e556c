/*
 * Offers a rewarded ad to retry a lost tournament combat; declining ends the tournament and hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RetryTournamentReward : MonoBehaviour {

	/// <summary>
	/// Marks an ad started here, because Adman.OnGetReward is shared with other reward panels. It
	/// is cleared before RetryCombat, so one reward gives one retry.
	/// </summary>
	bool active;
	public TreeTournamentManager tournament;
	public Button buttonVideo,buttonCancel;

	void Awake () {
		buttonVideo.onClick.AddListener(ShowVideoReward);
		buttonCancel.onClick.AddListener(CancelReward);
	}

	void OnEnable () {
		Adman.OnGetReward += GetReward;
	}

	void OnDisable () {
		Adman.OnGetReward -= GetReward;
	}

	public void ShowVideoReward () {

		if(!Adman.instance.CheckRewardedAdIsReady()){
			MsgManager.SendMsg(SentencesReader.instance.Translation (49));
			return;
		}

		active = true;
		Adman.instance.ShowRewardedAd();
            AnalyticsManager.instance.SendEvent("Tournament","Extra Chance",string.Empty);
        AnalyticsManager.instance.SendEvent("Monetization", "Tournament Extra Chance",string.Empty);
	}

	void GetReward () {

		if(!active)return;
		active = false;

		// The panel stays active after the reward; only CancelReward hides it.
		tournament.RetryCombat();

	}

	public void CancelReward () {
		tournament.LoseTournament();
        AnalyticsManager.instance.SendEvent("Tournament","Extra Chance No Thanks",string.Empty);
		gameObject.SetActive (false);
	}


}
