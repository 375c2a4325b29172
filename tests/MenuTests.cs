/*
 * Exercises the main menu before any match: connecting with a guest or saved name, retrying a
 * failed connection, typing a name, per-map room counts, joining or creating rooms, the options
 * screen and the link buttons. Each test begins at the menu with Game.Start. Host commands such as
 * room, server and type set up rooms, server state and input.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void PlayConnectsWithGuestThenSavedName()
	{
		Game.Start();
		Game.Do("click bt_play");
		Assert.True(Game.Shows("Connecting to game server"));
		// With no saved name, a Guest name is generated and written back to PlayerPrefs; on the
		// second start the saved Bob is used instead.
		Assert.StartsWith("Guest", PhotonNetwork.playerName);
		Assert.Equal(PhotonNetwork.playerName, PlayerPrefs.GetString("Player Name"));
		Game.Do("wait 0.2");
		Assert.True(PhotonNetwork.connected);
		Assert.True(Game.Shows("Button [303,378,354,415] map1"));

		Game.Start();
		PlayerPrefs.SetString("Player Name", "Bob");
		Game.Do("click bt_play");
		Assert.Equal("Bob", PhotonNetwork.playerName);
	}

	[Fact]
	public void FailedConnectionOffersTryAgain()
	{
		Game.Start();
		// With the server off, Try Again fails again and keeps its button; with the server back
		// on, it shows Connecting and then the map list.
		Game.Do("server off", "click bt_play", "wait 0.2");
		Assert.True(Game.Shows("Connection failed."));
		Game.Do("click Try Again", "wait 0.2");
		Assert.True(Game.Shows("Try Again"));
		Game.Do("server on", "click Try Again");
		Assert.True(Game.Shows("Connecting to game server"));
		Game.Do("wait 0.2");
		Assert.True(Game.Shows("map1"));
	}

	[Fact]
	public void TypedNameIsCutTrimmedAndSaved()
	{
		Game.Start();
		Game.Do("click bt_play", "wait 0.2", "type  Alexander The Great", "wait 0.1");
		// The typed text has a leading space and runs long; field, saved name and network name
		// must all become "Alexander The", trimmed and cut.
		Assert.True(Game.Shows("TextField [520,299,200,20] Alexander The"));
		Assert.Equal("Alexander The", PlayerPrefs.GetString("Player Name"));
		Assert.Equal("Alexander The", PhotonNetwork.playerName);
	}

	[Fact]
	public void OnlineCountsOnlyRoomsWithSpace()
	{
		Game.Start();
		// Rooms are given as a name and a player count. map1 counts only its 3-player room,
		// leaving out the one with 20; map2 has none; map3 sums 5 + 1 = 6 players in 2 rooms.
		Game.Do("room map1_id1 3", "room map1_id2 20", "room map3_id3 5", "room map3_id4 1", "click bt_play", "wait 1.2");
		Assert.True(Game.Shows("Online: 3\\nin 1 battlegrounds"));
		Assert.True(Game.Shows("Online: 0\\nin 0 battlegrounds"));
		Assert.True(Game.Shows("Online: 6\\nin 2 battlegrounds"));
	}

	[Fact]
	public void MapButtonCreatesRoomAndLoadsItsScene()
	{
		Game.Start();
		Game.Do("click bt_play", "wait 0.2", "click map3");
		Assert.True(Game.Shows("LOADING..."));
		// The new room's name starts with map3_id, and scene 3 is loaded a moment later with the
		// message queue running.
		Assert.StartsWith("map3_id", PhotonNetwork.room.name);
		Game.Do("wait 0.1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(PhotonNetwork.isMessageQueueRunning);
	}

	[Fact]
	public void JoinsAFreeRoomOfThatMapElseCreates()
	{
		Game.Start();
		// map2_id1 with 20 is skipped and map20_id2 must not match map2 despite sharing the
		// prefix, so the player joins map2_id3, bringing it from 4 to 5.
		Game.Do("room map2_id1 20", "room map20_id2 1", "room map2_id3 4", "click bt_play", "wait 0.2", "click map2", "wait 0.1");
		Assert.Equal("map2_id3", PhotonNetwork.room.name);
		Assert.Equal(5, PhotonNetwork.room.playerCount);
		Assert.Equal(2, Application.loadedLevel);

		Game.Start();
		// With only a map2 room present, choosing map1 creates a room, and the direct
		// PushButtonBlackStormNewRoom call adds a third.
		Game.Do("room map2_id1 4", "click bt_play", "wait 0.2", "click map1", "wait 0.1");
		Assert.StartsWith("map1_id", PhotonNetwork.room.name);
		MainMenuScript.PushButtonBlackStormNewRoom();
		Assert.Equal(3, PhotonNetwork.GetRoomList().Length);
	}

	[Fact]
	public void OptionsToggleScreenModeAndSound()
	{
		Game.Start();
		// Full Screen gives a width of 1920 and Windowed Mode a width of 1000, each button
		// swapping to the other's label; the resolution is set back to 1920x1080 windowed at the
		// end.
		Game.Do("click bt_option", "click Full Screen");
		Assert.True(Screen.fullScreen);
		Assert.Equal(1920, Screen.width);
		Game.Do("click Windowed Mode");
		Assert.False(Screen.fullScreen);
		Assert.Equal(1000, Screen.width);
		Assert.True(Game.Shows("Full Screen"));
		Game.Do("click Enabled sound");
		Assert.False(staticManager.soundMode);
		Assert.True(Game.Shows("Muted sound"));
		Screen.SetResolution(1920, 1080, false);
	}

	[Fact]
	public void MoreGamesOpensTheSite()
	{
		Game.Start();
		System.IO.StringWriter output = Game.Output();
		Game.Do("click bt_moregames", "click A10LogoMenu");
		// Game.Output captures the console, and the two clicks must produce two ExternalEval
		// window.open calls.
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output.ToString(), @"ExternalEval: window\.open\('http").Count);
	}
}
