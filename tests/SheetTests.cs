using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The cross-promotion sheet reader, booted with the sheet's url pointed at a file in the run's data
/// folder.
/// </summary>
public class SheetTests
{
	const string sheetUrl = "https://docs.google.com/spreadsheets/d/SHEET_ID/export?format=tsv&id=SHEET_ID&gid=0";

	int reads;

	/// <summary>
	/// Writes the sheet: a header row, then one row per entry (value, texture, android url) with the
	/// version in the first one, then the "end" row.
	/// </summary>
	static void WriteSheet(GameRun run, int version, params string[][] entries)
	{
		string text = "version\tgame\tandroidValue\tiosValue\t\t\t\ttexture\t\tandroidUrl\t\tiosUrl\n";
		string[][] rows = entries.Concat(new[] { new[] { "end", "end", "end" } }).ToArray();
		for (int i = 0; i < rows.Length; i++)
			text += (i == 0 ? version.ToString() : "") + "\tgame\t" + rows[i][0] + "\t" + rows[i][0] + "\t\t\t\t" + rows[i][1] + "\t\t" + rows[i][2] + "\t\t" + rows[i][2] + "\n";
		File.WriteAllText(Path.Combine(run.dataDir, "sheet.tsv"), text);
	}

	/// <summary>
	/// Boots with the sheet's url redirected to the written file and runs until OnRead is raised, or
	/// for ten seconds when none is awaited.
	/// </summary>
	void BootAndRead(GameRun run, int awaited = 1)
	{
		string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
		Environment.SetEnvironmentVariable("WWW_REDIRECT", sheetUrl + " " + new Uri(Path.Combine(run.dataDir, "sheet.tsv")).AbsoluteUri);
		try
		{
			int before = reads;
			run.Boot();
			for (int i = 0; i < 100 && reads == before; i++) run.Do("wait 0.1");
			Assert.Equal(before + awaited, reads);
		}
		finally { Environment.SetEnvironmentVariable("WWW_REDIRECT", redirect); }
	}

	static string Urls() { return string.Join(" ", AdsKrakenReader.instance.krakenList.Select(k => k.url)); }

	[Fact]
	public void NewVersionDownloadsBestFirstAndSameVersionReloadsWhatWasKept()
	{
		using (GameRun run = new GameRun(boot: false))
		{
			AdsKrakenReader.OnRead += () => reads++;
			WriteSheet(run, 3, new[] { "50", "a", "https://a" }, new[] { "80", "b", "https://b" });
			BootAndRead(run);
			Assert.Equal("https://b https://a", Urls());
			Assert.Equal("b", AdsKrakenReader.instance.krakenList[0].texture);
			Assert.Equal(3, PlayerPrefs.GetInt("sheetVersion_adsKraken"));
			Assert.Equal("end", PlayerPrefs.GetString("androidUrls2"));

			// same version, other columns: the list comes from what was kept
			WriteSheet(run, 3, new[] { "70", "c", "https://c" });
			BootAndRead(run);
			Assert.Equal("MainMenu", run.Scene);
			Assert.Equal("https://b https://a", Urls());
			Assert.Equal(80, AdsKrakenReader.instance.krakenList[0].adValue);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void NullAndroidUrlAndTheGamesOwnEntryAreLeftOut()
	{
		using (GameRun run = new GameRun(boot: false))
		{
			AdsKrakenReader.OnRead += () => reads++;
			WriteSheet(run, 1,
				new[] { "90", "own", "https://play.google.com/store/apps/details?id=" + Application.identifier },
				new[] { "60", "none", "null" },
				new[] { "40", "other", "https://other" });
			BootAndRead(run);
			Assert.Equal("https://other", Urls());

			// same version: rebuilt from what was kept, where "null" is a kept value too
			BootAndRead(run);
			Assert.Equal("https://other", Urls());
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// Offline the sheet can't be read: the list comes from what was kept.
	/// </summary>
	[Fact]
	public void WithNoSheetTheKeptListIsRead()
	{
		using (GameRun run = new GameRun(boot: false))
		{
			AdsKrakenReader.OnRead += () => reads++;
			WriteSheet(run, 2, new[] { "50", "a", "https://a" });
			BootAndRead(run);
			File.Delete(Path.Combine(run.dataDir, "sheet.tsv"));
			BootAndRead(run);
			Assert.Equal("https://a", Urls());
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// A sheet whose columns have no end marker: each walk stops at the sheet's last row, nothing
	/// past it is kept, no list is raised, and the same version is downloaded again at the next
	/// start.
	/// </summary>
	[Fact]
	public void ColumnsWithoutTheirEndAreFetchedAgainAtTheNextStart()
	{
		using (GameRun run = new GameRun(boot: false))
		{
			AdsKrakenReader.OnRead += () => reads++;
			WriteSheet(run, 4, new[] { "50", "a", "https://a" }, new[] { "80", "b", "https://b" });
			string sheet = Path.Combine(run.dataDir, "sheet.tsv");
			File.WriteAllText(sheet, File.ReadAllText(sheet).Replace("\tgame\tend\tend\t\t\t\tend\t\tend\t\tend\n", ""));
			BootAndRead(run, 0);
			Assert.Equal("https://b", PlayerPrefs.GetString("androidUrls1"));
			Assert.False(PlayerPrefs.HasKey("androidUrls2"));
			Assert.Equal(0, PlayerPrefs.GetInt("sheetVersion_adsKraken"));
			run.AssertNoExceptions();

			WriteSheet(run, 4, new[] { "50", "a", "https://a" }, new[] { "80", "b", "https://b" }, new[] { "70", "c", "https://c" });
			BootAndRead(run);
			Assert.Equal("https://b https://c https://a", Urls());
			Assert.Equal(4, PlayerPrefs.GetInt("sheetVersion_adsKraken"));
			run.AssertNoExceptions();
		}
	}
}
