using UnityEngine;

/// <summary>
/// Plays the whistle clip on its own AudioSource each time the object is enabled; PlaySound can
/// also be called directly to replay it.
/// </summary>
public class SoundWhistle : MonoBehaviour
{
    AudioSource sound;

    public AudioClip clip;

    void Awake()
    {
        sound = GetComponent<AudioSource>();
        if (sound == null)
            sound = gameObject.AddComponent<AudioSource>();

        sound.playOnAwake = false;
        sound.loop = false;
    }

    void OnEnable()
    {
        PlaySound();
    }

    public void PlaySound()
    {
        sound.clip = clip;
        sound.Play();
    }
}
