/*
 * Button handler that opens the random character offer in QuickGame mode; the game itself starts
 * when that panel closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayQuickGame : MonoBehaviour {

    Button button;

    void Awake () {
        button = GetComponent<Button>();
        button.onClick.AddListener(PlayGame);
    }

	void PlayGame () {
		PanelManager.ShowRandomCharacter(GameManager.modes.QuickGame);
        AnalyticsManager.instance.SendEvent("Menu","Game Mode","Quick Game");
    }
}
