/*
 * Saves a PNG screenshot when the capture checkbox is ticked, even in edit mode, or when the hot
 * key is pressed during play.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class CaptureScreenshot : MonoBehaviour {

	public string captureName;
	public bool capture = false;

	public KeyCode hotKey = KeyCode.C;

	void Awake () {

	}

	void Capture(){

		// With no name set, the current time, with slashes turned into dashes and spaces and
		// colons removed, becomes the file name.
		string fullName = captureName != string.Empty?
			captureName + ".png" : DateTime.Now.ToString ().Replace ("/", "-").Replace (" ", string.Empty).Replace (":", string.Empty) + ".png";
		ScreenCapture.CaptureScreenshot (fullName);
		Debug.Log ("Captura " + fullName + " guardada.");
	}

	void Update () {

		if (capture) {
			capture = false;

			Capture ();

		}

		if ( Input.GetKeyDown (hotKey) && Application.isPlaying ) {
			Capture ();
		}
	}
}
