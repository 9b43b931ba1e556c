/*
 * Wraps the GameAnalytics SDK behind a static instance whose object persists across scene loads.
 * Awake publishes the instance, and Start initializes the SDK and marks the object to persist. The
 * remaining methods forward design, progression, business and resource events, and the progression
 * overloads pick an SDK call based on which optional arguments are set.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class AnalyticsManager : MonoBehaviour {

	public static AnalyticsManager instance;

	void Awake(){
		instance = this;
	}

	void Start () {
		Init();

		DontDestroyOnLoad(gameObject);
	}

	public void Init(){
		GameAnalytics.Initialize();
		Debug.Log("Analytics initialized");
	}

	/// <summary>
	/// The design event id is "Screen " plus the name, for example "Screen Menu".
	/// </summary>
	public void SendScreen(string screen){
		GameAnalytics.NewDesignEvent("Screen " + screen);
	}

	public void SendEvent(string eventName, float value){
		GameAnalytics.NewDesignEvent(eventName, value);
	}

	public void SendEvent(string eventName, int value){
		GameAnalytics.NewDesignEvent(eventName, value);
	}

	/// <summary>
	/// Label and value choose the call. ("World", "Level", "1", 250) sends all four. Label "1" with
	/// the default -1 drops the value. An empty label drops the value too, even when it is 0 or
	/// more.
	/// </summary>
	public void SendEvent(string category, string action, string label = "", int value = -1){

		if(label != string.Empty && value >= 0){
			GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, category, action, label, value);
		}else if(label != string.Empty && value < 0){
			GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, category, action, label);
		}else{
			GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, category, action);
		}
		
	}

	/// <summary>
	/// Same branching as the overload above, but the progression status comes from the caller
	/// instead of always being Complete.
	/// </summary>
	public void SendEvent(GAProgressionStatus progressionStatus, string category, string action, string label = "", int value = -1){

		if(label != string.Empty && value >= 0){
			GameAnalytics.NewProgressionEvent (progressionStatus, category, action, label, value);
		}else if(label != string.Empty && value < 0){
			GameAnalytics.NewProgressionEvent (progressionStatus, category, action, label);
		}else{
			GameAnalytics.NewProgressionEvent (progressionStatus, category, action);
		}		
	}

	public void SendTransaction(string currency, int amount, string itemType, string itemId, string cartType){
		GameAnalytics.NewBusinessEvent(currency, amount, itemType, itemId, cartType);
	}

	public void SendItem(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId){
		GameAnalytics.NewResourceEvent(flowType, currency, amount, itemType, itemId);
	}

}
