/*
 * Drives a networked bot on a NavMeshAgent, and the targeting decisions run only on the Photon
 * master client. Start adds a 5-unit trigger sphere for sensing and picks a role. Three coroutines
 * then run: ChangeAItype rerolls the role every 15 seconds, TargetUpdater sets the agent's
 * destination every 3 seconds, and iUpdate sends Fire to all clients every half second while
 * battleTarget is set. OnTriggerStay sets battleTarget and OnTriggerExit clears it. Fire and
 * StopFire broadcast LookTo and LookToStop down the bot's hierarchy.
 */
using UnityEngine;
using System.Collections;

public class BotAI : MonoBehaviour {
	public AI 				AiType;
	public Transform 		battleTarget;
	public Transform 		walkTarget;
	public Transform 		helpTarget;
	
	public 	playerInfo	 	pinfo;
	private Transform 		me;
	private NavMeshAgent 	nav;
	private SphereCollider 	collider;
	private PhotonView 		view;
	private bool			_fire;
	
	void Start(){
		me 			= transform;
		nav 		= GetComponent<NavMeshAgent>();
		nav.enabled	= true;
		collider	= gameObject.AddComponent<SphereCollider>();
		collider.radius = 5;
		collider.isTrigger 	= true;
		view				= GetComponent<PhotonView>();
		// The integer Range excludes its upper bound, so i runs from 0 to 9 and only 0 picks heal,
		// a 10% chance; ChangeAItype later rerolls it 50/50.
		int  i				= UnityEngine.Random.Range(0,10);
		if(i == 0){
			Init(AI.heal);
		}else{
			Init(AI.dps);
		}
		StartCoroutine("TargetUpdater");
		StartCoroutine("iUpdate");
		StartCoroutine("ChangeAItype");
	}
	public 	void Init(AI type){
		AiType = type;
	}

	
	private IEnumerator ChangeAItype(){
		while(true){
			int i = UnityEngine.Random.Range(0,2);
			if(i == 0){
				Init(AI.heal);
			}else{
				Init(AI.dps);
			}
			yield return new WaitForSeconds(15);
		}
	}
	
	private IEnumerator iUpdate(){
		while(true){
			if(PhotonNetwork.isMasterClient){
				if(battleTarget != null){
					view.RPC("Fire",PhotonTargets.All, battleTarget.position);
					// Turning off updateRotation stops the agent from rotating the bot while a
					// target is held.
					nav.updateRotation = false;
				}else{
					nav.updateRotation = true;
				}
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	void OnTriggerStay(Collider other){
		if(PhotonNetwork.isMasterClient){
			if(other.tag == "Zombo" || other.tag == "Player"){
				if(other.tag == "Player"){
					// An enemy player in range also sends walkTarget to the nearest enemy, while a
					// teammate clears battleTarget and returns early so it is never targeted.
					if(other.GetComponent<playerInfo>().myTeam != GetComponent<playerInfo>().myTeam){
						walkTarget = GetEnemy();
					}else if(other.GetComponent<playerInfo>().myTeam == GetComponent<playerInfo>().myTeam){
						battleTarget = null;
						return;
					}
				}
				if(battleTarget == null){
					battleTarget = other.transform;
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		if(PhotonNetwork.isMasterClient){
			if(other.tag == "Zombo" || other.tag == "Player"){
				battleTarget = null;
				view.RPC("StopFire",PhotonTargets.All);
			}
		}
	}
	
	
	[RPC]
	void Fire(Vector3 target){
		if(me != null){
			me.BroadcastMessage("LookTo", target,SendMessageOptions.DontRequireReceiver);
		}
	}
	[RPC]
	void StopFire(){
		if(me != null){
			me.BroadcastMessage("LookToStop", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private IEnumerator TargetUpdater(){
		yield return new WaitForEndOfFrame();
		while(true){
			if(PhotonNetwork.isMasterClient){
				if(AiType == AI.heal){
					walkTarget = GetCPoint();
					if(walkTarget != null){
						nav.destination = walkTarget.position;
					}
				}else if(AiType == AI.dps){
					// dps bots head for the nearest enemy player and fall back to the nearest
					// capturable point only when none is found.
					walkTarget = GetEnemy();
					if(walkTarget == null){
						walkTarget = GetCPoint();
					}
					if(walkTarget!= null){
						nav.destination = walkTarget.position;
					}
				}
			}
			yield return new WaitForSeconds(3);
		}
	}
	
	private Transform GetCPoint(){
		Transform ret 		= null;
		float	  dist		= 50000;
		GameObject[] ps 	= GameObject.FindGameObjectsWithTag("ControllPoint");
		foreach(GameObject pi in ps){
			if(pi == null) continue;
			float f = Vector3.Distance(pi.transform.position,me.position);
			// A point qualifies only if it is nearer than the best so far, not held by this bot's
			// team, and open to that team according to CanCapture; points 50000 or more away are
			// never picked.
			if(f < dist && pi.GetComponent<PointActivator>().Fraction != pinfo.myTeam && CanCapture(pi.GetComponent<PointActivator>())){	
				dist 	= f;
				ret 	= pi.transform;
			}
		}
		return ret;
	}
	
	private bool CanCapture(PointActivator point){
		// Team 1 reads CanActivRed and team -1 reads CanActivBlue; any other team value can
		// capture nothing.
		if(pinfo.myTeam == 1){
			return point.CanActivRed;
		}else if(pinfo.myTeam == -1){
			return point.CanActivBlue;
		}
		return false;
	}
	
	private Transform GetEnemy(){
		Transform ret 		= null;
		float	  dist		= 50000;
		GameObject[] ps 	= GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject pi in ps){
			if(pi == null) return null;
			float f = Vector3.Distance(pi.transform.position,me.position);
			if(f < dist && pi.GetComponent<playerInfo>().myTeam != pinfo.myTeam){
				dist 	= f;
				ret 	= pi.transform;
			}
		}
		return ret;
	}
}
