/*
 * Holds the match score, mode and end state as statics and broadcasts two events: OnGoal when a
 * goal counter rises, and OnEndGame with the winner when the clock's wait finishes. A goal
 * schedules Restart three seconds later, which repositions both players and the ball unless the
 * match has ended. The result is passed to the tournament or ranking code depending on
 * currentMode, and lifetime win, loss and draw counts are stored through SerializationManager.
 */
using UnityEngine.Advertisements;

using UnityEngine;

public class GameManager : MonoBehaviour {
	public delegate void EventHandlerInt(int i);

	public enum modes{
		QuickGame,
		Tournament,
		Multiplayer    
    }

	/// <summary>
	/// The end result as OnEndGame passes it: 0 draw, 1 the player wins, 2 the computer wins.
	/// </summary>
	public enum winners{
		Draw,
		Win,
		Lose
	}

	/// <summary>
	/// The scorer as OnGoal passes it.
	/// </summary>
	public enum OnGoalWho{
		PlayerA = 1,
		PlayerB = 2
	}
	public static GameManager instance;
	[HideInInspector]
	public ClockInGame clock;
	public static modes currentMode;
	public static readonly float maxPower = 40;
	public static readonly float minPower = 15;
	public static readonly float timeFactorPower = 75;
	public static readonly int coinsFactor = 10;
	public static bool endGame;
	public static int lastPlayerGoal;

	private static int p1GoalsR;
	private static int p2GoalsR;
	public static int winGames{
		get {return SerializationManager.ReadFileInt("winGames",0);}
		set {SerializationManager.SaveFile("winGames",value);}
    }

	public static int loseGames{
		get {return SerializationManager.ReadFileInt("loseGames",0);}
		set {SerializationManager.SaveFile("loseGames",value);}
    }

	public static int drawGames{
		get {return SerializationManager.ReadFileInt("drawGames",0);}
		set {SerializationManager.SaveFile("drawGames",value);}
    }

	public static int p1Goals{
        get { return p1GoalsR; }
        set {
			// Only an increase counts as a goal, so resetting to 0 in Init fires no event.
			bool scored = p1GoalsR < value;
			p1GoalsR = value;
			if(scored)
				NotifyGoal(1);
		}
    }

	public static int p2Goals{
		get { return p2GoalsR;}
		set {
			bool scored = p2GoalsR < value;
			p2GoalsR = value;
			if(scored)
				NotifyGoal(2);
		}
    }

    public static event EventHandlerInt OnGoal;
	private static void NotifyGoal (int player){
    if (OnGoal != null){
            OnGoal(player);
        }
    }

	public static event EventHandlerInt OnEndGame;
	private static void NotifyEndGame (int playerWinner){
    if (OnEndGame != null){
            OnEndGame(playerWinner);
        }
    }

	void Awake () {
		instance = this;
		// Awake runs before OnEnable, so clock is ready when OnEnable subscribes to it.
		clock = GetComponent<ClockInGame>();
		Init();
    }

	void OnEnable(){
		OnGoal += ReInit;
		clock.OnFinishWait += EndTime;
		OnEndGame += CheckTournament;
		OnEndGame += CheckMultiplayer;
    }

    void OnDisable(){
		// Without these removals, the static events would keep calling this instance after it is
		// disabled or destroyed.
		OnGoal -= ReInit;
		clock.OnFinishWait -= EndTime;
		OnEndGame -= CheckTournament;
		OnEndGame -= CheckMultiplayer;
    }

    public void Init(){
		p1Goals = 0;
		p2Goals = 0;
		endGame = false;
		GoalChecker.isGoal = false;
		lastPlayerGoal = 0;
    }

	public void ReInit(int p){
		lastPlayerGoal = p;
		if(endGame)
			return;

		Invoke("Restart",3);
	}

	public void Restart(){
		if(endGame)
			return;

		BaseController.p1Instance.ReposPlayer();
		BaseController.p2Instance.ReposPlayer();
		GoalChecker.isGoal = false;
		// The ball restarts toward the side that conceded: a player 1 goal calls ReposBall(2), and
		// with no scorer recorded the default call is used.
		if(lastPlayerGoal == 0)
			BallController.instance.ReposBall();
		else if(lastPlayerGoal == 1)
			BallController.instance.ReposBall(2);
		else
			BallController.instance.ReposBall(1);
    }

	private void EndTime(){
		endGame = true;
		if(p1Goals > p2Goals)
			NotifyEndGame(1);
		else if(p1Goals < p2Goals)
			NotifyEndGame(2);
		else
			NotifyEndGame(0);

    }

	private void CheckTournament(int winner){
		if(currentMode != modes.Tournament)
			return;
		
		// A draw (0) leaves the tournament unchanged.
		if(winner == 1)
			TreeTournamentManager.WinCombat();
		if(winner == 2)
			TreeTournamentManager.LoseCombat();
	}

	private void CheckMultiplayer(int winner){
		if(currentMode != modes.Multiplayer)
			return;
		
		// A win, a draw and a loss map to 3, 1 and 0.
		if(winner == 2)
			RankManager.EndGame(0);
		if(winner == 1)
			RankManager.EndGame(3);
		if(winner == 0)
			RankManager.EndGame(1);
	}
}
