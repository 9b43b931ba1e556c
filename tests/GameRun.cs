using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as a new user starts it: a fresh data folder, the game's static state as at
/// its first load, a seeded Random, the log captured, then the start's boot into MainMenu. Commands
/// are the ones a user types.
/// </summary>
public sealed class GameRun : IDisposable
{
	static List<KeyValuePair<FieldInfo, object>> initialStatics;

	public readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	public GameRun(int seed = 1, bool boot = true)
	{
		Directory.CreateDirectory(dataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		ResetStatics();
		UnityEngine.Random.InitState(seed);
		Console.SetOut(log);
		if (boot) Boot();
	}

	/// <summary>
	/// Boots from scene 0 and waits for MainMenu, as the start does.
	/// </summary>
	public void Boot()
	{
		Program.Boot();
		Do("wait 1");
	}

	/// <summary>
	/// A restart of the game on an earlier run's data: the statics as at a first load, then the boot.
	/// </summary>
	public static GameRun Restart(GameRun old, int seed = 1)
	{
		GameRun run = new GameRun(seed, false);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", old.dataDir);
		run.Boot();
		return run;
	}

	/// <summary>
	/// Puts every static field of the game back to its value at the first load, so no run sees
	/// another's events, caches or flags.
	/// </summary>
	static void ResetStatics()
	{
		Assembly game = typeof(GameManager).Assembly;
		if (initialStatics == null)
		{
			initialStatics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in game.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}
		foreach (KeyValuePair<FieldInfo, object> s in initialStatics) s.Key.SetValue(null, s.Value);
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands) Program.Command(c);
	}

	public string Log { get { return log.ToString(); } }

	/// <summary>
	/// Runs the game frame by frame until the condition holds, for at most that long; tells
	/// whether it came.
	/// </summary>
	public bool Until(Func<bool> done, float seconds)
	{
		float end = Time.time + seconds;
		while (!done() && Time.time < end) Do("wait 0.02");
		return done();
	}

	public void WaitFor(Func<bool> done, float seconds)
	{
		Assert.True(Until(done, seconds), "the awaited state did not come");
	}

	/// <summary>
	/// Opens a quick game from the menu, refusing the random-character offer.
	/// </summary>
	public void StartQuickGame()
	{
		Do("click PanelManager/main/PlayQuickGame", "click PanelManager/randomCharacter/cancelButton", "wait 1");
		Assert.Equal("GamePlay", Scene);
	}

	/// <summary>
	/// Plays as a user watching the field would, for at most that long or until the player has
	/// that many goals: runs to the ball, tackles a rival who holds it (key M), carries it up a wing
	/// and shoots at the far post, past the keeper, with a charged shot (holding M).
	/// </summary>
	public void Play(float seconds, int goals = int.MaxValue)
	{
		float end = Time.time + seconds;
		while (Time.time < end && GameManager.p1Goals < goals && !GameManager.endGame)
		{
			Vector3 me = BaseController.p1Instance.transform.position;
			Vector3 ball = BallController.instance.transform.position;
			BallController.states state = BallController.instance.currentState;
			if (state == BallController.states.player1)
			{
				float side = me.z >= 0 ? 4 : -4;
				if (me.x < 5.5f)
				{
					Steer(new Vector3(6.5f, 0, side) - me);
					Do("wait 0.1");
				}
				else
				{
					Steer(new Vector3(12.75f, 0, -side * 0.7f) - me);
					Do("wait 0.1", "key M down", "wait 0.3", "key M up", "wait 0.5");
				}
			}
			else
			{
				Steer(ball - me);
				Do("wait 0.1");
				if (state == BallController.states.player2 && BaseController.p1Instance.playerDistance < 3)
					Do("key M down", "wait 0.05", "key M up", "wait 0.05");
			}
		}
		Do("axis 0 0");
	}

	/// <summary>
	/// Goes for the ball and, when the rival holds it within reach, taps M to tackle, until a
	/// tackle lands.
	/// </summary>
	public void Tackle()
	{
		WaitFor(() =>
		{
			bool holding = BallController.instance.currentState == BallController.states.player1;
			Steer(holding ? Vector3.zero : BallController.instance.transform.position - BaseController.p1Instance.transform.position);
			if (BallController.instance.currentState == BallController.states.player2 && !BaseController.p2Instance.isStunned && !BaseController.p1Instance.isStunned && BaseController.p1Instance.canAttack)
				Do("key M down", "wait 0.02", "key M up", "wait 0.3");
			return BaseController.p2Instance.isStunned && !BaseController.p1Instance.isStunned;
		}, 60);
	}

	/// <summary>
	/// Tackles the rival and picks up the dropped ball, until the player holds it.
	/// </summary>
	public void TakeTheBall()
	{
		do Tackle();
		while (!Until(() =>
		{
			Steer(BallController.instance.transform.position - BaseController.p1Instance.transform.position);
			return BallController.instance.currentState == BallController.states.player1;
		}, 1));
	}

	/// <summary>
	/// Sets the axes towards a direction on the field.
	/// </summary>
	public void Steer(Vector3 d)
	{
		d.y = 0;
		d = d.normalized;
		Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "axis {0} {1}", d.x, d.z));
	}

	public string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

	public GameObject Find(string path) { return Program.Find(path); }

	public T Get<T>(string path) { GameObject go = Find(path); Assert.True(go != null, "no active object at " + path); return go.GetComponent<T>(); }

	public string Text(string path) { return Get<UnityEngine.UI.Text>(path).text; }

	public bool Active(string path) { return Find(path) != null; }

	/// <summary>
	/// Checks that no exception was logged during the run.
	/// </summary>
	public void AssertNoExceptions()
	{
		Assert.True(Engine.exceptions == 0, "exceptions were logged:\n" + Log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Engine.Reset();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}
}
