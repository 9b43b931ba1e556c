/*
 * Runs a pretend opponent search before a multiplayer match. PlayMultiplayer shows the search
 * panel with the local name and builds a shuffled pool of RivalNameManager.nicks plus the names
 * from FakeMultiplayerManager. A coroutine then shows 20 names with random CPU skins, 0.15 seconds
 * apart, and settles on RivalNameManager.currentName. It hides the cancel button and calls
 * PanelManager.instance.PlayMultiplayer half a second later. CancelMultiplayer stops that
 * coroutine and closes the panel, so the match does not start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using EasyMobile;

public class MultiplayerManager : MonoBehaviour
{
    [Header("UI References")]
    public GameObject multiplayerPanel;
    public GameObject noInternetPanel;
    public Text playerNameText;
    public Text opponentNameText;
    public CpuSkinSetter cpuSkin;

    public Button cancelButton;

    List<string> currentOpponentList;

    private void Awake()
    {
        cancelButton.onClick.AddListener(CancelMultiplayer);
    }

    public void PlayMultiplayer ()
    {
        SetSkin();

        AnalyticsManager.instance.SendEvent("Menu", "Game Mode", "Multiplayer Available", -1);
    }

    public void CancelMultiplayer()
    {
        StopAllCoroutines();
        multiplayerPanel.SetActive(false);
    }

    void SetSkin ()
    {
        playerNameText.text = GameServices.LocalUser == null ? "YOU" : GameServices.LocalUser.userName;

        multiplayerPanel.SetActive(true);

        // The list is copied so that shuffling does not reorder RivalNameManager.nicks.
        currentOpponentList = new List<string>(RivalNameManager.nicks);

        if (FakeMultiplayerManager.instance.opponents != null && FakeMultiplayerManager.instance.opponents.Count > 0)
            currentOpponentList.AddRange(FakeMultiplayerManager.instance.opponents);

        Shuffle(currentOpponentList);

        StartCoroutine(ShowNames());
    }

    IEnumerator ShowNames ()
    {
        // Indexes 0 to 19 are read, so the pool needs at least 20 names or an out-of-range
        // exception ends the search.
        for (int i = 0; i < 20; i++)
        {
            opponentNameText.text = currentOpponentList[i];
            SetRandomSkin();
            yield return new WaitForSeconds(0.15f);
        }

        // The name shown at the end is always the name already chosen by RivalNameManager,
        // whatever was shuffled.
        opponentNameText.text = RivalNameManager.currentName;
        SetRandomSkin();
        yield return new WaitForEndOfFrame();

        cancelButton.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        PanelManager.instance.PlayMultiplayer();
    }

    void SetRandomSkin ()
    {
        // A new CustomizeData is assigned before each random skin is applied.
        CpuSkinSetter.custom = new SkinSetterBase.CustomizeData();
        cpuSkin.SetRandomSkin();
    }

    public bool CheckInternetConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// Swaps each position with a random index from the whole list. An empty list is left as it is.
    /// </summary>
    public static void Shuffle<T>(List<T> list)  
        {
        int n = list.Count;
        for (int i = 0; i < n; i++)
        {
            int r = UnityEngine.Random.Range(0, n);
            T t = list[i];
            list[i] = list[r];
            list[r] = t;
        }
    }
}
