/*
 * Plays the final countdown sound when the clock's OnFinishWait event fires: nine beeps one second
 * apart, then a whistle. It uses the AudioSource on the same object and adds one if none exists.
 * It expects a ClockInGame on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeBeep : MonoBehaviour
{
    AudioSource sound;
    public AudioClip clipBeep;
    public AudioClip clipWhistle;

    ClockInGame clock;

    void Awake ()
    {
        sound = GetComponent<AudioSource>();
        if (sound == null) sound = gameObject.AddComponent<AudioSource>();
        // Neither the beeps nor the whistle should play on their own, so automatic and looping
        // playback are turned off.
        sound.playOnAwake = false;
        sound.loop = false;

        clock = GetComponent<ClockInGame>();
    }

    void OnEnable()
    {
        // The clock is found in Awake, which runs before OnEnable, so it is set before this
        // subscription.
        clock.OnFinishWait += StartBeeps;
    }

    private void OnDisable()
    {
        clock.OnFinishWait -= StartBeeps;
    }


    void PlaySound(AudioClip clip)
    {
        // Assigning a new clip and calling Play stops any sound still playing.
        sound.clip = clip;
        sound.Play();
    }

    void StartBeeps ()
    {
        StartCoroutine(PlayLast10Beeps());
    }

    IEnumerator PlayLast10Beeps ()
    {
        // Beeps sound at 0 to 8 seconds, and the whistle sounds at 9 seconds.
        for (int i = 0; i < 9; i++)
        {
            PlaySound(clipBeep);
            yield return new WaitForSeconds(1);
        }

        PlaySound(clipWhistle);

        yield return new WaitForEndOfFrame();
    }

}
