/*
 * Connects GameManager's score and clock to five seven-segment digits. Start shows 0 for both
 * scores, and each OnGoal event updates the digit of the side that scored. Every frame it sends
 * the clock's minutes and the two seconds digits.
 */
using UnityEngine;

/// <summary>
/// Controlador del handler de relojes y marcadores
/// </summary>
public class ScoreController2 : MonoBehaviour
{
    public NumScoreAnim2 scoreA;
    public NumScoreAnim2 scoreB;
    public NumScoreAnim2 mins;
    public NumScoreAnim2 secDec;
    public NumScoreAnim2 secUnits;

    void OnEnable()
    {
        SetSkin();
        GameManager.OnGoal += SetSkin;
    }

    void OnDisable()
    {
        GameManager.OnGoal -= SetSkin;
    }

    void Start()
    {
        // Start runs after OnEnable, so both scores show 0 at the start of the match, whatever
        // GameManager holds.
        scoreA.SetNum(0);
        scoreB.SetNum(0);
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
        // Minutes above 9 match no segment case, so the minutes digit keeps its last value.
        mins.SetNum(GameManager.instance.clock.timeLeft.Minutes);
        secUnits.SetNum(GameManager.instance.clock.timeLeft.Seconds % 10);
        secDec.SetNum(GameManager.instance.clock.timeLeft.Seconds / 10);
    }
}
