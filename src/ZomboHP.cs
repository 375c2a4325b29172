/*
 * Tracks a networked enemy's health, which only the master client changes. A hit enters OnDamage
 * and is relayed to every client as the dmg RPC, or called directly when offline. Each client then
 * plays the hit effect and notifies attackTome, while the master subtracts the damage, records the
 * attacker and pauses the agent briefly. Update counts down the pause, drains health while
 * burning, and on the master calls ZomboDie. ZomboDie credits the recorded attacker, spawns a
 * death prefab chosen by burn state and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ZomboHP : UnityEngine.MonoBehaviour
{
	public int MaxHealth = 0;
	public float Health = 0;
	public ParticleEmitter damageEffect;
	public GameObject[] deathPrefabs;
	private PhotonView view;
	public float BulletPower = 5;
	public NavMeshAgent agent;
	private Transform tr;
	public float stopTimer = 0;
	public bool isBurn = false;
	public int lastTakeDmgPlaerId = -1;
	public ParticleSystem BurnGo;

	private void Start()
	{
		// Other clients receive Health from ZomboMovenment's serialized stream instead.
		if(PhotonNetwork.isMasterClient) Health = MaxHealth;
		view = GetComponent<PhotonView>();
		tr = this.transform;
	}

	private void OnDamage(string dmgHash)
	{
		weaponeDmg wd = weaponeDmg.fromHash(dmgHash);

		if(wd.weaponeType == 4)
		{
			isBurn = true;
			BurnGo.Play();
		}

		if(PhotonNetwork.connected)
		{
			// Once health is at zero, no further damage RPCs are sent.
			if(Health > 0) view.RPC("dmg", PhotonTargets.All, wd.ToHash());
		}
		else dmg(wd.ToHash());
	}

	[RPC]
	private void dmg(string _dmg)
	{
		weaponeDmg wd = weaponeDmg.fromHash(_dmg);

		if(damageEffect) damageEffect.Emit();

        //Send damage to script
        tr.SendMessage("attackTome");
		
		//hp
		if(PhotonNetwork.isMasterClient)
		{
			// Damage of zero or less still plays the effect and calls attackTome, but changes no
			// state.
			if(wd.dmg <= 0) return;
			
			// Update calls agent.Stop every frame for about 0.3 seconds.
			stopTimer = 0.3f;
			Health -= wd.dmg;
			lastTakeDmgPlaerId = wd.playerID;
		}
	}

	private void Update()
	{
		if(stopTimer >= 0)
		{
			stopTimer -= Time.deltaTime;
			
			if(agent && agent.enabled) agent.Stop();
		}
		
		//BURN
		if(PhotonNetwork.isMasterClient && isBurn)
		{
			if(Health > 0)
			{
				// Burning drains 2.5 health per second, so 10 health lasts about 4 seconds.
				Health -= 2.5f * Time.deltaTime;
			}
		}

		if(PhotonNetwork.isMasterClient && Health <= 0)
		{
			ZomboDie();
		}
	}
	
	

	private void ZomboDie()
	{
        // The default of -1 skips the kill credit.
        if (lastTakeDmgPlaerId > 0)
        {
            
                PhotonPlayer p = PhotonPlayer.Find(lastTakeDmgPlaerId);
                if (p != null)
                {
                    // The cast assumes "zomboKill" holds an int, as PushButtonPlay sets it.
                    int zombokill = (int)p.customProperties["zomboKill"];
                    zombokill++;
                    ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable() {{"zomboKill", zombokill}};
                    p.SetCustomProperties(customProperties);
                }
            
        }

		if(deathPrefabs != null)
		{
			if(isBurn == false)
			{
				// Index 0 is the normal death prefab and index 1 the burning one, so both entries
				// are required.
				PhotonNetwork.InstantiateSceneObject(deathPrefabs[0].name, transform.position, transform.rotation, 0, null);
			}
			else
			{
				PhotonNetwork.InstantiateSceneObject(deathPrefabs[1].name, transform.position, transform.rotation, 0, null);
			}
		}
        PhotonNetwork.Destroy(this.gameObject);
    }
}
