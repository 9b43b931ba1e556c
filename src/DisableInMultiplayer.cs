/*
 * Hides its GameObject whenever it is enabled during multiplayer mode.
 */
using UnityEngine;

public class DisableInMultiplayer : MonoBehaviour
{


    private void OnEnable()
    {
        if (GameManager.currentMode == GameManager.modes.Multiplayer)
            gameObject.SetActive(false);
    }
}
