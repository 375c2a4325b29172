/*
 * Keeps a player's health. An enemy hit arrives as a weaponeDmg string, and a hit from the
 * player's own team is ignored. At zero health it adds a death for the owner and a kill for the
 * last attacker to Photon custom properties, then refills health and moves the player to its
 * team's spawn.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
	public int MaxHealth = 100;
	public float Health = 100;
	public int lastTakeDmgPlaerId = -1;
	private playerInfo info;

	void Start()
	{
		Health = MaxHealth;
		info = GetComponent<playerInfo>();
	}

	//dead zone, base zone killer
	void Damage(int dmg)
	{
		Health -= dmg;
		if(Health <= 0) Die();
	}

	//enemy fire
	void OnDamage(string dmgHash)
	{
		weaponeDmg wd = weaponeDmg.fromHash(dmgHash);
		if(wd.team == info.myTeam) return;
		lastTakeDmgPlaerId = wd.playerID;
		Damage(wd.dmg);
	}

	void Die()
	{
		AddStat(info.view.ownerId, "death");
		if(lastTakeDmgPlaerId > 0) AddStat(lastTakeDmgPlaerId, "playerKill");
		lastTakeDmgPlaerId = -1;
		Health = MaxHealth;

		GameManager gm = GameObject.Find("Code").GetComponent<GameManager>();
		Transform spawn = info.myTeam == 1 ? gm.redSpawn : gm.blueSpawn;
		transform.position = spawn.position;
	}

	void AddStat(int playerId, string key)
	{
		PhotonPlayer p = PhotonPlayer.Find(playerId);
		// A stat the player has no entry for is never created; only an existing count is raised by
		// one.
		if(p == null || p.customProperties[key] == null) return;
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable() {{key, (int)p.customProperties[key] + 1}};
		p.SetCustomProperties(customProperties);
	}
}
