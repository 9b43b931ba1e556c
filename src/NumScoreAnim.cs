/*
 * Drives one flip-clock digit made of four mesh halves: the new top and bottom show `to`, and the
 * old top and bottom show `from`. Apply loads the meshes through Init, then starts Anim. Anim
 * waits 0.15 seconds and rotates the new bottom half from -180 to 0 degrees on X. It reveals the
 * new top after 10% progress and hides the old bottom after 80%. SetNum chooses `from` as the
 * neighbouring digit for the mode, so each flip shows a one-step change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controlador del handler de relojes y marcadores
/// </summary>
public class NumScoreAnim : MonoBehaviour
{
    public enum modes { manual, increase, decrease }

    [Header("Setup")]
    public modes mode;
    /// <summary>
    /// If set, this digit runs 0 to 5 instead of 0 to 9, as a tens-of-seconds digit does.
    /// </summary>
    public bool maxNum6;
    [Range(0, 9)]
    public int from;
    [Range(0, 9)]
    public int to;
    /// <summary>
    /// Setting this in the inspector replays the animation on the next Update.
    /// </summary>
    public bool work;

    [Header("Meshes")]
    public List<Mesh> tops;
    public List<Mesh> bots;

    [Header("UI References")]
    public GameObject newTop;
    public GameObject newBot;
    public GameObject oldTop;
    public GameObject oldBot;
    [Range(0, 5)]
    public float animSpeed = 1f;

    void OnEnable()
    {
        Apply();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    private void Update()
    {
        if (work)
        {
            work = false;
            Apply();
        }
    }

    public void Apply()
    {
        Init();
        StartCoroutine(Anim());
    }

    public void SetNum(int num)
    {
        // Values of 10 or more show as 9. For example, 12 minutes displays 9.
        if (num >= 10)
            num = 9;

        // An unchanged digit returns early, so the controllers can call SetNum every frame without
        // restarting the flip.
        if (to == num)
            return;

        // Manual mode ignores num and replays the `from` and `to` set in the inspector.
        if (mode == modes.manual)
        {
            Apply();
            return;
        }

        // Animacion de igual a numero anterior o posterior
        to = num;

        if (mode == modes.increase)
        {
            // When counting up, the old face is the digit before the new one. From 0 it wraps to
            // the maximum (5 or 9).
            if(num <= 0)
                from = maxNum6 ? 5 : 9;
            else
                from = num - 1;
        }
        else if (mode == modes.decrease)
        {
            // When counting down, the old face is the next higher digit, and the maximum wraps to
            // 0. For example, 4 flips from 5, and with maxNum6 set, 5 flips from 0.
            if ((!maxNum6 && num >= 9) || (maxNum6 && num >= 5))
                from = 0;
            else
                from = num + 1;
        }

        Apply();
    }

    void Init()
    {
        newTop.GetComponent<MeshFilter>().mesh = tops[to];
        newBot.GetComponent<MeshFilter>().mesh = bots[to];
        oldTop.GetComponent<MeshFilter>().mesh = tops[from];
        oldBot.GetComponent<MeshFilter>().mesh = bots[from];

        // The new top stays hidden and the old bottom stays visible until the flip has progressed
        // past the thresholds in Anim.
        newTop.SetActive(false);
        oldBot.SetActive(true);

        newBot.transform.localPosition = Vector3.zero;
        newBot.transform.localEulerAngles = new Vector3(-180f, 0f, 0f);
    }

    IEnumerator Anim ()
    {
        Vector3 origin = new Vector3(-180f, 0f, 0f);
        Vector3 destination = Vector3.zero;
        float step = 0;

        yield return new WaitForSeconds(0.15f);

        while (step < 1f)
        {
            step += (animSpeed * Time.deltaTime);
            // Progress is clamped so the final angle is exactly 0.
            if (step >= 1f)
                step = 1f;

            newBot.transform.localEulerAngles = Vector3.Lerp(origin, destination, step);

            if (!newTop.activeSelf && step > 0.1f)
                newTop.SetActive(true);

            if (oldBot.activeSelf && step > 0.8f)
                oldBot.SetActive(false);

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
    }

}
