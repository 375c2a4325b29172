/*
 * Turns this trigger volume into a kill zone while _setActive is true. Every tenth frame, the
 * render objects are set active or inactive to match the flag. Every second frame, a large
 * OnDamage hash is sent to Zombo-tagged objects within radiusForZombie. Non-trigger Player
 * colliders that enter get Damage 1000, unless their playerInfo team equals friendlyTeam. Each hit
 * calls laserEnabled on all clients through Photon to show the laser, and Update hides it again
 * every fiftieth frame.
 */
using UnityEngine;

public class BaseZoneKiller : MonoBehaviour
{	
	public bool 	_setActive;
	public int		friendlyTeam;
	public float	radiusForZombie = 2.5f;
	public GameObject[] render;
	public GameObject laser;
	public PhotonView view;
	
	void Awake(){
		view = GetComponent<PhotonView>();
	}
	
	
	void OnDrawGizmos(){
		Gizmos.color = new Color(0.234f,0f,0.255f,0.25f);
    	Gizmos.DrawCube(collider.bounds.center, collider.bounds.size);
	}
	
	void OnDrawGizmosSelected(){
    	Gizmos.color = new Color(0.234f,0f,0.255f,0.75f);
    	Gizmos.DrawCube(collider.bounds.center, collider.bounds.size);
	}
	
	void Update(){
		if(Time.frameCount % 10 == 0){
			foreach(GameObject go in render){
				go.SetActive(_setActive);
			}
		}
		
		if(Time.frameCount % 50==0 && laser != null && laser.activeSelf){
			laser.SetActive(false);
		}
		
		if(_setActive && Time.frameCount % 2 == 0){
			GameObject[] zombos = GameObject.FindGameObjectsWithTag("Zombo");
			foreach(GameObject go in zombos){
				// The zombie check measures distance from this object's position, not from the
				// collider bounds.
				if(Vector3.Distance(go.transform.position,transform.position) <= radiusForZombie){
					weaponeDmg wd = new weaponeDmg();
					wd.weaponeType = 1000;
					wd.dmg = 10000;
					go.SendMessage("OnDamage",wd.ToHash(),SendMessageOptions.DontRequireReceiver);
					view.RPC("laserEnabled",PhotonTargets.All);
				}
			}
		}
	}
	
	[RPC]
	void laserEnabled(){
		if(laser == null) return;
		if(laser.activeSelf) return;
		if(!laser.activeSelf){
			laser.SetActive(true);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(_setActive && !other.isTrigger){
			if(other.transform.tag == "Player")
			{
				playerInfo info = other.transform.GetComponent<playerInfo>();
				if(info != null && info.myTeam == friendlyTeam){
					return;
        		}
				other.SendMessage("Damage", 1000,SendMessageOptions.DontRequireReceiver);
				view.RPC("laserEnabled",PhotonTargets.All);
			}
		}
	}
}
