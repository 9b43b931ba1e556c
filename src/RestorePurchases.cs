/*
 * Starts restoring earlier purchases through the purchase manager when the button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestorePurchases : MonoBehaviour {

	Button button;
	// Use this for initialization
	void Awake () {
		button = GetComponent<Button> ();
		if (button != null)
			button.onClick.AddListener (Restore);
	}

	public void Restore(){
		InAppPurchaseManager.instance.RestorePurchases ();
	}
}
