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
