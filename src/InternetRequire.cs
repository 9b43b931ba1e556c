/*
 * In multiplayer mode, checks network reachability every checkTime seconds and shows internetPanel
 * while no network is reachable, hiding it again when the network returns.
 */
using UnityEngine;
using System.Collections;

public class InternetRequire : MonoBehaviour
{
    public GameObject internetPanel;
    public float checkTime = 5f;

    void Start()
    {
        if (GameManager.currentMode == GameManager.modes.Multiplayer)
            StartCoroutine(CheckInternet());
    }

    void OnDisable()
    {
        // Start runs only once, so the polling does not resume if the component is enabled again.
        StopAllCoroutines();
    }

    IEnumerator CheckInternet ()
    {
        while (true)
        {
            yield return new WaitForSeconds(checkTime);

            internetPanel.SetActive(!CheckInternetConnection());
        }
    }

    bool CheckInternetConnection()
    {
        // Unity's reachability value only reports a network type; it does not prove that a server
        // can be reached.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
