using UnityEngine;

/// <summary>
/// Plays shot and attack sounds on this object's AudioSource, adding one if absent. Each method
/// loads its clip from Resources by name and restarts the single source, so a new sound cuts off
/// the one before.
/// </summary>
public class SoundController : MonoBehaviour
{
    AudioSource sound;

    void Awake()
    {
        sound = GetComponent<AudioSource>();
        if(sound == null)
            sound = gameObject.AddComponent<AudioSource>();

        sound.playOnAwake = false;
        sound.loop = false;
    }

    public void PlayShot()
    {
        sound.clip = Resources.Load<AudioClip>("normalShot");
        sound.Play();
    }

    public void PlaySuperShot()
    {
        sound.clip = Resources.Load<AudioClip>("superShot");
        sound.Play();
    }

    public void PlayAttack()
    {
        sound.clip = Resources.Load<AudioClip>("attack");
        sound.Play();
    }
}
