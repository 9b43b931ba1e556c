using UnityEngine;

/// <summary>
/// The banner is visible only while this object is active.
/// </summary>
public class ShowBanner : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		Adman.instance.ShowBanner ();
	}

	void OnDisable(){
		Adman.instance.HideBanner ();
	}
	
}
