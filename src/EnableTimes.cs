using UnityEngine;
using System;

/// <summary>
/// Fires OnTimeEnd once every waitTimes+N enables, where N grows after each firing when exponential
/// is set, counted across all instances.
/// </summary>
public class EnableTimes : MonoBehaviour
{
    static int count;
    public bool exponential;
    static int exponentialValue;
    public int waitTimes = 1;    

    [Serializable]
    public class EventHandler : UnityEngine.Events.UnityEvent { }

    public EventHandler OnTimeEnd;

    void OnEnable()
    {
        Invoke("Show", 0.5f);
    }

    void Show()
    {
        // Count and the growth value are static and shared by every instance. With waitTimes 1 the
        // event fires on the second enable, then the third after that, and so on.
        if (count >= waitTimes + exponentialValue)
        {
            OnTimeEnd.Invoke();
            count = 0;
            if (exponential)
                exponentialValue++;
        }
        else
        {
            count++;
        }
    }
}
