/*
 * Runs an eight-entrant knockout bracket in which entrant 1 is the player: four first-round
 * matches, two semi-finals and a final. Each match's entrants and winner are saved in
 * SerializationManager under keys built from phase and match number, alongside the persisted
 * currentPhase. The static lists only wrap those keys, so a bracket survives reloads. OnEnable
 * rebuilds the wrappers and calls CheckTournamentStep, which starts, advances or ends the bracket
 * from saved results. WinCombat and LoseCombat record the player's result, and RetryCombat replays
 * it; matches without the player are settled at random.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TreeTournamentManager : MonoBehaviour
{
    public delegate void EventHandler();

    /// <summary>
    /// One-shot inspector toggles that force a win or loss of the current match or rerun the step
    /// check; each clears itself when used.
    /// </summary>
    [Header("Test")]
    public bool winCurrent = false;
    public bool loseCurrent = false;
    public bool refresh = false;

    [Header("UI References")]
    public Image logo;
    public List<CombatSetter> phase1UI;
    public List<CombatSetter> phase2UI;
    public CombatSetter phase3UI;
    public Button buttonPlay;

    [System.Serializable]
    public class CombatData
    {
        public int phaseId;
        public int combatId;

        /// <summary>
        /// This constructor writes both entrants to storage; the two-argument one writes nothing
        /// and only points at saved values.
        /// </summary>
        public CombatData(int phase, int combat, int a, int b)
        {
            phaseId = phase;
            combatId = combat;
            playerA = a;
            playerB = b;
        }

        public CombatData(int phase, int combat)
        {
            phaseId = phase;
            combatId = combat;
        }

        public int playerA {
            get { return SerializationManager.ReadFileInt("cd_PlayerA" + phaseId + "-" + combatId, 0); }
            set { SerializationManager.SaveFile("cd_PlayerA" + phaseId + "-" + combatId, value); }
        }
        public int playerB
        {
            get { return SerializationManager.ReadFileInt("cd_PlayerB" + phaseId + "-" + combatId, 0); }
            set { SerializationManager.SaveFile("cd_PlayerB" + phaseId + "-" + combatId, value); }
        }
        /// <summary>
        /// Holds the winning entrant's number; 0, the default, means undecided.
        /// </summary>
        public int winner
        {
            get { return SerializationManager.ReadFileInt("cd_Winner" + phaseId + "-" + combatId, 0); }
            set { SerializationManager.SaveFile("cd_Winner" + phaseId + "-" + combatId, value); }
        }

        /// <summary>
        /// Settles an undecided match by a coin flip and saves the result. Random.Range(0, 2)
        /// yields 0 or 1, picking playerB on 0 and playerA on 1. A decided match keeps its stored
        /// winner.
        /// </summary>
        public int GetWinner()
        {
            if (winner <= 0)
            {
                winner = Random.Range(0, 2) <= 0 ? playerB : playerA;
            }
            return winner;
        }

        public void SetWinner(int player)
        {
            winner = player;
        }

    }

    public static List<CombatData> phase1;
    public static List<CombatData> phase2;
    public static CombatData phase3;
    public static CombatData currentCombat;

    public static int currentPhase
    {
        // Defaults to 4, the finished state, so with nothing saved no phase branch of
        // CheckTournamentStep runs; 0 asks for a new bracket.
        get { return SerializationManager.ReadFileInt("currentPhase", 4); }
        set { SerializationManager.SaveFile("currentPhase", value); }
    }

    private void Update()
    {
        if (winCurrent)
        {
            winCurrent = false;
            currentCombat.winner = 1;
        }
        if (loseCurrent)
        {
            loseCurrent = false;
            currentCombat.winner = currentCombat.playerA == 1 ? currentCombat.playerB : currentCombat.playerA;
        }

        if (refresh)
        {
            refresh = false;
            CheckTournamentStep();
        }
            
    }

    public static event EventHandler OnWin;
    public static void NotifyWin()
    {
        if (OnWin != null)
            OnWin();
    }
    public static event EventHandler OnLose;
    public static void NotifyLose()
    {
        if (OnLose != null)
            OnLose();
    }



    private void Awake()
    {
        buttonPlay.onClick.AddListener(PlayCurrentCombat);
    }

    private void OnEnable()
    {
        ReadData();
        CheckTournamentStep();
    }



    public void CreateTournamentPhase1()
    {

        // Entrants are drawn without replacement, two per match, so each number 1 to 8 lands in
        // exactly one first-round slot and the player always has a match.
        List<int> champions = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8 };

        currentPhase = 1;
        phase1 = new List<CombatData>();
        // Later rounds are reset to empty entrants and no winner, since their storage keys are
        // shared with any earlier bracket.
        phase2 = new List<CombatData>() { new CombatData(2, 0, 0, 0), new CombatData(2, 1, 0, 0) };
        phase3 = new CombatData(3, 0, 0, 0);
        phase2[0].winner = phase2[1].winner = phase3.winner = 0;

        for (int i = 0; i < 4; i++)
        {
            int p1 = Random.Range(0, champions.Count);
            int p1Value = champions[p1];
            champions.RemoveAt(p1);

            int p2 = Random.Range(0, champions.Count);
            int p2ChampValue = champions[p2];
            champions.RemoveAt(p2);

            CombatData combat = new CombatData(currentPhase, i, p1Value, p2ChampValue);
            combat.winner = 0;
            phase1.Add(combat);
        }

        SetSkin();
    }
    public void CreateTournamentPhase2()
    {
        currentPhase = 2;
        phase2 = new List<CombatData>();
        phase3 = null;

        // Pairs the winners of matches 0 and 1, then 2 and 3; GetWinner settles any of those still
        // undecided.
        CombatData combatP1 = new CombatData(currentPhase, 0, phase1[0].GetWinner(), phase1[1].GetWinner());
        combatP1.winner = 0;
        CombatData combatP2 = new CombatData(currentPhase, 1, phase1[2].GetWinner(), phase1[3].GetWinner());
        combatP2.winner = 0;

        phase2.Add(combatP1);
        phase2.Add(combatP2);
        SetSkin();
    }
    public void CreateTournamentPhase3()
    {
        currentPhase = 3;
        CombatData combatP1 = new CombatData(currentPhase, 0, phase2[0].GetWinner(), phase2[1].GetWinner());
        combatP1.winner = 0;
        phase3 = combatP1;
        SetSkin();
    }

    /// <summary>
    /// The phase checks are separate ifs, not else-ifs, so one call can cascade. Creating phase 1
    /// at phase 0 lets the phase 1 branch pick the player's new match, and a win that builds the
    /// next round lets that round's branch set currentCombat at once. Phase 4 matches no branch.
    /// </summary>
    private void CheckTournamentStep()
    {
        if (currentPhase == 0)
        {
            CreateTournamentPhase1();
        }
        if (currentPhase == 1)
        {
            CombatData combat = GetPlayerCombatInPhase(phase1);
            if (combat.winner == 0)
                currentCombat = combat;
            else if (combat.winner != 0)
            {
                if (combat.winner == 1)
                {
                    CreateTournamentPhase2();
                }
                else
                {
                    // The lost match stays current, so the retry panel can replay it after a
                    // restart.
                    currentCombat = combat;
                    PreLoseTournament();
                }

            }
        }
        if (currentPhase == 2)
        {
            CombatData combat = GetPlayerCombatInPhase(phase2);
            // No match of the player's: the player is out and the rest of the bracket is played out.
            if (combat == null)
                LoseTournament();
            else if (combat.winner == 0)
                currentCombat = combat;
            else if (combat.winner != 0)
            {
                if (combat.winner == 1)
                {
                    CreateTournamentPhase3();
                }
                else
                {
                    currentCombat = combat;
                    PreLoseTournament();
                }
            }
                
        }
        if (currentPhase == 3)
        {
            CombatData combat = GetPlayerCombatInPhase(new List<CombatData>() { phase3 });
            if (combat == null)
                LoseTournament();
            else if (combat.winner == 0)
                currentCombat = combat;
            else if (combat.winner != 0)
            {
                if (combat.winner == 1)
                {
                    WinTournament();
                }
                else
                {
                    currentCombat = combat;
                    PreLoseTournament();
                }
            }
                
        }

        SetSkin();
    }

    /// <summary>
    /// Returns the first match in which entrant 1 plays, or null once the player is out of that
    /// round.
    /// </summary>
    private CombatData GetPlayerCombatInPhase(List<CombatData> phase)
    {
        CombatData current = null;

        foreach (CombatData item in phase)
        {
            if (item.playerA == 1 || item.playerB == 1)
            {
                current = item;
                break;
            }
        }

        return current;
    }



    public void RetryCombat()
    {
        // Clearing the winner makes the match undecided again, so the step check treats it as
        // current.
        currentCombat.winner = 0;
        PlayCurrentCombat();
    }

    public static void WinCombat()
    {
        currentCombat.winner = 1;
    }
    public static void LoseCombat()
    {
        // Gives the match to the opponent: with playerA 3 and playerB 1 the winner becomes 3.
        currentCombat.winner = currentCombat.playerA == 1 ? currentCombat.playerB : currentCombat.playerA;
    }

    private void UnlockNextTournament()
    {
        // Unlocks the tournament after the one just won; index 3 or higher unlocks nothing.
        switch (TournamentManager.currentTournamentPlaying)
        {
            case 0:
                GuiManager.tournaments[1].unlock = true;
                break;
            case 1:
                GuiManager.tournaments[2].unlock = true;
                break;
            case 2:
                GuiManager.tournaments[3].unlock = true;
                break;
            default:
                break;
        }
    }


    public void WinTournament()
    {
        // 4 marks the bracket finished, so reopening the panel runs no phase branch until
        // InitTournament resets the phase.
        currentPhase = 4;
        UnlockNextTournament();

        NotifyWin();
        PanelManager.ShowTournament();

        // currentTournamentPlaying is still set here; it is cleared only when the reward is
        // claimed.
        AnalyticsManager.instance.SendEvent("Tournament", GuiManager.tournaments[TournamentManager.currentTournamentPlaying].tournamentName, "Win");
        AnalyticsManager.instance.SendEvent("Tournament", "Global", "Win");
    }
    public void PreLoseTournament()
    {
        PanelManager.ShowRetryTournament();
    }
    public void LoseTournament()
    {
        // Plays the rest of the bracket out in 0.5 s steps, building each remaining round and
        // settling the final before CallLose; from phase 1 the loss is announced after 2 s.
        if (currentPhase == 1)
        {
            // Invoke calls by method name, so these strings must follow any rename of the methods.
            Invoke("CreateTournamentPhase2", 0.5f);
            Invoke("CreateTournamentPhase3", 1f);
            Invoke("EndPhase3", 1.5f);
            Invoke("CallLose", 2f);
        }
        if (currentPhase == 2)
        {
            Invoke("CreateTournamentPhase3", 0.5f);
            Invoke("EndPhase3", 1f);
            Invoke("CallLose", 1.5f);
        }
        if (currentPhase == 3)
        {
            Invoke("EndPhase3", 0.5f);
            Invoke("CallLose", 1f);
        }

        AnalyticsManager.instance.SendEvent("Tournament", GuiManager.tournaments[TournamentManager.currentTournamentPlaying].tournamentName, "Lose");
        AnalyticsManager.instance.SendEvent("Tournament", "Global", "Lose");
    }

    private void CallLose()
    {
        currentPhase = 4;

        NotifyLose();
        PanelManager.ShowTournament();
    }
    private void EndPhase3()
    {
        // Settles the final at random unless a winner is already stored.
        phase3.GetWinner();
        SetSkin();
    }



    private void SetSkin()
    {
        logo.sprite = GuiManager.tournaments[TournamentManager.currentTournamentPlaying].icon;

        // The UI lists index the phase lists in parallel, so phase1UI may hold at most four
        // entries and phase2UI two.
        for (int i = 0; i < phase1UI.Count; i++)
        {
            phase1UI[i].SetPlayers(phase1[i]);
        }
        for (int i = 0; i < phase2UI.Count; i++)
        {
            phase2UI[i].SetPlayers(phase2[i]);
        }

        phase3UI.SetPlayers(phase3);

        // Play is offered only while the player has an undecided match.
        buttonPlay.gameObject.SetActive(!(currentCombat == null) && currentCombat.winner == 0);
    }


    /// <summary>
    /// Wraps the saved keys without writing them, so stored entrants and winners survive
    /// re-enabling the panel; CheckTournamentStep needs these lists in place.
    /// </summary>
    private void ReadData()
    {
        phase1 = new List<CombatData>();
        for (int i = 0; i < 4; i++)
        {
            phase1.Add(new CombatData(1, i));
        }

        phase2 = new List<CombatData>();
        for (int i = 0; i < 2; i++)
            phase2.Add(new CombatData(2, i));

        phase3 = new CombatData(3, 0);
    }

    private void PlayCurrentCombat()
    {
        PanelManager.ShowRandomCharacter(GameManager.modes.Tournament);
    }
}
