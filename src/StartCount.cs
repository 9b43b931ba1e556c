/*
 * Runs a countdown each time the object is enabled: three beeps, each showing the next number
 * object, then a whistle with the last number object, and then the object deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartCount : MonoBehaviour
{
    [Header("Numbers")]
    public List<GameObject> nums;

    [Header("Sounds")]
    public AudioClip clipBeep;
    public AudioClip clipWhistle;
    AudioSource sound;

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
        InitStartCount();
    }

    public void InitStartCount()
    {
        StartCoroutine(PlayFirst3Beeps());
    }

    void PlaySound(AudioClip clip)
    {
        sound.clip = clip;
        sound.Play();
    }

    void ShowNum(int num)
    {
        for (int i = 0; i < nums.Count; i++)
        {
            nums[i].SetActive(i == num);
        }
    }

    /// <summary>
    /// ShowNum activates only nums[num], so nums needs three entries for the beeps plus a final
    /// one. With exactly four entries, indexes 0, 1 and 2 show and then 3.
    /// </summary>
    IEnumerator PlayFirst3Beeps()
    {
        for (int i = 0; i < 3; i++)
        {
            PlaySound(clipBeep);
            ShowNum(i);            
            yield return new WaitForSeconds(1f* Time.timeScale);
        }

        PlaySound(clipWhistle);
        ShowNum(nums.Count - 1);

        yield return new WaitForSeconds(0.55f * Time.timeScale);
        yield return new WaitForEndOfFrame();

        // Deactivating ends the countdown, and the next enable restarts it from the first beep.
        gameObject.SetActive(false);
    }
}
