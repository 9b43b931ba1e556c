/*
 * Checks the match's displays against the game's own state in a quick game. Play starts every test
 * the same way: it turns down the random character offer and waits until the GamePlay scene runs.
 * Two readers then turn each display into text. Flip reads the mesh names on a flip display's new
 * faces, and Segments reads the lit segments of a seven-segment display. Each is compared with the
 * score, with GameManager's clock or with the digits table. Other tests check the start count, the
 * beep and whistle lines in the log, and the screenshot PNGs in the run's data directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The match's displays, the countdown sounds and the screenshot key, in a quick game.
/// </summary>
public class DisplayTests
{
	/// <summary>
	/// Lit segments of a seven-segment digit, in the order top, mid, bot, leftTop, rightTop,
	/// leftBot, rightBot.
	/// </summary>
	static readonly string[] digits = { "1011111", "0000101", "1110110", "1110101", "0101101", "1111001", "1111011", "1000101", "1111111", "1111101" };

	/// <summary>
	/// Cancelling the random character offer starts the match with the player's own look; one
	/// second later the GamePlay scene must be running.
	/// </summary>
	static GameRun Play()
	{
		GameRun run = new GameRun();
		run.Do("click PanelManager/main/PlayQuickGame", "click PanelManager/randomCharacter/cancelButton", "wait 1");
		Assert.Equal("GamePlay", run.Scene);
		return run;
	}

	/// <summary>
	/// The digit on a flip display's new faces.
	/// </summary>
	static string Flip(GameRun run, string name)
	{
		NumScoreAnim d = run.Get<NumScoreAnim>("ScoreController/" + name);
		// The bottom face's mesh must carry the top face's name with "top" swapped for "bot", so
		// both halves of the flip show the same digit.
		Assert.Equal(d.newTop.GetComponent<MeshFilter>().mesh.name.Replace("top", "bot"), d.newBot.GetComponent<MeshFilter>().mesh.name);
		// The returned text is whatever remains of the top mesh name once "top" is taken out; the
		// tests compare it with a digit.
		return d.newTop.GetComponent<MeshFilter>().mesh.name.Replace("top", "");
	}

	static string Segments(GameRun run, string name)
	{
		NumScoreAnim2 d = run.Get<NumScoreAnim2>("ScoreController2/" + name);
		// Builds a seven-character string of 1 and 0, in the same segment order as the digits
		// table, so it can be compared with an entry directly.
		return string.Concat(new[] { d.top, d.mid, d.bot, d.leftTop, d.rightTop, d.leftBot, d.rightBot }.Select(s => s.activeSelf ? "1" : "0"));
	}

	/// <summary>
	/// Regex.Escape makes the line match literally, so a line holding regex characters is still
	/// counted, and occurrences are counted without overlap.
	/// </summary>
	static int Count(string text, string line) { return Regex.Matches(text, Regex.Escape(line)).Count; }

	[Fact]
	public void GoalAndClockShowOnTheScoreboards()
	{
		using (GameRun run = Play())
		{
			Assert.Equal("0 - 0", run.Text("ScoreSetter"));
			GameManager.p1Goals++;
			run.Do("wait 1.5");
			Assert.Equal("1 - 0", run.Text("ScoreSetter"));
			// After the goal the flip displays read 1 and 0, the left one has turned (new top
			// shown, old bottom hidden), and the segment board matches the table.
			Assert.Equal("1 0", Flip(run, "scoreA") + " " + Flip(run, "scoreB"));
			NumScoreAnim flipped = run.Get<NumScoreAnim>("ScoreController/scoreA");
			Assert.True(flipped.newTop.activeSelf && !flipped.oldBot.activeSelf);
			Assert.Equal(digits[1] + " " + digits[0], Segments(run, "scoreA") + " " + Segments(run, "scoreB"));

			// 13.25 s played of 1:30
			run.Do("wait 11.25");
			// The assertion expects exactly 1:17 left, so the mins, secDec and secUnits displays
			// must read 1, 1 and 7 on both boards.
			Assert.Equal(new TimeSpan(0, 1, 17), GameManager.instance.clock.timeLeft);
			Assert.Equal("1 1 7", Flip(run, "mins") + " " + Flip(run, "secDec") + " " + Flip(run, "secUnits"));
			Assert.Equal(digits[1] + digits[1] + digits[7], Segments(run, "mins") + Segments(run, "secDec") + Segments(run, "secUnits"));
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void SegmentsShowEachDigitAsTheClockRunsDown()
	{
		using (GameRun run = Play())
		{
			HashSet<int> seen = new HashSet<int>();
			run.Do("wait 0.25");
			// Each one-second step lowers the clock by one second, so ten steps pass through all
			// ten units digits, and every table entry is checked on the segment board.
			for (int i = 0; i < 10; i++)
			{
				run.Do("wait 1");
				TimeSpan left = GameManager.instance.clock.timeLeft;
				seen.Add(left.Seconds % 10);
				Assert.Equal(digits[left.Minutes] + digits[left.Seconds / 10] + digits[left.Seconds % 10], Segments(run, "mins") + Segments(run, "secDec") + Segments(run, "secUnits"));
			}
			// Ten distinct units digits prove the loop really saw 0 to 9, and not one frozen value
			// checked ten times.
			Assert.Equal(10, seen.Count);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void StartCountAndClockEndBeepThenWhistle()
	{
		using (GameRun run = Play())
		{
			// Lists, in a fixed order, the start-count objects active at the moment, so four
			// one-second samples give the shown sequence.
			Func<string> shown = () => string.Concat(new[] { "num0", "num1", "num2", "startSign" }.Where(n => run.Active("StartCount/" + n)));
			string count = shown();
			for (int i = 0; i < 3; i++)
			{
				run.Do("wait 1");
				count += " " + shown();
			}
			Assert.Equal("num0 num1 num2 startSign", count);
			// Trim drops any trailing carriage return, and Substring(7) cuts the seven characters
			// of "Sound: ", leaving only the sound names.
			string start = string.Join(" ", run.Log.Split('\n').Where(l => l.StartsWith("Sound: beep") || l.StartsWith("Sound: whistle")).Select(l => l.Trim().Substring(7)));
			Assert.Equal("beep beep beep whistle", start);
			run.Do("wait 1");
			Assert.False(run.Active("StartCount"));

			// the clock's 1:30 ends when 90.5 s have passed since the count began
			int before = Count(run.Log, "Sound: beep");
			// Past the 85.75 s wait no new beep is heard; within the next half second the first
			// closing beep sounds.
			run.Do("wait 85.75");
			Assert.Equal(before, Count(run.Log, "Sound: beep"));
			run.Do("wait 0.5");
			Assert.Equal(before + 1, Count(run.Log, "Sound: beep"));
			run.Do("wait 8");
			Assert.Equal(before + 9, Count(run.Log, "Sound: beep"));
			// After eight more seconds there are nine closing beeps, and no whistle follows the
			// ninth yet; one second later the whistle has come and no further beep.
			string last = run.Log.Substring(run.Log.LastIndexOf("Sound: beep"));
			Assert.DoesNotContain("Sound: whistle", last);
			run.Do("wait 1");
			Assert.Equal(before + 9, Count(run.Log, "Sound: beep"));
			Assert.Contains("Sound: whistle", run.Log.Substring(run.Log.LastIndexOf("Sound: beep")));
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void ScreenshotKeyAndFlagWritePngs()
	{
		using (GameRun run = Play())
		{
			run.Do("key C down", "wait 0.1", "key C up", "wait 0.1");
			string[] shots = Directory.GetFiles(run.dataDir, "*.png");
			Assert.Single(shots);
			string dated = Path.GetFileName(shots[0]);
			// The file name must start with the first eight characters of the current time's text,
			// after removing slashes, spaces and colons; that text follows the current culture.
			Assert.Equal(DateTime.Now.ToString().Replace("/", "-").Replace(" ", "").Replace(":", "").Substring(0, 8), dated.Substring(0, 8));
			Assert.Contains("Captura " + dated + " guardada.", run.Log);

			CaptureScreenshot capture = run.Get<CaptureScreenshot>("CaptureScreenshot");
			// Setting a name and raising the capture flag writes a second PNG under that name,
			// without any key press.
			capture.captureName = "shot";
			capture.capture = true;
			run.Do("wait 0.1");
			Assert.True(File.Exists(Path.Combine(run.dataDir, "shot.png")));
			Assert.Equal(2, Directory.GetFiles(run.dataDir, "*.png").Length);
			run.AssertNoExceptions();
		}
	}
}
