using UnityEngine;

/// <summary>
/// Plays the goal clip on its own AudioSource whenever GameManager.OnGoal fires while this object
/// is enabled. The player argument is ignored, so every goal sounds the same.
/// </summary>
public class SoundGoal : MonoBehaviour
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
        GameManager.OnGoal += PlaySound;
    }

    void OnDisable()
    {
        GameManager.OnGoal -= PlaySound;
    }

    void PlaySound(int player)
    {
        sound.clip = clip;
        sound.Play();
    }
}
