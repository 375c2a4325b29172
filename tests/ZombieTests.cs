/*
 * Covers zombie spawning and damage: the director's caps and spawn chance, spawners blocked by
 * players, and how zombies react to hits, burn and die. Zombies lists objects tagged Zombo. Hit
 * builds the team-1 weaponeDmg hash that OnDamage takes.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ZombieTests
{
	static GameObject[] Zombies { get { return GameObject.FindGameObjectsWithTag("Zombo"); } }
	static string Hit(int type, int dmg, int shooter) { return new weaponeDmg { team = 1, weaponeType = type, dmg = dmg, playerID = shooter }.ToHash(); }

	[Fact]
	public void DirectorSpawnsUpToTheCapAtFreeSpawners()
	{
		Game.Map();
		ZDirector zd = Game.Find<ZDirector>();
		// With caps of 2 and 5, only 2 zombies exist after 21 s with no local player and 5 after
		// joining, all on spawners at |z| = 15.
		zd.MaxZomboTo2 = 2;
		zd.MaxZomboTo4 = 5;
		foreach (GameObject z in Zombies) Object.Destroy(z);
		Game.Do("wait 21");
		Assert.Equal(2, Zombies.Length);
		Game.Do("click team_mega", "wait 21");
		Assert.Equal(5, Zombies.Length);
		Assert.All(Zombies, z => Assert.Equal(15, System.Math.Abs(z.transform.position.z)));
		Assert.Contains(Zombies[0].name, new[] { "Zombie1", "Zombie2" });
		// Removing one leaves 4 after 5 s, and the director refills to 5 within 16 s more.
		Object.Destroy(Zombies[0]);
		Game.Do("wait 5");
		Assert.Equal(4, Zombies.Length);
		Game.Do("wait 16");
		Assert.Equal(5, Zombies.Length);
	}

	[Fact]
	public void NothingSpawnsWithoutPlayersOrFreeSpawners()
	{
		Game.Map();
		// With players and zombies cleared, nothing returns; with every spawner blocked, joining a
		// team still spawns nothing.
		foreach (GameObject bot in GameObject.FindGameObjectsWithTag("Player")) Object.Destroy(bot);
		Game.Do("wait 1");
		foreach (GameObject z in Zombies) Object.Destroy(z);
		Game.Do("wait 2");
		Assert.Empty(Zombies);
		foreach (ZomboSpawn s in Object.FindObjectsOfType<ZomboSpawn>()) s.isCanSpawn = false;
		Game.Do("click team_mega", "wait 1");
		Assert.Empty(Zombies);
	}

	[Fact]
	public void SpawnChanceBands()
	{
		Game.Map();
		// spawnRandom is private, so it is called by reflection, 20000 times per input with a
		// fixed seed. At 11 the target is 1/256, about 78 wins, and the ±20% window allows about
		// 62 to 94.
		MethodInfo roll = typeof(ZDirector).GetMethod("spawnRandom", BindingFlags.Instance | BindingFlags.NonPublic);
		Random.seed = 7;
		foreach (float[] band in new[] { new[] { 50f, 0.5f }, new[] { 30f, 0.25f }, new[] { 12f, 1 / 16f }, new[] { 11f, 1 / 256f } })
		{
			int wins = Enumerable.Range(0, 20000).Count(i => (bool)roll.Invoke(Game.Find<ZDirector>(), new object[] { band[0] }));
			Assert.InRange(wins / 20000f, band[1] * 0.8f, band[1] * 1.2f);
		}
	}

	[Fact]
	public void PlayerOnASpawnerBlocksIt()
	{
		Game.Map("team_mega");
		ZomboSpawn spawner = Game.Find<ZDirector>().ZomboSpawners[0];
		Game.Do("move 0 0 15");
		// Standing on the first spawner at z 15 clears isCanSpawn, and moving 10 further sets it
		// again.
		Assert.False(spawner.isCanSpawn);
		Game.Do("move 0 0 25");
		Assert.True(spawner.isCanSpawn);
	}

	[Fact]
	public void DamagedZombieStopsChasesAndDiesCreditingTheShooter()
	{
		Game.Map("team_mega");
		System.IO.StringWriter log = Game.Output();
		GameObject z = PhotonNetwork.InstantiateSceneObject("Zombie1", new Vector3(-30, 0, -8), Quaternion.identity, 0, null);
		Game.Do("wait 0.1");
		z.SendMessage("OnDamage", Hit(1, 30, PhotonNetwork.player.ID));
		ZomboHP hp = z.GetComponent<ZomboHP>();
		// A 30-damage hit from the local player leaves 70 health, emits one particle and sends the
		// agent to the shooter at (-30,0,0); a moment later the agent is stopped.
		Assert.Equal(70, hp.Health);
		Assert.Equal(1, z.GetComponent<ParticleEmitter>().emitted);
		Assert.Equal(new Vector3(-30, 0, 0), hp.agent.destination);
		Game.Do("wait 0.1");
		Assert.True(hp.agent.stopped);
		z.SendMessage("OnDamage", Hit(1, 70, PhotonNetwork.player.ID));
		Game.Do("wait 0.1");
		// The 70-damage hit destroys it, credits a zomboKill, plays one ZomboDeath clip and logs
		// no Error.
		Assert.True(z == null);
		Assert.Equal(1, Game.Stat("zomboKill"));
		Assert.Single(GameObject.Find("ZomboDeath").GetComponent<AudioSource>().played);
		Assert.DoesNotContain("Error", log.ToString());
	}

	[Fact]
	public void BurningZombieLeavesTheBurntDeath()
	{
		Game.Map("team_mega");
		GameObject z = PhotonNetwork.InstantiateSceneObject("Zombie1", new Vector3(0, 0, 30), Quaternion.identity, 0, null);
		Game.Do("wait 0.1");
		z.SendMessage("OnDamage", Hit(4, 95, 0));
		// A type-4 hit of 95 from player 0 starts BurnGo, and health falls from 5 to about 2.5
		// within a second, so the burn takes roughly 2.5 per second.
		Assert.True(z.GetComponent<ZomboHP>().BurnGo.isPlaying);
		Game.Do("wait 1");
		Assert.Equal(2.5f, z.GetComponent<ZomboHP>().Health, 0);
		Game.Do("wait 1.2");
		// The burn ends in death within 1.2 s more, leaving ZomboBurnDeath and no zomboKill for
		// the local player.
		Assert.True(z == null);
		Assert.NotNull(GameObject.Find("ZomboBurnDeath"));
		Assert.Equal(0, Game.Stat("zomboKill"));
	}
}
