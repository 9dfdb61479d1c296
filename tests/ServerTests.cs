/*
 * Runs the game against a local GameServer and checks traffic in both directions: player id
 * assignment, the stats line, level publishing with ratings, and that a stopped server leaves ids
 * and prefs as they were. xUnit builds a new instance of the class for each test, so every test
 * starts its own server in the constructor and stops it in Dispose. The fixed port can be shared
 * because parallel test runs are turned off for the whole assembly. Play.Until keeps stepping
 * frames while the replies come in.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class ServerTests : IDisposable
{
	const string Address = "http://localhost:18087/";
	GameServer server = new GameServer(18087);

	public ServerTests() { server.Start(); }
	public void Dispose() { server.Stop(); }

	static GUIManager StartWithServer(Action prefs = null) { return Play.Start(prefs, Address); }

	[Fact]
	public void FirstStartGetsAPlayerIdAndAKeptIdIsNotAskedAgain()
	{
		// With a stored id the client reports its stats under 41 and keeps that id. The next Start
		// wipes the prefs, so the client holds 0, asks the server, and stores the first id the
		// server hands out, 1.
		GUIManager gui = StartWithServer(() => PlayerPrefs.SetInt("id", 41));
		Assert.True(Play.Until(() => server.stats.ContainsKey("41")));
		Assert.Equal(41, gui.id);
		gui = StartWithServer();
		Assert.True(Play.Until(() => gui.id != 0));
		Assert.Equal(1, gui.id);
		Assert.Equal(1, PlayerPrefs.GetInt("id"));
	}

	[Fact]
	public void StatsLineArrivesWithTheStarsOfEachChapter()
	{
		StartWithServer(() =>
		{
			PlayerPrefs.SetInt("id", 7);
			PlayerPrefs.SetInt("Age", 30);
			PlayerPrefs.SetFloat("TimePlayed", 5400);
			PlayerPrefs.SetInt("Stars1.0", 3);
			PlayerPrefs.SetInt("Stars2.19", 1);
		});
		Assert.True(Play.Until(() => server.stats.ContainsKey("7")));
		// Expected line: Age 30, then 0, then TimePlayed 5400 shown as 1.50 (5400 / 3600), two
		// 0.00 fields, and twenty digits per chapter. Chapter 1 starts with the 3 from Stars1.0,
		// chapter 2 ends with the 1 from Stars2.19, and chapter 3 is all zeros.
		string zeros = new string('0', 19);
		Assert.Equal("AM30,0,1.50,0.00,0.00,3" + zeros + "," + zeros + "1," + zeros + "0", server.stats["7"]);

		// on a device whose numbers take decimal commas
		StartWithServer(() =>
		{
			PlayerPrefs.SetInt("id", 8);
			PlayerPrefs.SetFloat("TimePlayed", 5400);
			// Set inside the callback because Start resets the culture before calling it; the line
			// must still use decimal points, and a missing Age is sent as -1.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		});
		Assert.True(Play.Until(() => server.stats.ContainsKey("8")));
		Assert.StartsWith("AM-1,0,1.50,0.00,0.00,", server.stats["8"]);
	}

	[Fact]
	public void PublishingGivesTheLevelItsIdAndCreatedLevelsGetRatings()
	{
		GUIManager gui = StartWithServer(() => { PlayerPrefs.SetInt("id", 3); PlayerPrefs.SetString("Name", "Ana"); });
		gui.View = "Editor";
		Play.Editor.LevelName = "Falls";
		Play.Spawn("structure", Vector3.zero);
		// Saved before publishing; the reply sets both LevelID and MyCreated_Falls_ID to the
		// server's first level id, 1.
		Play.Editor.Save("save");
		Play.Editor.Save("publish");
		Assert.True(Play.Until(() => Play.Editor.LevelID != 0));
		Assert.Equal(1, Play.Editor.LevelID);
		Assert.Equal(1, PlayerPrefs.GetInt("MyCreated_Falls_ID"));
		Assert.Equal("Falls", server.levels[1]["name"]);
		Assert.Equal("Ana", server.levels[1]["author"]);
		Assert.Equal("Objective;40,0;0;0,0", server.levels[1]["level"]);
		server.Rate(1, 4.5f);
		// The rating set through server.Rate reaches the client by reloading the created-levels
		// list.
		gui.loadCreatedLevels();
		Assert.True(Play.Until(() => gui.myCreatedLevelList[0].Rating != 0));
		Assert.Equal(4.5f, gui.myCreatedLevelList[0].Rating);
	}

	[Fact]
	public void RequestsToAStoppedServerChangeNothing()
	{
		server.Stop();
		GUIManager gui = StartWithServer(() => PlayerPrefs.SetInt("MyCreated_Falls_ID", 9));
		gui.View = "Editor";
		Play.Editor.LevelName = "Falls";
		Play.Editor.LevelID = 9;
		Play.Spawn("structure", Vector3.zero);
		Play.Editor.Save("save");
		Play.Editor.Save("publish");
		gui.loadCreatedLevels();
		// The condition never holds, so all 300 frames run, giving any reply time to arrive before
		// the asserts.
		Play.Until(() => false);
		Assert.Equal(0, gui.id);
		Assert.False(PlayerPrefs.HasKey("id"));
		Assert.Equal(9, Play.Editor.LevelID);
		Assert.Equal(9, PlayerPrefs.GetInt("MyCreated_Falls_ID"));
		Assert.Equal(0f, gui.myCreatedLevelList[0].Rating);
	}
}
