using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the example does: its scenes, prefabs and typed commands.</summary>
public static class Game
{
	public static void Start()
	{
		staticManager.soundMode = true;
		Host.Start();
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.True(Host.Run(c), c);
	}

	/// <summary>From the menu into map1 (into another player's room when others are in it), and onto a team when one is given.</summary>
	public static void Map(string team = null, int others = 0)
	{
		Start();
		if (others > 0) Do("room map1_x " + others);
		Do("click bt_play", "wait 0.2", "click map1", "wait 0.5");
		if (team != null) Do("click " + team);
	}

	/// <summary>What the game logged and printed meanwhile.</summary>
	public static System.IO.StringWriter Output()
	{
		System.IO.StringWriter w = new System.IO.StringWriter();
		System.Console.SetOut(w);
		System.Console.SetError(w);
		return w;
	}

	public static bool Shows(string text) { return Engine.screen.Any(l => l.Contains(text)); }
	public static T Find<T>() where T : Object { return Object.FindObjectsOfType<T>().First(); }
	public static GameObject Bot(int team) { return GameObject.FindGameObjectsWithTag("Player").First(p => p.name == "Bot" && p.GetComponent<playerInfo>().myTeam == team); }
	public static GameObject Me { get { return Host.LocalPlayer(); } }
	public static int Stat(string key) { return (int)PhotonNetwork.player.customProperties[key]; }
}
