/*
 * Counts down a fixed span, built in Awake from hours, mins and secs, against Time.time since
 * savedTime, and raises OnFinishWait once when it runs out. Assigning savedTime, in Awake or in
 * RestartTime, restarts the count and re-arms that one-shot event. Update also serves two
 * inspector toggles that log the remaining time or restart it.
 */
using UnityEngine;

public class ClockInGame : MonoBehaviour
{
    public delegate void EventHandler();
    
    int hours;
    public int mins;
    public int secs;
    public bool getCurrentTime;
    public bool restartTime;

    public System.TimeSpan totalTime;
    public System.TimeSpan timeLeft;

    /// <summary>
    /// Backing store for savedTime; write through the property so that notified is cleared.
    /// </summary>
    float savedTimeR = 0;
    public float savedTime {
        get { return savedTimeR; }
        set
        {
            savedTimeR = value;
            notified = false;
        }
    }

    private bool notified = false;


    public event EventHandler OnFinishWait;
    public void NotifyFinishWait()
    {
        if (OnFinishWait != null)
            OnFinishWait();
    }

    private void Awake()
    {
        totalTime = new System.TimeSpan(hours, mins, secs);
        savedTime = Time.time;
    }

    private void Update()
    {
        if (getCurrentTime)
        {
            getCurrentTime = false;
            Debug.Log(GetCurrentTime(true));
        }
            

        if (restartTime)
        {
            restartTime = false;
            RestartTime();
        }

        // Convert.ToInt32 rounds the elapsed seconds to a whole number, so 90.4 s counts as 90 and
        // 90.6 s as 91.
        System.TimeSpan elapseTime = new System.TimeSpan(0, 0, System.Convert.ToInt32(Time.time - savedTime));

        // The comparison is strict. With totalTime 90 s, a rounded elapsed time of 90 still takes
        // the else branch and gives zero. The event fires at 91, and notified then blocks repeats
        // until savedTime is set again.
        if (elapseTime > totalTime)
        {
            timeLeft = System.TimeSpan.Zero;
            if (!notified)
            {
                NotifyFinishWait();
                notified = true;
            }
        }
        else
        {
            timeLeft = totalTime.Subtract(elapseTime);
        }
    }

    public string GetCurrentTime(bool textResult = false)
    {
        string current = string.Empty;

        System.TimeSpan remainingTime = new System.TimeSpan(timeLeft.Days, timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);

        if (textResult)
        {
            // Text form skips zero hours and minutes: 1 min 5 s gives "1mins 5secs ", and zero
            // seconds give "0 secs".
            current += remainingTime.Hours <= 0 ? string.Empty : remainingTime.Hours + "h ";
            current += remainingTime.Minutes <= 0 ? string.Empty : remainingTime.Minutes + "mins ";
            current += remainingTime.Seconds <= 0 ? "0 secs" : remainingTime.Seconds + "secs ";
        }
        else
        {
            // Clock form folds days into hours and zero-pads each part, dropping hours when they
            // are zero: 1h2m3s gives 01:02:03 and 2m3s gives 02:03.
            string hoursFinal = (remainingTime.Hours + (remainingTime.Days * 24)).ToString().Length < 2 ? "0" + (remainingTime.Hours + (remainingTime.Days * 24)) : (remainingTime.Hours + (remainingTime.Days * 24)).ToString();
            string minsFinal = remainingTime.Minutes.ToString().Length < 2 ? "0" + remainingTime.Minutes : remainingTime.Minutes.ToString();
            string secFinal = remainingTime.Seconds.ToString().Length < 2 ? "0" + remainingTime.Seconds : remainingTime.Seconds.ToString();
            current = hoursFinal != "00" ? hoursFinal + ":" + minsFinal + ":" + secFinal : minsFinal + ":" + secFinal;
        }




        return current;
    }

    public void RestartTime()
    {
        savedTime = Time.time;
    }
}
