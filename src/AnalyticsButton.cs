/*
 * Sends a completed progression event with this component's category and action each time the
 * Button on the same object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnalyticsButton : MonoBehaviour {

	public string category;
	public string action;
	Button button;

	void Awake(){
		button = GetComponent<Button>();
		button.onClick.AddListener(SendEvent);
	}

	void SendEvent(){
		AnalyticsManager.instance.SendEvent(category, action);
	}

}
