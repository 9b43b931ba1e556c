/*
 * Half a second after each enable, counts enables; shows rating once the count reaches waitTimes,
 * then never again.
 */
using UnityEngine;

public class OnEnableShowRate : MonoBehaviour {

	static int count = 0;
	public int waitTimes = 1;

	static bool showed = false;

	void OnEnable(){      
		if (showed)
			return;

		Invoke ("ShowRate", 0.5f);
	}

	void ShowRate(){
		if (count >= waitTimes) {
			RateMeManager.instance.ShowRate ();
			showed = true;
		}
		count++;
	}
}
