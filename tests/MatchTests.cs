/*
 * Covers the match flow from team choice to match end: HUD and scoreboard text, the pause menu,
 * the tutorial flag, team limits, and the MainGameManager counters and timer. Each test loads map1
 * through Game.Map, sometimes with extra players already in the room. It then reads Engine.screen
 * lines or manager fields after timed waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// Takes the first screen line containing "] name" and parses its second comma-separated field;
	/// for a line like "TextArea [10,250,1920,300] careful" that field is 250, the rect's y, so a
	/// smaller result is higher on screen. It throws if no line matches.
	/// </summary>
	static int Row(string name) { return int.Parse(Engine.screen.First(l => l.Contains("] " + name)).Split(',')[1]); }

	[Fact]
	public void JoyEnabledIsKeptAndLetsJoyYShowScores()
	{
		Game.Map("team_mega");
		// Setting JoyEnabled is expected to reach PlayerPrefs as 1 at once; with it on, holding
		// joyY shows the board, and turning it off hides the board within 0.1 s while the hold
		// continues.
		MainMenuScript.JoyEnabled = true;
		Assert.Equal(1, PlayerPrefs.GetInt("JoyEnabled"));
		Game.Do("hold joyY");
		Assert.True(Game.Shows("===== GHOST ====="));
		MainMenuScript.JoyEnabled = false;
		Game.Do("wait 0.1");
		Assert.False(Game.Shows("===== GHOST ====="));
	}

	[Fact]
	public void TeamChoiceSpawnsThePlayer()
	{
		Game.Map();
		// Before a team is chosen, each team counter reads one member out of nine.
		Assert.Equal(2, Engine.screen.Count(l => l.EndsWith("1 / 9")));
		Game.Do("click team_ultra");
		// Choosing ultra puts the player on team -1 at (30,0,0) and publishes team -1 and a zero
		// zomboKill; the radar is on at once, but the markers settle only after a few seconds,
		// blue shown and red hidden.
		Assert.Equal(-1, Game.Me.GetComponent<playerInfo>().myTeam);
		Assert.Equal(new Vector3(30, 0, 0), Game.Me.transform.position);
		Assert.Equal(-1, Game.Stat("team"));
		Assert.Equal(0, Game.Stat("zomboKill"));
		Assert.True(GameObject.Find("Radar_camera").GetComponent<Camera>().enabled);
		Game.Do("wait 3.4");
		Assert.True(GameObject.FindGameObjectsWithTag("marker_Blue")[0].GetComponent<SpriteRenderer>().enabled);
		Assert.False(GameObject.FindGameObjectsWithTag("marker_Red")[0].GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void AFullTeamCannotBeJoined()
	{
		Game.Map();
		// Eight team-1 bots added to the one member already counted make 9 of 9, so the HUD shows
		// MAX and clicking team_mega spawns no local player.
		for (int i = 0; i < 8; i++) PhotonNetwork.InstantiateSceneObject("Bot", new Vector3(-40, 0, 5 * i), Quaternion.identity, 0, null).GetComponent<playerInfo>().myTeam = 1;
		Game.Do("wait 0.6");
		Assert.True(Game.Shows("] MAX"));
		Game.Do("click team_mega");
		Assert.Null(Game.Me);
	}

	[Fact]
	public void TutorialShowsOnce()
	{
		Game.Map("team_mega");
		// The tutorial shows on the first join, bt_play dismisses it and saves tutorial = 1, and
		// rejoining through the main menu must not show it again.
		Assert.True(Game.Shows("tutorial"));
		Game.Do("click bt_play");
		Assert.False(Game.Shows("tutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		Game.Do("key Escape", "click Main Menu", "wait 0.2", "click bt_play", "wait 0.2", "click map1", "wait 0.5", "click team_mega");
		Assert.NotNull(Game.Me);
		Assert.False(Game.Shows("tutorial"));
	}

	[Fact]
	public void HudShowsPointsTeamsAndTime()
	{
		Game.Map("team_mega");
		Game.Do("wait 1");
		Assert.True(Game.Shows("Mega team \\n2 / 9"));
		Assert.True(Game.Shows("Ultra team \\n1 / 9"));
		Assert.True(Game.Shows("] 09:58"));
		// 599.7 gives 09:59, not 10:00, so fractions of a second are dropped rather than rounded.
		Assert.Equal("09:59", Console.TimeToString(599.7f));
		Assert.Equal("01:00", Console.TimeToString(60.2f));
		Assert.Equal("-01:00", Console.TimeToString(-0.03f));
	}

	[Fact]
	public void ScoreboardGroupsAndSortsByTeam()
	{
		Game.Map("team_mega", 3);
		PhotonPlayer[] p = PhotonNetwork.playerList;
		// One player gets team 1 with 5 player kills and 6 zombie kills, another gets team -1; the
		// board must list the team-1 block first, then the ULTRA header and its player, and the
		// player with no team under GHOST.
		p[2].SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "team", 1 }, { "death", 4 }, { "playerKill", 5 }, { "zomboKill", 6 } });
		p[1].SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "team", -1 }, { "death", 0 }, { "playerKill", 0 }, { "zomboKill", 0 } });
		Game.Do("hold E", "wait 0.4");
		Assert.True(Row("Player3") < Row(PhotonNetwork.playerName));
		Assert.True(Row(PhotonNetwork.playerName) < Row("===== ULTRA"));
		Assert.True(Row("===== ULTRA") < Row("Player2"));
		Assert.True(Row("===== GHOST") < Row("Player1"));
		Assert.True(Game.Shows("] 6 RGBA(1.000, 0.000"));
		Game.Do("release E");
		// Releasing E must hide the board, checked by the absence of its name: header.
		Assert.False(Game.Shows("name:"));
	}

	[Fact]
	public void PauseMenuBackToGameAndToMainMenu()
	{
		Game.Map("team_mega");
		Game.Do("key Escape");
		Assert.True(Game.Shows("Back to game"));
		// The pause menu shows the cursor; the sound toggle there clears soundMode, and Back to
		// game hides both the menu and the cursor.
		Assert.True(Screen.showCursor);
		Game.Do("click Enabled sound", "click Back to game");
		Assert.False(staticManager.soundMode);
		Assert.False(Screen.showCursor);
		Assert.False(Game.Shows("Main Menu"));
		Game.Do("key Escape", "click Main Menu", "wait 0.1");
		// Main Menu must load scene 0 and disconnect, and bt_play then reconnects and lists map1
		// again.
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(PhotonNetwork.connected);
		Game.Do("click bt_play", "wait 0.2");
		Assert.True(Game.Shows("map1"));
	}

	[Fact]
	public void MatchEndsWhenTimeRunsOutAndRestarts()
	{
		Game.Map("team_mega");
		// Cutting gameTime to 0.5 ends the match within the second, with a 9-second restart
		// countdown; after 9.5 s the team buttons are back and the clock is reset to 600.
		Game.Find<MainGameManager>().gameTime = 0.5f;
		Game.Do("wait 1");
		Assert.True(Game.Shows("uWin"));
		Assert.True(Game.Shows("MATCH RESTART IN NEXT 9 SECONDS"));
		Game.Do("wait 9.5");
		Assert.True(Game.Shows("team_mega"));
		Assert.Equal(600, Game.Find<MainGameManager>().gameTime, 0);
	}

	[Fact]
	public void MatchEndsWhenOneTeamHoldsEveryPoint()
	{
		Game.Map("team_mega");
		// Every point set to fraction 1 must end the match at once and set restart.
		foreach (PointActivator p in Game.Find<MainGameManager>().PointActivators) p.currentFraction = 1;
		Game.Do("wait 0.5");
		Assert.True(Game.Shows("mWin"));
		Assert.True(Game.Find<MainGameManager>().restart);
	}

	[Fact]
	public void ManagerCountsPlayersAndRunsTheTimerOnTheMaster()
	{
		Game.Map("team_ultra");
		MainGameManager mgm = Game.Find<MainGameManager>();
		Game.Do("wait 0.6");
		// With the player on ultra (-1) there are 2 blue and 1 red, so ultra is counted as blue,
		// and a point at fraction -1 scores one blue point.
		Assert.Equal(1, mgm.RedTeamNum);
		Assert.Equal(2, mgm.BlueTeamNum);
		Assert.True(mgm.zDirector.enabled);
		mgm.PointActivators[2].currentFraction = -1;
		Game.Do("wait 0.2");
		Assert.Equal(1, mgm.BluePoint);
		float time = mgm.gameTime;
		Game.Do("wait 1");
		// On the master, gameTime falls by one per second of waiting, to one decimal place, and it
		// stops once the room is left.
		Assert.Equal(time - 1, mgm.gameTime, 1);
		PhotonNetwork.LeaveRoom();
		Game.Do("wait 1");
		Assert.Equal(time - 1, mgm.gameTime, 1);
	}
}
