/*
 * On enable, shows the roulette alert when a spin or a ticket purchase is possible, and keeps its
 * label in step with the ticket count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowRouletteAlert : MonoBehaviour {

	public GameObject alert;
	public int priceToShowOffer = 2000;
    public Text label;

	void OnEnable () {
		ShowAlert ();
        SetSkin();
        GuiManager.OnChangeTickets += SetSkin;
	}

    void OnDisable () {
        GuiManager.OnChangeTickets -= SetSkin;
    }

	void ShowAlert () {
		alert.SetActive (GuiManager.tickets > 0 || GuiManager.coins >= priceToShowOffer);
	}

    void SetSkin () {
        // Example: 0 tickets shows "!", and 3 tickets show "3".
        label.text = GuiManager.tickets <= 0 ? "!" : GuiManager.tickets.ToString();
    }
}
