using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic ;
using UnityEngine.EventSystems;

public class RateMeManager : MonoBehaviour {

	[Header("Setup")]
	public GameObject rateMePanel ;
	public int starsRequired = 3 ;
	[Header("Buttons")]
	public Button rateButton;
	public Button laterButton;

	int currentRate = 1;

	[Header("Stars")]
	public List<Toggle> starsToggles = new List<Toggle>();

	public static RateMeManager instance;

	void Awake(){ 
		instance = this;
	}

	void Start () {
		SetupRateMe ();
		CountStars (true);
	}

	void SetupRateMe(){
	  
		for (int i = 1; i < starsToggles.Count; i++) {
			starsToggles [i].onValueChanged.AddListener (CountStars);

			EventTrigger trigger = starsToggles [i].gameObject.AddComponent<EventTrigger> ();
			EventTrigger.Entry entry = new EventTrigger.Entry();
			entry.eventID = EventTriggerType.PointerEnter;
			entry.callback.AddListener((data) => { OnChangeBaseEventData(data); });
			trigger.triggers.Add(entry);
		}

		if (rateButton != null)
			rateButton.onClick.AddListener (ButtonRate);


		if (laterButton != null)
			laterButton.onClick.AddListener (ButtonLater);

	}

	public void OnChangeBaseEventData(BaseEventData data){
		// The star under the pointer, not the selected object.
		OnChangeToggle (((PointerEventData)data).pointerEnter.GetComponentInParent<Toggle> ());
	}

	public void OnChangeToggle(Toggle current){

		bool entered = false;

		for (int i = 0; i < starsToggles.Count; i++) {
			if (starsToggles [i].name == current.name)
				entered = true;

			if ( entered && current.name != starsToggles [i].name) {
				starsToggles [i].isOn = false;
			} else if (current.name != starsToggles [i].name) {
				starsToggles [i].isOn = true;
			}
		}
	}

	public void CountStars(bool b){
		int count = 0;

		for (int i = 0; i < starsToggles.Count; i++) {
			if (starsToggles [i].isOn)
				count++;
		}

		currentRate = count;
	}

	public void ButtonRate(){
		string _url = string.Empty;

		#if UNITY_ANDROID
		_url = "https://play.google.com/store/apps/details?id=" + Application.identifier;
		#endif

		rateMePanel.SetActive (false);
		if (currentRate >= starsRequired) {
			Application.OpenURL (_url);
		}
		PlayerPrefs.SetInt("RateValue", 1);
		AnalyticsManager.instance.SendEvent ("RateMe", "Rate " + currentRate, string.Empty, -1);
	}

	public void ButtonLater(){
		rateMePanel.SetActive (false);
		AnalyticsManager.instance.SendEvent ("RateMe", "Later", string.Empty, -1);
	}

	public void ShowRate(){
		if (PlayerPrefs.GetInt ("RateValue", 0) == 0) { 
			rateMePanel.SetActive (true);
		}
	}

}
