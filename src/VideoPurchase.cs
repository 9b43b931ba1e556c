/*
 * Unlocks an item by watching rewarded ads, counting views per id in a saved file. When the count
 * reaches maxAmount, it raises OnCompletePurchase. The label shows how many ads remain, for
 * example maxAmount 3 with 1 watched shows "2".
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoPurchase : MonoBehaviour {

	bool active = false;

	public string id;

	public int maxAmount = 1;
	public int currentAds {
		set { 
			SerializationManager.SaveFile ("currentAds_" + id, value);	
			if (value >= maxAmount)
				NotifyCompletePurchase ( id );
			SetSkin ();
		}
		get {
			return SerializationManager.ReadFileInt ("currentAds_" + id, 0);
		}
	}

	public Text priceLabel;

	public delegate void EventHandler(string s);
	public static event EventHandler OnCompletePurchase;
	/// <summary>
	/// Calling this static delegate reaches every enabled instance; the string overload lets only
	/// the one with a matching id show an ad.
	/// </summary>
	public static EventHandler ShowVideo;

	public static void NotifyCompletePurchase( string purchaseId ){
		if (OnCompletePurchase != null)
			OnCompletePurchase (purchaseId);
	}

	void OnEnable(){
		Adman.OnGetReward += GetReward;
		ShowVideo += ShowVideoReward;
		SetSkin ();
	}

	void OnDisable(){
		Adman.OnGetReward -= GetReward;
		ShowVideo -= ShowVideoReward;
	}

	public void ShowVideoReward(){
		AnalyticsManager.instance.SendEvent("VideoPurchase", id, string.Empty, -1 );

		if (! Adman.instance.CheckRewardedAdIsReady ())
			return;
		
		// Marks this instance as the requester, so GetReward, which every instance hears, counts
		// the reward only here.
		active = true;
		Adman.instance.ShowRewardedAd ();
	}

	public void ShowVideoReward(string _id){
		if (id != _id)
			return;

		ShowVideoReward ();
	}

	void GetReward(){
		if (!active)
			return;

		active = false;
		// Goes through the setter, which saves the count, checks for completion and updates the
		// label.
		currentAds++;
	}

	public void SetSkin(){
		if (priceLabel == null)
			return;

		priceLabel.text = (maxAmount - currentAds).ToString ();
	}

	public void SetSkin(Text label){
		if (label == null)
			return;

		priceLabel = label;

		label.text = (maxAmount - currentAds).ToString () + " Ads";
	}

}
