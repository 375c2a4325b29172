/*
 * Tests the local player and the bots in play: weapon box pickups, firing at zombies, damage by
 * team, and bot movement and shooting. Weapon returns the first weaponeInfo under a player, which
 * holds the weapon type and the particle system that shows firing.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static weaponeInfo Weapon(GameObject player) { return player.GetComponentsInChildren<weaponeInfo>()[0]; }

	[Fact]
	public void WeaponBoxGivesItsTypeThenCoolsDown()
	{
		Game.Map("team_mega");
		GameObject go = GameObject.Find("weaponeBox").transform.GetChild(0).gameObject;
		// The first box holds weapone4; stepping onto it at (-30,0,10) gives type 4 and hides the
		// box.
		Assert.Equal("weapone4", go.transform.GetChild(0).gameObject.name);
		Game.Do("move -30 0 10");
		Assert.Equal(4, Weapon(Game.Me).type);
		Assert.False(go.activeSelf);
		// After switching back to type 1, re-entering the box within the first 5 s gives nothing,
		// and after a further 5 s away the box is active again.
		Weapon(Game.Me).type = 1;
		Game.Do("move -30 0 0", "move -30 0 10", "wait 5");
		Assert.Equal(1, Weapon(Game.Me).type);
		Game.Do("move -30 0 0", "wait 5");
		Assert.True(go.activeSelf);
	}

	[Fact]
	public void FiringHitsTheZombieInFront()
	{
		Game.Map();
		Game.Do("mouse down", "mouse up", "click team_mega");
		GameObject z = PhotonNetwork.InstantiateSceneObject("Zombie1", new Vector3(-20, 0, 5), Quaternion.identity, 0, null);
		// bt_play closes the tutorial shown on joining, and the aim command then points the player
		// at the zombie.
		Game.Do("click bt_play", "aim -20 0 5");
		Assert.False(Weapon(Game.Me).particleSystem.isPlaying);
		Game.Do("mouse down");
		Assert.True(Weapon(Game.Me).particleSystem.isPlaying);
		// One press starts the particles and takes 10 health at once (100 to 90); holding for a
		// second destroys the zombie, which Unity's == null detects, and adds one zomboKill.
		Assert.Equal(90, z.GetComponent<ZomboHP>().Health);
		Game.Do("mouse up");
		Assert.False(Weapon(Game.Me).particleSystem.isPlaying);
		Game.Do("mouse down", "wait 1");
		Assert.True(z == null);
		Assert.Equal(1, Game.Stat("zomboKill"));
	}

	[Fact]
	public void EnemyFireKillsAndCreditsTheShooterButFriendlyFireDoesNot()
	{
		Game.Map("team_mega", 1);
		PhotonPlayer enemy = PhotonPlayer.Find(1);
		// Player 1 becomes the enemy on team -1. A team-1 hit of 500 from the player's own team
		// leaves 100 health.
		enemy.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "team", -1 }, { "death", 0 }, { "playerKill", 0 }, { "zomboKill", 0 } });
		PlayerHealth health = Game.Me.GetComponent<PlayerHealth>();
		Game.Do("move -25 0 0");
		Game.Me.SendMessage("OnDamage", new weaponeDmg { team = 1, dmg = 500, playerID = 1 }.ToHash());
		Assert.Equal(100, health.Health);
		Game.Me.SendMessage("OnDamage", new weaponeDmg { team = -1, dmg = 60, playerID = 1 }.ToHash());
		Assert.Equal(40, health.Health);
		// Two 60-damage enemy hits go 100, then 40, then below zero, which respawns the player at
		// (-30,0,0) with full health, counts a death and credits player 1 with a kill.
		Game.Me.SendMessage("OnDamage", new weaponeDmg { team = -1, dmg = 60, playerID = 1 }.ToHash());
		Assert.Equal(100, health.Health);
		Assert.Equal(new Vector3(-30, 0, 0), Game.Me.transform.position);
		Assert.Equal(1, Game.Stat("death"));
		Assert.Equal(1, (int)enemy.customProperties["playerKill"]);
		Game.Do("hold E", "wait 0.4");
		Assert.True(Game.Shows("] 1 RGBA(1.000, 0.000"));
	}

	[Fact]
	public void BotsWalkToTheirPointsOrEnemiesAndFire()
	{
		Game.Map("team_mega");
		BotAI red = Game.Bot(1).GetComponent<BotAI>(), blue = Game.Bot(-1).GetComponent<BotAI>();
		// With AI.heal, the team-1 bot heads to (-20,0,0) and the team -1 bot to (20,0,0).
		red.Init(AI.heal);
		blue.Init(AI.heal);
		Game.Do("wait 3");
		Assert.Equal(new Vector3(-20, 0, 0), Game.Bot(1).GetComponent<NavMeshAgent>().destination);
		Assert.Equal(new Vector3(20, 0, 0), Game.Bot(-1).GetComponent<NavMeshAgent>().destination);
		// Switched to AI.dps, the red bot heads for the blue bot and turns toward the zombie;
		// forward.x × 4 must be near -26 + 30 = 4, so forward.x is about 1, and the zombie is
		// destroyed.
		red.Init(AI.dps);
		GameObject z = PhotonNetwork.InstantiateSceneObject("Zombie1", new Vector3(-26, 0, -20), Quaternion.identity, 0, null);
		Game.Do("wait 3");
		Assert.Equal(Game.Bot(-1).transform.position, Game.Bot(1).GetComponent<NavMeshAgent>().destination);
		Assert.Equal(-26 + 30, Game.Bot(1).transform.forward.x * 4, 1);
		Assert.True(z == null);
		z = PhotonNetwork.InstantiateSceneObject("Zombie1", new Vector3(-30, 0, -16), Quaternion.identity, 0, null);
		// A zombie with MaxHealth 100000 survives, so the bot keeps firing with updateRotation
		// off; moving the zombie to z -50 stops the fire.
		z.GetComponent<ZomboHP>().MaxHealth = 100000;
		Game.Do("wait 0.6");
		Assert.False(Game.Bot(1).GetComponent<NavMeshAgent>().updateRotation);
		Assert.True(Weapon(Game.Bot(1)).particleSystem.isPlaying);
		z.transform.position = new Vector3(-30, 0, -50);
		Game.Do("wait 0.6");
		Assert.False(Weapon(Game.Bot(1)).particleSystem.isPlaying);
	}
}
