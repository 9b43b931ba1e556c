/*
 * Shows the ticket count on a Text and refreshes it on GuiManager.OnChangeTickets while enabled.
 * With spinAnim set, it also loops a blinking buy or play prompt that alternates with the bare
 * count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TicketSetter : MonoBehaviour
{
    private Text label;
    public string prefix = string.Empty;
    public bool spinAnim = false;

    private void Awake()
    {
        label = GetComponent<Text>();
    }

    private void OnEnable()
    {
        SetSkin();
        GuiManager.OnChangeTickets += SetSkin;

        if (spinAnim)
            StartCoroutine(ChangeLabel());
    }

    private void OnDisable()
    {
        GuiManager.OnChangeTickets -= SetSkin;
        StopAllCoroutines();
    }

    private void SetSkin()
    {
        label.text = prefix + GuiManager.tickets;
    }

    IEnumerator ChangeLabel()
    {
        // spinAnim is checked once per cycle, so clearing it stops the loop only after the current
        // 3.75 s pass. Each pass shows the prompt three times for 0.5 s with 0.25 s blanks, waits
        // 0.5 s, then shows the count for 1 s.
        while (spinAnim)
        {
            label.text = GuiManager.tickets <= 0 ? "BUY\nTICKETS" : "PRESS\nHERE";
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(0.5f);
                label.text = string.Empty;
                yield return new WaitForSeconds(0.25f);
                label.text = GuiManager.tickets <= 0 ? "BUY\nTICKETS" : "PRESS\nHERE";
            }
            yield return new WaitForSeconds(0.5f);
            label.text = GuiManager.tickets.ToString();
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForEndOfFrame();
    }
}
