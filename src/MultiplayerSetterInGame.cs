/*
 * At Awake, shows the in-match name panel only in multiplayer, with the local user's name
 * ("Unknown" when there is no local user) and RivalNameManager's chosen rival; in other modes the
 * panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class MultiplayerSetterInGame : MonoBehaviour
{
    [Header("UI References")]
    public GameObject multiplayerPanel;
    public Text playerNameA;
    public Text playerNameB;

    void Awake ()
    {
        SetSkin();
    }

    void SetSkin ()
    {
        if (GameManager.currentMode != GameManager.modes.Multiplayer)
        {
            multiplayerPanel.SetActive(false);
            return;
        }

        playerNameA.text = GameServices.LocalUser == null ? "Unknown" : GameServices.LocalUser.userName;
        playerNameB.text = RivalNameManager.currentName;

        multiplayerPanel.SetActive(true);
    }
}
