/*
 * Button handler that logs a declined power-boost offer for the current mode and hides this
 * object.
 */
using UnityEngine;

public class NoThanksPowerBoost : MonoBehaviour
{
    public void NoThanks ()
    {
        AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "No Thanks Power Boost", string.Empty, -1);
        gameObject.SetActive(false);
    }
}
