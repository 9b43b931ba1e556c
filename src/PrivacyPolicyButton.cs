/*
 * Opens the privacy policy page in the browser when the button on this object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyButton : MonoBehaviour {

	Button button;
	// Use this for initialization
	void Awake () {
		button = GetComponent<Button> ();
		if (button != null)
			button.onClick.AddListener (PolicyPrivacy);
	}

	public void PolicyPrivacy(){
		Application.OpenURL ("http://studio.example/terms-and-privacy-policy/");
	}
}
