using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// The ad manager, kept across scenes. Rewarded videos and interstitials run through the
/// UnityAdsManager on its object; interstitials and the banner stop once ads are removed, which
/// OnGetProduct stores as "topsecret".
/// </summary>
public class Adman : MonoBehaviour {

	public static Adman instance;

	public delegate void EventHandler();
	/// <summary>
	/// Raised for every finished rewarded video; each listener checks that it started the ad.
	/// </summary>
	public static event EventHandler OnGetReward;
	public static event EventHandler OnEndInitialize;

	/// <summary>
	/// When set, the next scene loads as soon as the ads are started.
	/// </summary>
	public bool loadNextScene;

	UnityAdsManager ads;
	bool initialized;

	void Awake(){
		instance = this;
		ads = GetComponent<UnityAdsManager>();
	}

	void Start(){
		DontDestroyOnLoad(gameObject);
	}

	void Update(){
		if(initialized || !Advertisement.isInitialized)
			return;

		initialized = true;
		if(OnEndInitialize != null) OnEndInitialize();

		if(loadNextScene)
			LoadNextScene();
	}

	public static void CastGetReward(){
		if(OnGetReward != null) OnGetReward();
	}

	bool AdsRemoved(){
		return SerializationManager.ReadFileBool("topsecret");
	}

	public bool CheckRewardedAdIsReady(){
		return ads.IsRewardedReady();
	}

	public void ShowRewardedAd(){
		ads.ShowRewardedAd();
	}

	public void ShowInterstitial(){
		if(AdsRemoved())
			return;

		ads.ShowSimpleAd();
	}

	public void ShowBanner(){
		if(AdsRemoved())
			return;

		Advertisement.Banner.Show();
	}

	public void HideBanner(){
		Advertisement.Banner.Hide();
	}

	public void LoadNextScene(){
		SceneManager.LoadScene(1);
	}
}
