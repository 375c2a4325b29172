/*
 * Tracks match state and reloads the level when a match ends. Coroutines started in Start poll the
 * scene: PlayerCheacker recounts players per team every half second and PointStateCheacker
 * recounts points held per team every 0.06 seconds, both on the master client only.
 * LineStateCheacker tints each line between consecutive points by team through texture offset.
 * Update ends the match when one team holds every point or gameTime runs out, then starts RESTART,
 * which reloads the current level after 10 seconds. Team values are 1 for red, -1 for blue and 0
 * for neutral.
 */
using UnityEngine;
using System.Collections;

public class MainGameManager : MonoBehaviour {

	
	public int RedTeamNum;
	public int BlueTeamNum;
	public PointActivator[] 	PointActivators;
	public Transform[]	LineActivators;
	
	public int	RedPoint;
	public int BluePoint;
	
	public ZDirector 			zDirector;
	
	public bool restart = false;
	public float gameTime = 600;
	// Use this for initialization
	void Start () {
		StartCoroutine("PlayerCheacker");
		StartCoroutine("PointStateCheacker");
		StartCoroutine("LineStateCheacker");
		Screen.showCursor=true;
		// The inspector value of gameTime is replaced here by staticManager.battleTime.
		gameTime = staticManager.battleTime;
	}
	
	IEnumerator	PlayerCheacker(){
		while(true){
			if(PhotonNetwork.isMasterClient){
				GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
				// The counts are reset before each pass, so a player who has left is dropped on
				// the next poll.
				RedTeamNum = 0;
				BlueTeamNum = 0;
				foreach(GameObject pl in Players){
					if(pl != null && pl.GetComponent<playerInfo>()){
						int team = pl.GetComponent<playerInfo>().myTeam;
						// AddPlayer ignores indexId, so 0 is passed.
						AddPlayer(team, 0);
					}
				}
			}
			yield return  new WaitForSeconds(0.5f);
		}
	}
	
	public void AddPlayer(int team, int indexId)
	{
		if(team == 1)
		{
			RedTeamNum++;
		}
		if(team == -1)
		{
			BlueTeamNum++;
		}
	}
	
	public void DelPlayer(int team, int indexId)
	{
	}
	
	IEnumerator	PointStateCheacker(){
		while(true){
			if(PhotonNetwork.isMasterClient){
				RedPoint = 0;
				BluePoint = 0;
				foreach(PointActivator point in PointActivators){
					if(point != null){
						int team = point.Fraction;
						if(team == 1){
							RedPoint++;
						}
						if(team == -1){
							BluePoint++;
						}
					}
				}
			}
			yield return new WaitForSeconds(0.06f);
		}

	}
	
	IEnumerator LineStateCheacker() {
		while(true){
			for(int i = 0; i < LineActivators.Length; i++){
				// Line i takes its colour from points i and i+1. A held point wins when the other
				// is neutral, matching owners keep their colour, and two different owners or two
				// neutral points show neutral.
				int curActivator = PointActivators[i].Fraction;
				int nextActivator = PointActivators[i+1].Fraction;
				if(curActivator != 0 && nextActivator == 0){
					Renderer[] lines = LineActivators[i].GetComponentsInChildren<Renderer>();
					foreach(Renderer li in lines){
						if(li != null){
							li.material.mainTextureOffset = ActivatorColor(curActivator);
						}
					}
				}else if(curActivator != 0 && nextActivator != 0 && curActivator == nextActivator){
					Renderer[] lines = LineActivators[i].GetComponentsInChildren<Renderer>();
					foreach(Renderer li in lines){
						if(li != null){
							li.material.mainTextureOffset = ActivatorColor(curActivator);
						}
					}
				} else if(curActivator == 0 && nextActivator != 0){
					Renderer[] lines =LineActivators[i].GetComponentsInChildren<Renderer>();
					foreach(Renderer li in lines){
						if(li != null){
							li.material.mainTextureOffset = ActivatorColor(nextActivator);
						}
					}
				} else if(curActivator != 0 && nextActivator != 0 || curActivator == 0 && nextActivator == 0){
					Renderer[] lines =LineActivators[i].GetComponentsInChildren<Renderer>();
					foreach(Renderer li in lines){
						if(li != null){
							li.material.mainTextureOffset = ActivatorColor(0);
						}
					}
				}
			}
			yield return new WaitForSeconds(0.5f);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(!restart){
			// With 5 points, RedPoint reaching 5 means red holds all of them. Setting restart
			// keeps this block from running again, and the polling coroutines are stopped while
			// RESTART waits.
			if(RedPoint >= PointActivators.Length || BluePoint >= PointActivators.Length){
				StartCoroutine("RESTART");
				StopCoroutine("PointStateCheacker");
				StopCoroutine("LineStateCheacker");
				restart = true;
			}
			
			if(zDirector != null){
				if(BlueTeamNum > -1 && RedTeamNum > -1){
					zDirector.enabled = true;
				}else{
					zDirector.enabled = false;
				}
			}else{
				Debug.LogError("ADD ZDIRECTOR IN MAINGAMEMANAGER => Code.pref");
			}
			if(PhotonNetwork.isMasterClient){
				// Only the master client counts gameTime down.
				gameTime -= Time.deltaTime;
			}
		}
		if(gameTime <= 0){
			StartCoroutine("RESTART");
			StopCoroutine("PointStateCheacker");
			StopCoroutine("LineStateCheacker");
			restart = true;
		}
	}
	
	IEnumerator RESTART(){
		yield return new WaitForSeconds(10);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	private Vector2 ActivatorColor(int num){
		// Each value is a texture offset that selects a colour band; any unknown team value falls
		// back to the neutral band.
		if(num == 0) return new Vector2(0.3f,0.35f);//нейтральная
		if(num == 1) return new Vector2(0.3f,0.7f); //красная
		if(num == -1) return new Vector2(0.3f,0); // синяя

		return new Vector2(0.3f,0.35f); //по всякому случаю
	}
}
