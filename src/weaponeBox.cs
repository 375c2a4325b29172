/*
 * Runs a weapon pickup that hands its weapon type to a player who touches it and then goes on
 * cooldown. Only the master client grants pickups and counts the timer down; the timer is sent
 * over Photon so every client hides the pickup's visual object while it is above zero.
 */
using UnityEngine;

public class weaponeBox : MonoBehaviour {
	
	public GameObject go;
	public GameObject weapone;
	
	private float curTimer = 0;
	
	public int WeaponeType = 1;
	public float cdTimer = 10;

	private PhotonView view;
	
	// Use this for initialization
	void Start () {
		view = GetComponent<PhotonView>();
		UpdateWeapone();
	}
	
	void UpdateWeapone()
	{
		
		// Replaces any previous visual; a visual name of none leaves the box without a model.
		if(weapone!=null)
		{
			Destroy(weapone);
		}
		if(staticManager.weaponeVisual(WeaponeType)!="none")
		{
			weapone = Instantiate(Resources.Load<GameObject>(staticManager.weaponeVisual(WeaponeType)),go.transform.position,Quaternion.identity) as GameObject;
			weapone.transform.parent = go.transform;
			weapone.transform.localRotation = Quaternion.identity;
		}
	}
	// Update is called once per frame
	void Update () {
		if(PhotonNetwork.isMasterClient)
		{
			if(curTimer > 0)
			{
				curTimer-=Time.deltaTime;
			}
		}
		
		// Runs on every client, so remote copies hide and show the pickup from the synced timer.
		if(curTimer > 0)
		{
			go.SetActive(false);	
		}
		else
		{
			go.SetActive(true);	
		}		
	}
	
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		
		if(stream.isWriting)
		{
			stream.SendNext(curTimer);		
			}
		else
		{
			curTimer = (float)stream.ReceiveNext();			
		}			
	}
	
	void  OnTriggerEnter (Collider other)
	{
		if(PhotonNetwork.isMasterClient)
		{
			if(other.tag == "Player" && curTimer <= 0 )
			{
				
				
				other.BroadcastMessage("TakeWeapone",WeaponeType,SendMessageOptions.DontRequireReceiver);
					
				curTimer = cdTimer;		
			}
		}
	}
	
	/// <summary>
	/// Covers a player already standing in the box when the cooldown ends, who would raise no new
	/// enter event.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		
		if(PhotonNetwork.isMasterClient)
		{
			if(other.tag == "Player" && curTimer <= 0 )
			{
			
				other.BroadcastMessage("TakeWeapone",WeaponeType,SendMessageOptions.DontRequireReceiver);
				
				curTimer = cdTimer;		
			}
		}
	}
}
