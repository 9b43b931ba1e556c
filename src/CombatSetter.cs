/*
 * Fills the two sides of a match card with a label and an icon for each player number, given as
 * two ints or taken from a CombatData.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatSetter : MonoBehaviour
{
    [Header("Setup")]
    public int playerA = 0;
    public int playerB = 0;

    [Header("UI References")]
    public Image iconA;
    public Image iconB;
    public Text labelA;
    public Text labelB;

    public void SetPlayers(int a, int b)
    {
        playerA = a;
        playerB = b;

        // Numbers of 0 or below show "?" and others show "P" plus the number, so SetPlayers(1, 3)
        // gives "P1" and "P3".
        labelA.text = playerA <= 0 ? "?" : "P" + playerA;
        labelB.text = playerB <= 0 ? "?" : "P" + playerB;

        // Only player 1 loads the "player" sprite; any other number, 0 included, loads "cpu".
        iconA.sprite = Resources.Load<Sprite>("UI References/" + (playerA == 1 ? "player" : "cpu"));
        iconB.sprite = Resources.Load<Sprite>("UI References/" + (playerB == 1 ? "player" : "cpu"));
    }

    public void SetPlayers(TreeTournamentManager.CombatData combatData)
    {
        // A null combat shows as two unknown sides with cpu icons.
        if (combatData == null)
        {
            SetPlayers(0, 0);
            return;
        }

        SetPlayers(combatData.playerA, combatData.playerB);
    }
}
