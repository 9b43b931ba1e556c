using UnityEngine;

/// <summary>
/// Plays the end-of-game result sound. On GameManager.OnEndGame it mutes the music and, one second
/// later, plays the draw, win or lose clip on its own AudioSource.
/// </summary>
public class SoundEnd : MonoBehaviour
{
    AudioSource sound;

    public AudioClip clipWin;
    public AudioClip clipLose;
    public AudioClip clipDraw;

    public AudioSource music;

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
        GameManager.OnEndGame += PlaySound;
    }

    void OnDisable()
    {
        GameManager.OnEndGame -= PlaySound;
    }

    void PlaySound(int winner)
    {
        music.mute = true;

        // 0 gives the draw clip, 1 the win clip and 2 the lose clip; any other value mutes the
        // music and plays nothing.
        switch (winner)
        {
            case 0:
                // Invoke calls the method by its string name, so renaming PlayDraw, PlayWin or
                // PlayLose silently breaks these calls.
                Invoke("PlayDraw", 1f);
                break;

            case 1:
                Invoke("PlayWin", 1f);
                break;

            case 2:
                Invoke("PlayLose", 1f);
                break;
        }
    }

    void PlaySound(AudioClip clip)
    {
        sound.clip = clip;
        sound.Play();
    }

    void PlayWin()
    {
        PlaySound(clipWin);
    }

    void PlayLose()
    {
        PlaySound(clipLose);
    }

    void PlayDraw()
    {
        PlaySound(clipDraw);
    }
}
