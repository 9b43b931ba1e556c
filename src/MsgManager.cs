/*
 * Fills the title and message texts and shows the panel when EventManager raises OnShowMessage,
 * and hides it on OnHideMessage, listening only while enabled. SendMsg, with an empty title, and
 * Close raise those events instead of touching the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's message panel, opened and closed through EventManager's popup events.
/// </summary>
public class MsgManager : MonoBehaviour {

	public GameObject panel;
	public Text titleText;
	public Text msgText;

	public static void SendMsg(string text){
		EventManager.CallShowMessage(string.Empty,text);
	}

	void OnEnable(){
		EventManager.OnShowMessage += Show;
		EventManager.OnHideMessage += Hide;
	}

	void OnDisable(){
		EventManager.OnShowMessage -= Show;
		EventManager.OnHideMessage -= Hide;
	}

	void Show(string title, string desc){
		titleText.text = title;
		msgText.text = desc;
		panel.SetActive(true);
	}

	void Hide(){
		panel.SetActive(false);
	}

	public void Close(){
		EventManager.CallHideMessage();
	}
}
