/*
 * Hides its GameObject whenever it is enabled during tournament mode.
 */
using UnityEngine;

public class DisableInTournament : MonoBehaviour
{
    private void OnEnable()
    {
        if (GameManager.currentMode == GameManager.modes.Tournament)
            gameObject.SetActive(false);
    }
}
