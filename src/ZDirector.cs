/*
 * Keeps the count of tagged zombie objects near a cap that rises with the combined team size,
 * spawning on the master client only. A coroutine recounts zombies every second, and Update picks
 * the cap. PreSpawnOperator spawns while the count is below the cap and starts a random pause once
 * it is reached. SpawnManager picks an open spawner and a prefab by weighted chance, then
 * instantiates it over Photon.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Spawner{
	public Transform pref;
	public float spawnChance;//in percent
}

public class ZDirector : MonoBehaviour {

	public Spawner[] ZomboSpawnObject;
	public Transform[] zomboprefs;
	public float[] zombochance; //[100-50-25-12-6]
	public ZomboSpawn[] ZomboSpawners;
	public MainGameManager mgm;
	public int curZombo;
	float CoolDown;
	public int MaxZomboTo2 = 30;
	public int MaxZomboTo4 = 60;
	public int MaxZomboTo6 = 80;
	public int MaxZomboTo8 = 100;
	public int MaxZomboTo10 = 160;
	public int MaxZomboTo12 = 200;
	public int MaxZomboTo14 = 250;
	public int MaxZomboTo16 = 280;
	public int MaxZomboTo18 = 340;

	public float ZomboWaveCoolDown_min = 10f;
	public float ZomboWaveCoolDown_max = 20f;
	
	PhotonView view;


	void Start () {
		view = GetComponent<PhotonView>();
		StartCoroutine("CheackZombo");

		// Pairs each prefab with the chance at the same index, so zombochance needs at least as
		// many entries as zomboprefs.
		ZomboSpawnObject = new Spawner[zomboprefs.Length];
		for(int i=0; i < ZomboSpawnObject.Length; i++){
			Spawner s = new Spawner();
			s.pref = zomboprefs[i];
			s.spawnChance = zombochance[i];
			ZomboSpawnObject[i] = s;
		}
	}
	void ZomboChk(){
		foreach(var s in ZomboSpawnObject){
			Debug.Log("zombo " + s.pref + " chance " + s.spawnChance);
	   }
	}

	IEnumerator CheackZombo(){
		while(true){
			GameObject[] zombos = GameObject.FindGameObjectsWithTag("Zombo");
			// Between recounts SpawnManager increments curZombo itself, so spawns made within the
			// same second still count against the cap.
			curZombo = zombos.Length;
			yield return new WaitForSeconds(1f);
		}
	}

		void Update(){
		if (PhotonNetwork.isMasterClient && (mgm.BlueTeamNum + mgm.RedTeamNum > 0)) {
				// Example: with 5 players the cap is MaxZomboTo6, 80 by default; totals above 18
				// keep the 18-player cap.
				if(mgm.BlueTeamNum + mgm.RedTeamNum <= 2){
					PreSpawnOperator(this.MaxZomboTo2);
				} else
				if(mgm.BlueTeamNum + mgm.RedTeamNum > 2 & mgm.BlueTeamNum + mgm.RedTeamNum <= 4){
					PreSpawnOperator(this.MaxZomboTo4);
				} else
				if(mgm.BlueTeamNum + mgm.RedTeamNum > 4 & mgm.BlueTeamNum + mgm.RedTeamNum <= 6){
					PreSpawnOperator(this.MaxZomboTo6);
				} else
				if(mgm.BlueTeamNum + mgm.RedTeamNum > 6 & mgm.BlueTeamNum + mgm.RedTeamNum <= 8){
					PreSpawnOperator(this.MaxZomboTo8);
				} else
				if(mgm.BlueTeamNum + mgm.RedTeamNum > 8 & mgm.BlueTeamNum + mgm.RedTeamNum <= 10){
					PreSpawnOperator(this.MaxZomboTo10);
				} else
				if(mgm.BlueTeamNum + mgm.RedTeamNum > 10 & mgm.BlueTeamNum + mgm.RedTeamNum <= 12){
					PreSpawnOperator(this.MaxZomboTo12);
				} else
				if(mgm.BlueTeamNum + mgm.RedTeamNum > 12 & mgm.BlueTeamNum + mgm.RedTeamNum <= 14){
					PreSpawnOperator(this.MaxZomboTo14);
				} else
				if(mgm.BlueTeamNum + mgm.RedTeamNum > 14 & mgm.BlueTeamNum + mgm.RedTeamNum <= 16){
					PreSpawnOperator(this.MaxZomboTo16);
				} else
				if(mgm.BlueTeamNum + mgm.RedTeamNum > 16 & mgm.BlueTeamNum + mgm.RedTeamNum <= 18){
					PreSpawnOperator(this.MaxZomboTo18);
				} else{
					PreSpawnOperator(this.MaxZomboTo18);
				}

			if (CoolDown >= 0) {
				CoolDown -= Time.deltaTime;
			}

		}
	}
	void PreSpawnOperator(int maxMapZombo){
		// With no pause running, this spawns at most one zombie per frame until curZombo reaches
		// the cap.
		if (curZombo < maxMapZombo&& CoolDown <= 0) {
				SpawnManager();
		}

		// Every frame at or above the cap sets a new pause, so the 10 to 20 second default
		// countdown only runs down once the count drops below the cap.
		if (curZombo >= maxMapZombo) {
			CoolDown = Random.Range(this.ZomboWaveCoolDown_min, ZomboWaveCoolDown_max);
		}
	}

	Transform zombo(){
		// Prefabs are tried in array order and the first whose roll succeeds is used; if every
		// roll fails, one is picked uniformly.
		foreach(var s in ZomboSpawnObject){
			if(spawnRandom(s.spawnChance)){
				return s.pref;
			}
		}
		int ZomboIndex = Random.Range(0, ZomboSpawnObject.Length);
		return ZomboSpawnObject[ZomboIndex].pref;
	}

	bool spawnRandom(float chance){
		// Each Random.Range(0, 100) draw is even half the time, so the bands give 50%, 25% (two
		// draws), 6.25% (four) and about 0.39% (eight); a NaN chance returns false.
		if (chance >= 50) {
			return Random.Range (0, 100) % 2 == 0;
		} else 
		if (chance < 50 & chance >= 25) {
			return  (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0);
		} else 
		if (chance < 25 & chance >= 12) {
			return (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0);
		} else 
		if (chance < 12) {
			return (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0) && (Random.Range (0, 100) % 2 == 0);
		} else {
			return false;
		}
	}

	void SpawnManager(){
		if (PhotonNetwork.isMasterClient) {
			// This guarantees at least one usable spawner, so the retry loop below can end.
			if(System.Array.TrueForAll(ZomboSpawners, sp => !sp.isCanSpawn)) return;
			int SpawnIndex = Random.Range(0,ZomboSpawners.Length);
			Vector3 opoint = Vector3.zero;
			while(!ZomboSpawners[SpawnIndex].isCanSpawn){
				SpawnIndex = Random.Range(0,ZomboSpawners.Length);
			}		
			opoint = ZomboSpawners[SpawnIndex].transform.position;
			Transform z  = zombo();
			if(z!=null){
				spawn(z.name, opoint);
			}else{	return;}
			curZombo++;
		}
	}
	void spawn(string nam, Vector3 pos){
		// Creates a room-owned object in group 0 by prefab name, so the prefab must be loadable
		// under that name.
		PhotonNetwork.InstantiateSceneObject (nam, pos, Quaternion.identity,	0,null);
	}
}
