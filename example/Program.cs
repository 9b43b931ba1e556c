// The start: does the engine's part. It registers the three scenes built in code, loads scene 0
// and reads typed commands, one a line, until the end of input:
//   click PATH         presses the Button or flips the Toggle on the active object at PATH
//   key NAME down|up   a key by its KeyCode name
//   axis H V           the Horizontal and Vertical axes, -1 to 1
//   wait SECONDS       runs the game that long
//   show               prints the scene's name, then each active Text as "path: text", each Button
//                      that can be pressed as "path: [button]" and each Toggle as "path: [on]/[off]"
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The cross-promotion sheet's url; unless WWW_REDIRECT says otherwise, the run reads the
	/// sample sheet beside the program, as no outside host is reachable.
	/// </summary>
	const string sheetUrl = "https://docs.google.com/spreadsheets/d/SHEET_ID/export?format=tsv&id=SHEET_ID&gid=0";

	/// <summary>
	/// The object last pressed, which the event system keeps as its selection.
	/// </summary>
	static GameObject selected;

	public static void Main()
	{
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}

	public static void Boot()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_REDIRECT")))
			Environment.SetEnvironmentVariable("WWW_REDIRECT", sheetUrl + " " + new Uri(Path.Combine(AppContext.BaseDirectory, "ads-sheet.tsv")).AbsoluteUri);
		Engine.Reset();
		Engine.RegisterScene("Initialize", Scenes.Initialize);
		Engine.RegisterScene("MainMenu", Scenes.MainMenu);
		Engine.RegisterScene("GamePlay", Scenes.GamePlay);
		Engine.LoadSceneNow(0);
	}

	public static void Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "click": Click(words.Length > 1 ? words[1] : string.Empty); break;
			case "key": Engine.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), words[2] == "down"); break;
			case "axis":
				Engine.SetAxis("Horizontal", float.Parse(words[1], CultureInfo.InvariantCulture));
				Engine.SetAxis("Vertical", float.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "show": Show(); break;
			default: Console.WriteLine("Unknown command: " + line); break;
		}
	}

	public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	/// <summary>
	/// The first active object whose path ends with the given names.
	/// </summary>
	public static GameObject Find(string path)
	{
		foreach (Transform t in Engine.Components<Transform>())
			if (t.gameObject.activeInHierarchy && ("/" + PathOf(t)).EndsWith("/" + path)) return t.gameObject;
		return null;
	}

	static void Click(string path)
	{
		GameObject go = Find(path);
		Button button = go == null ? null : go.GetComponent<Button>();
		Toggle toggle = go == null ? null : go.GetComponent<Toggle>();
		if ((button == null || !button.isActiveAndEnabled || !button.interactable) && (toggle == null || !toggle.isActiveAndEnabled))
		{
			Console.WriteLine("No active button at " + path);
			return;
		}
		EventTrigger trigger = go.GetComponent<EventTrigger>();
		if (trigger != null) trigger.Send(EventTriggerType.PointerEnter, selected);
		selected = go;
		if (button != null) button.onClick.Invoke();
		else toggle.isOn = !toggle.isOn;
	}

	static void Show()
	{
		Console.WriteLine(SceneManager.GetActiveScene().name);
		foreach (MonoBehaviour b in Engine.Components<MonoBehaviour>().Where(b => b.isActiveAndEnabled))
		{
			if (b is Text) Console.WriteLine(PathOf(b.transform) + ": " + ((Text)b).text.Replace("\n", "\\n"));
			else if (b is Button && ((Button)b).interactable) Console.WriteLine(PathOf(b.transform) + ": [button]");
			else if (b is Toggle) Console.WriteLine(PathOf(b.transform) + (((Toggle)b).isOn ? ": [on]" : ": [off]"));
		}
	}
}
