/*
 * While enabled, shows the outcome panel when TreeTournamentManager raises OnWin or OnLose, with
 * the playing tournament's icon and a victory or defeat animation. Its button claims the reward
 * only after a win, then resets the animation and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentResult : MonoBehaviour
{
    
    [Header("UI References")]
    public GameObject panel;
    public Image logo;
    public GameObject winMsg;
    public GameObject loseMsg;
    public Button button;
    public AnimController anim;

    private void Awake()
    {
        button.onClick.AddListener(ButtonAction);
    }

    private void OnEnable()
    {
        TreeTournamentManager.OnWin += SetWin;
        TreeTournamentManager.OnLose += SetLose;
    }
    private void OnDisable()
    {
        TreeTournamentManager.OnWin -= SetWin;
        TreeTournamentManager.OnLose -= SetLose;
    }

    private void SetSkin()
    {
        logo.sprite = GuiManager.tournaments[TournamentManager.currentTournamentPlaying].icon;
        panel.SetActive(true);
    }
    private void SetWin()
    {
        winMsg.SetActive(true);
        loseMsg.SetActive(false);

        SetSkin();
        anim.SetVictory();
    }
    private void SetLose()
    {
        winMsg.SetActive(false);
        loseMsg.SetActive(true);

        SetSkin();
        anim.SetDefeat();
    }

    private void ButtonAction()
    {
        // Claiming clears currentTournamentPlaying, so the logo must already be set, as SetSkin
        // does when the result arrives.
        if (winMsg.activeSelf)
            TournamentManager.GetTournamentReward();

        anim.SetIdle();
        panel.SetActive(false);
    }
}
