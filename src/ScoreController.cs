/*
 * Connects GameManager's score and clock to five flip digits. On each OnGoal event it updates the
 * digit of the side that scored. Every frame it sends the clock's minutes, tens of seconds and
 * units of seconds to the digits. NumScoreAnim ignores unchanged values, so a flip runs only when
 * a digit changes.
 */
using UnityEngine;

/// <summary>
/// Controlador del handler de relojes y marcadores
/// </summary>
public class ScoreController : MonoBehaviour
{
    public NumScoreAnim scoreA;
    public NumScoreAnim scoreB;
    public NumScoreAnim mins;
    public NumScoreAnim secDec;
    public NumScoreAnim secUnits;

    void OnEnable()
    {
        // Called with the default argument, the refresh only updates a side if 0 matches one of
        // the OnGoalWho values.
        SetSkin();
        GameManager.OnGoal += SetSkin;
    }

    void OnDisable()
    {
        GameManager.OnGoal -= SetSkin;
    }

    void SetSkin(int p = 0)
    {
        if (p == (int)GameManager.OnGoalWho.PlayerA)
            scoreA.SetNum(GameManager.p1Goals);
        else if (p == (int)GameManager.OnGoalWho.PlayerB)
            scoreB.SetNum(GameManager.p2Goals);
    }

    void Update()
    {
        mins.SetNum (GameManager.instance.clock.timeLeft.Minutes);
        // Seconds are split into two digits. For example, 47 gives units 7 and tens 4.
        secUnits.SetNum(GameManager.instance.clock.timeLeft.Seconds % 10);
        secDec.SetNum(GameManager.instance.clock.timeLeft.Seconds / 10);
    }
}
