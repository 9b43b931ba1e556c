/*
 * Shows one seven-segment digit by switching seven segment objects on or off in SetNum. Digits
 * outside 0 to 9 match no case and leave the segments as they were. In the inspector, `work`
 * reapplies `num` on the next Update, and `test` steps through 0 to 9 at half-second intervals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controlador del handler de relojes y marcadores
/// </summary>
public class NumScoreAnim2 : MonoBehaviour
{

    [Header("Setup")]
    [Range(0,9)]
    public int num;
    public bool work;
    public bool test;

    [Header("UI References")]
    public GameObject top;
    public GameObject mid;
    public GameObject bot;
    public GameObject leftTop;
    public GameObject rightTop;
    public GameObject leftBot;
    public GameObject rightBot;

    void Apply()
    {
        SetNum(num);
    }

    private void Update()
    {
        if (work)
        {
            work = false;
            SetNum(num);
        }
        if (test)
        {
            test = false;
            StartCoroutine(Test());
        }
    }

    IEnumerator Test ()
    {
        // The loop includes 9, so all ten digits are shown, with 0.5 seconds between them.
        for (int i=0; i <= 9; i++)
        {
            SetNum(i);
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForEndOfFrame();
    }

    public void SetNum (int num)
    {
        // Each case sets all seven segments, so the result does not depend on the digit shown
        // before.
        switch (num)
        {
            // Zero lights every segment except the middle bar.
            case 0:
                top.SetActive(true);
                mid.SetActive(false);
                bot.SetActive(true);
                leftTop.SetActive(true);
                rightTop.SetActive(true);
                leftBot.SetActive(true);
                rightBot.SetActive(true);
                break;
            // One lights only the two right-hand bars.
            case 1:
                top.SetActive(false);
                mid.SetActive(false);
                bot.SetActive(false);
                leftTop.SetActive(false);
                rightTop.SetActive(true);
                leftBot.SetActive(false);
                rightBot.SetActive(true);
                break;
            // Two lights the three horizontal bars, the upper right and the lower left.
            case 2:
                top.SetActive(true);
                mid.SetActive(true);
                bot.SetActive(true);
                leftTop.SetActive(false);
                rightTop.SetActive(true);
                leftBot.SetActive(true);
                rightBot.SetActive(false);
                break;
            // Three lights the three horizontal bars and both right-hand bars.
            case 3:
                top.SetActive(true);
                mid.SetActive(true);
                bot.SetActive(true);
                leftTop.SetActive(false);
                rightTop.SetActive(true);
                leftBot.SetActive(false);
                rightBot.SetActive(true);
                break;
            // Four lights the middle bar, the upper left and both right-hand bars.
            case 4:
                top.SetActive(false);
                mid.SetActive(true);
                bot.SetActive(false);
                leftTop.SetActive(true);
                rightTop.SetActive(true);
                leftBot.SetActive(false);
                rightBot.SetActive(true);
                break;
            // Five lights the three horizontal bars, the upper left and the lower right.
            case 5:
                top.SetActive(true);
                mid.SetActive(true);
                bot.SetActive(true);
                leftTop.SetActive(true);
                rightTop.SetActive(false);
                leftBot.SetActive(false);
                rightBot.SetActive(true);
                break;
            // Six is five plus the lower-left bar.
            case 6:
                top.SetActive(true);
                mid.SetActive(true);
                bot.SetActive(true);
                leftTop.SetActive(true);
                rightTop.SetActive(false);
                leftBot.SetActive(true);
                rightBot.SetActive(true);
                break;
            // Seven lights the top bar and both right-hand bars.
            case 7:
                top.SetActive(true);
                mid.SetActive(false);
                bot.SetActive(false);
                leftTop.SetActive(false);
                rightTop.SetActive(true);
                leftBot.SetActive(false);
                rightBot.SetActive(true);
                break;
            // Eight lights all seven segments.
            case 8:
                top.SetActive(true);
                mid.SetActive(true);
                bot.SetActive(true);
                leftTop.SetActive(true);
                rightTop.SetActive(true);
                leftBot.SetActive(true);
                rightBot.SetActive(true);
                break;
            // Nine lights every segment except the lower left.
            case 9:
                top.SetActive(true);
                mid.SetActive(true);
                bot.SetActive(true);
                leftTop.SetActive(true);
                rightTop.SetActive(true);
                leftBot.SetActive(false);
                rightBot.SetActive(true);
                break;
        }
    }
}
