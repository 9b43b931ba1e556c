/*
 * Initializes Unity Ads on Start and shows an interstitial ad or the "rewardedVideo" placement on
 * request. Each show call initializes again if needed and shows only when the placement is ready,
 * with no retry otherwise. Only a rewarded ad watched through to Finished raises Adman's reward.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {

	void Start () {
		Initialize();
	}

	public void Initialize(){
		// The second argument, false, turns test mode off.
		Advertisement.Initialize(Advertisement.gameId, false);
	}

	public bool IsInterstitialReady(){
		return Advertisement.IsReady();
	}

	public bool IsRewardedReady(){
		return Advertisement.IsReady("rewardedVideo");
	}

	public void ShowSimpleAd() {
		Debug.Log("Simple ADs");

		if(!Advertisement.isInitialized){
			Initialize();
		}

		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}

	public void ShowRewardedAd()
	{
		Debug.Log("Rewarded ADs");

		if(!Advertisement.isInitialized){
			Initialize();
		}

		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
		    Advertisement.Show("rewardedVideo",options);
		}
	}

	void HandleShowResult (ShowResult result)
	{
	    // Skipped and Failed only log a message, so neither grants a reward.
	    switch (result)
	    {
	        case ShowResult.Finished:
	            Debug.Log ("The ad was successfully shown.");
		        Adman.CastGetReward();
	            break;
	        case ShowResult.Skipped:
	            Debug.Log ("The ad was skipped before reaching the end.");
	            break;
	        case ShowResult.Failed:
	            Debug.LogError ("The ad failed to be shown.");
	            break;
	    }
	}
}
