/*
 * Shows the score as "p1 - p2" in a Text component, for example "2 - 1". It refreshes on enable
 * and after every goal, whichever side scored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreSetter : MonoBehaviour
{
    private Text myText;

    void Awake ()
    {
        myText = GetComponent<Text>();
    }

    void OnEnable()
    {
        SetSkin();
        GameManager.OnGoal += SetSkin;
    }

    void OnDisable()
    {
        GameManager.OnGoal -= SetSkin;
    }

    void SetSkin(int p = 0)
    {
        myText.text = GameManager.p1Goals + " - " + GameManager.p2Goals;
    }
}
