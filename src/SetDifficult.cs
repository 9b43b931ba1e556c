using UnityEngine;

/// <summary>
/// On enable, sets the shared static difficulty from the current game mode: quick games are easy,
/// tournaments use the playing tournament's setting, and multiplayer uses the current rank's.
/// </summary>
public class SetDifficult : MonoBehaviour
{
    public enum  difficulties { easy, normal, hard}
    public static difficulties difficulty;
    CharacterNavigation nav;

    void OnEnable()
    {
        SetDifficulty();
    }

    void SetDifficulty()
    {
        // Modes not listed keep the previous difficulty, which starts as easy, the enum's first
        // member.
        switch (GameManager.currentMode)
        {
            case GameManager.modes.QuickGame:
                difficulty = difficulties.easy;
                break;

            case GameManager.modes.Tournament:
                difficulty = GuiManager.tournaments[TournamentManager.currentTournamentPlaying].difficulty;
                break;

            case GameManager.modes.Multiplayer:
                difficulty = RankManager.GetCurrentRank().difficulty;
                break;
        }
    }
}
