/*
 * Shows the end-of-match result and handles the pause and navigation buttons. While enabled it
 * listens to GameManager.OnEndGame. ShowResult turns on the goal effects unless the player lost,
 * then calls ShowWin, ShowDraw or ShowLose 1.5 seconds later. Each of those shows its panel, adds
 * one to a static GameManager counter, submits that counter to a leaderboard and sends an
 * analytics event. The button handlers load scenes or change Time.timeScale, and every scene load
 * here is paired with resetting Time.timeScale to 1 so a paused game does not stay frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndPanel : MonoBehaviour
{
    [Header("UI References")]
    public GameObject panelWin;
    public GameObject panelLose;
    public GameObject panelDraw;
    public GameObject panelPause;
    public Text coinsRewards;

    void OnEnable()
    {
        // GameManager.OnEndGame is reached through the class, so the subscription is removed in
        // OnDisable; otherwise a disabled or destroyed panel would still receive end-game
        // callbacks.
        GameManager.OnEndGame += ShowResult;
    }

    void OnDisable()
    {
        GameManager.OnEndGame -= ShowResult;
    }

    void ShowResult(int winner)
    {
        // The goal and confetti effects play for both a win and a draw.
        if (winner != (int)GameManager.winners.Lose)
        {
            FxGoal.instance.fxA.SetActive(true);
            FxGoal.instance.fxB.SetActive(true);
            FxGoal.instance.confeti.SetActive(true);
        }

        switch (winner)
        {
            case (int)GameManager.winners.Draw:
                // Invoke finds the method by its name string, so renaming ShowDraw, ShowWin or
                // ShowLose stops the panel from appearing without any compile error.
                Invoke("ShowDraw", 1.5f);
                break;
            case (int)GameManager.winners.Win:
                Invoke("ShowWin", 1.5f);
                break;
            case (int)GameManager.winners.Lose:
                Invoke("ShowLose", 1.5f);
                break;
        }
    }

    void ShowWin()
    {
        // The reward is coinsFactor times the player's goals. For example, a factor of 10 and 3
        // goals gives 30 and the label "+30".
        var coins = GameManager.coinsFactor * GameManager.p1Goals;
        coinsRewards.text = "+" + coins;
        // The reward label's parent is shown only in QuickGame, but the coins are added to
        // GuiManager.coins in every mode.
        coinsRewards.transform.parent.gameObject.SetActive(GameManager.currentMode == GameManager.modes.QuickGame);
        GuiManager.coins += coins;
        panelWin.SetActive(true);
        GameManager.winGames++;

        // The cumulative win count is submitted as the score, not the goals of this match.
        GameServicesManager.instance.SubmitScore("Rank", GameManager.winGames);

        // An achievement is reported only for a tournament win in phase 3. Tournament indexes
        // other than 0 to 3 report nothing.
        if (GameManager.currentMode == GameManager.modes.Tournament && TreeTournamentManager.currentPhase == 3)
        {
            switch (TournamentManager.currentTournamentPlaying)
            {
                case 0:
                    GameServicesManager.instance.ReportAchievement("Amateur");
                    break;
                case 1:
                    GameServicesManager.instance.ReportAchievement("Challenge");
                    break;
                case 2:
                    GameServicesManager.instance.ReportAchievement("Stars");
                    break;
                case 3:
                    GameServicesManager.instance.ReportAchievement("SuperStars");
                    break;                                      
            }
        }

        AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "End Game", "Win", -1);
    }

    void ShowDraw()
    {
        panelDraw.SetActive(true);
        GameManager.drawGames++;

        GameServicesManager.instance.SubmitScore("RankDraw", GameManager.drawGames);

        AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "End Game", "Draw", -1);
    }

    void ShowLose()
    {
        panelLose.SetActive(true);
        GameManager.loseGames++;

        GameServicesManager.instance.SubmitScore("RankLost", GameManager.loseGames);

        AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "End Game", "Lose", -1);
    }

    public void Retry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // SceneManager.LoadScene finishes at the end of the frame, so this reset and the analytics
        // call still run in the current scene.
        Time.timeScale = 1;
        AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "InGame Panel", "Retry", -1);
    }

    public void Continue()
    {
        if (GameManager.currentMode == GameManager.modes.Tournament)
        {
            Menu();
        }
        else
        {
            // The integer Random.Range excludes its maximum, so this picks a stadium from 0 to 3.
            StadioSetter.currentStadio = Random.Range(0, 4);

            // The CPU gets a new, empty customization for the next match, while the player's
            // customization is kept.
            CpuSkinSetter.custom = new SkinSetterBase.CustomizeData();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        Time.timeScale = 1;
        AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "InGame Panel", "Continue", -1);
    }

    public void Menu()
    {
        // Both customizations are cleared so that the menu starts without match skins.
        PlayerSkinSetter.custom = null;
        CpuSkinSetter.custom = null;
        SceneManager.LoadScene("MainMenu");
        Time.timeScale = 1;
        AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "InGame Panel", "Menu", -1);

        // Time left on the clock means the match was abandoned. This check reads the current
        // scene's GameManager because the menu scene has not loaded yet.
        if (GameManager.instance.clock.timeLeft > System.TimeSpan.Zero)
            AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "End Game", "Incomplete", -1);
    }

    public void Pause()
    {
        // In Multiplayer the pause panel stays hidden, but time is still slowed.
        panelPause.SetActive(GameManager.currentMode != GameManager.modes.Multiplayer);
        // A near-zero scale is used rather than 0, so scaled time still advances very slowly.
        Time.timeScale = 0.000001f;
        AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "InGame Panel", "Pause", -1);
    }

    public void Return()
    {
        Time.timeScale = 1;
        panelPause.SetActive(false);
        AnalyticsManager.instance.SendEvent(GameManager.currentMode.ToString(), "InGame Panel", "Return", -1);
    }

    /// <summary>
    /// StopTime and PlayTime only change the time scale, with no panel or analytics.
    /// </summary>
    public void StopTime()
    {
        Time.timeScale = 0.000001f;
    }

    public void PlayTime()
    {
        Time.timeScale = 1f;
    }
}
