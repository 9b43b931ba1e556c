/*
 * Shows a charging ring while the player holds a shot. Progress is the time since player.pressTime
 * divided by the full charge time, and the fill colour blends from green to red. The ring is
 * hidden when pressTime is 0 or less, or when the Shot reward flag is set.
 */
using UnityEngine;
using Werewolf.StatusIndicators.Components;

public class PowerIndicatorSetter : MonoBehaviour
{
    public StatusIndicator status;
    private Material statusMat;
    private PlayerController player;
    /// <summary>
    /// Time to full charge. For example, maxPower 10 and timeFactorPower 5 give 2 seconds. The
    /// value is computed when the component is created, so later changes to those values do not
    /// affect it.
    /// </summary>
    private float totalTime = GameManager.maxPower / GameManager.timeFactorPower;

    void Awake ()
    {
        player = GetComponent<PlayerController>();
        statusMat = status.GetComponent<Projector>().material;
    }

    void Update ()
    {
        // While the Shot boost is active, the ring stays hidden.
        if (StatRewardSetter.getShot)
        {
            if (status.gameObject.activeSelf)
                status.gameObject.SetActive(false);
            return;
        }

        if (player.pressTime <= 0)
        {
            status.gameObject.SetActive(false);
            return;
        }

        if (!status.gameObject.activeSelf) status.gameObject.SetActive(true);

        var currentTime = Time.time - player.pressTime;
        // The ratio is not clamped and can go above 1 after a long press; Color.Lerp clamps its
        // parameter, so the colour stays red.
        var p = currentTime / totalTime;

        status.Progress = p;
        Color c = Color.Lerp(Color.green, Color.red, p);
        statusMat.SetColor("_FillColor", c);
    }
}
