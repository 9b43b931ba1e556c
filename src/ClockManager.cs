/*
 * Runs a countdown whose start moment is kept in PlayerPrefs under clockName, so it keeps counting
 * while the app is closed. Each frame, Update subtracts the saved start from the current time and
 * compares the result with totalTime. It fills timeLeft and fires OnFinishWait once when the wait
 * ends. If a new start makes time remain again, it fires OnRestart. A persisted notified flag
 * keeps each event from repeating across frames and sessions. RestartTime rebuilds totalTime from
 * the hour, minute and second fields and stamps a new start.
 */
using UnityEngine;
using System;
using System.Globalization;

public class ClockManager : MonoBehaviour {

	public string clockName = string.Empty;

	public int hours = 0;
	public int mins = 0;
	public int secs = 0;

	public DateTime startedTime {
		get {
			// A clock with no saved start begins counting from the first read.
			if ( PlayerPrefs.GetString (clockName, "nodate") == "nodate" ) {
				PlayerPrefs.SetString (clockName, DateTime.Now.ToString (CultureInfo.InvariantCulture)); 
			}
			// Saved and parsed with the invariant culture, so a change of the device's language or
			// region between sessions reads the same date.
			return DateTime.Parse (PlayerPrefs.GetString (clockName, "nodate"), CultureInfo.InvariantCulture);
		}
		set {
			PlayerPrefs.SetString (clockName, value.ToString (CultureInfo.InvariantCulture) );
		}
	}

	/// <summary>
	/// Inspector switches: each one logs or restarts once, then resets itself on the next Update.
	/// </summary>
	public bool getCurrentTime = false;
	public bool getTotalTime = false;
	public bool getStartedTime = false;
	public bool getNotifiedState = false;
	public bool restartTime = false;

	public TimeSpan totalTime;
	public TimeSpan timeLeft;

	public bool notified {
		get {
			// Kept under "notified" plus clockName, so separate clocks keep separate flags.
			bool _notified = PlayerPrefs.GetInt ("notified" + clockName, 0) == 0? false : true;
			return _notified;
		}
		set {
			int _notified = value == false? 0 : 1;
			PlayerPrefs.SetInt ("notified" + clockName, _notified );
		}
	}

	public delegate void EventHandler();
	public event EventHandler OnFinishWait;
	public event EventHandler OnRestart;

	void NotifyRestart() {
		if (OnRestart != null)
			OnRestart ();
	}

	void NotifyFinishWait() {
		if (OnFinishWait != null)
			OnFinishWait ();
	}

	void Start () {
		// A totalTime already set above zero, for example by SetTotalTime before Start, is kept
		// rather than rebuilt from the fields.
		if (totalTime > TimeSpan.Zero){
			return;
		}
		totalTime = new TimeSpan (hours, mins, secs);
	}

	void Update () {
		if (getCurrentTime) {
			getCurrentTime = false;
			Debug.Log ( GetCurrentTime( true ) );
		}

		if (getTotalTime) {
			getTotalTime = false;
			Debug.Log ( totalTime );
		}

		if (getStartedTime) {
			getStartedTime = false;
			DateTime sT = startedTime;
			Debug.Log ( sT.ToString() );
		}

		if (getNotifiedState) {
			getNotifiedState = false;
			bool sT = notified;
			Debug.Log ( sT.ToString() );
		}
		if (restartTime) {
			restartTime = false;
			RestartTime ();
		}

		TimeSpan difference = DateTime.Now.Subtract(startedTime) ;

		if (difference > totalTime) {
			timeLeft = TimeSpan.Zero;
			if ( !notified ) {
				NotifyFinishWait ();
				notified = true;
			}
		} else {
			timeLeft = totalTime.Subtract (difference);
			// The finish was already reported but the wait is running again, so OnRestart fires
			// and the flag is cleared.
			if (notified) {
				NotifyRestart ();
				notified = false;
			}
		}
	}
		
	public string GetCurrentTime( bool textResult = false ){
		string _text = string.Empty;

		// Drops milliseconds so both formats show whole seconds.
		TimeSpan timeResult = new TimeSpan (timeLeft.Days, timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);


		if (textResult) {
			_text += timeResult.Hours <= 0 ? string.Empty : timeResult.Hours + "h ";
			_text += timeResult.Minutes <= 0 ? string.Empty : timeResult.Minutes + "mins ";
			_text += timeResult.Seconds <= 0 ? "0 secs" : timeResult.Seconds + "secs ";
		} else {
			// Days are folded into hours and padded to two digits: 1 day 2 h 3 min 4 s gives
			// "26:03:04", while 0 h 5 min 7 s gives "05:07".
			string _hours = (timeResult.Hours + timeResult.Days * 24).ToString().Length < 2 ? "0" + (timeResult.Hours + timeResult.Days * 24).ToString() : (timeResult.Hours + timeResult.Days * 24).ToString();
			string _mins = timeResult.Minutes.ToString().Length < 2 ? "0" + timeResult.Minutes.ToString() : timeResult.Minutes.ToString();
			string _secs = timeResult.Seconds.ToString().Length < 2 ? "0" + timeResult.Seconds.ToString() : timeResult.Seconds.ToString();
			_text = _hours != "00" ? _hours + ":" + _mins + ":" + _secs : _mins + ":" + _secs;
		}

		return _text;
	}

	public void RestartTime(){
		SetTotalTime (hours, mins, secs);
		startedTime = DateTime.Now;
		notified = false;
		NotifyRestart ();
	}

	public void SetTotalTime( int _hours = 0, int _mins = 0, int _secs = 0 ){
		hours = _hours;
		mins = _mins;
		secs = _secs;
		totalTime = new TimeSpan (hours, mins, secs);
	}

	public bool IsWorking(){
		return timeLeft > TimeSpan.Zero;
	}

}
