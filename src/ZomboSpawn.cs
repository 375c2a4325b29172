/*
 * On the master client, marks this spawn area as blocked while a collider tagged Player,
 * PlayerBlue or PlayerRed is inside its trigger.
 */
using UnityEngine;

public class ZomboSpawn : UnityEngine.MonoBehaviour
{
	public bool isCanSpawn = true;

	private void OnTriggerEnter(Collider other)
	{
		if(PhotonNetwork.isMasterClient)
		{
			if(other.tag == "Player" || other.tag == "PlayerBlue" || other.tag == "PlayerRed")
			{
				isCanSpawn = false;
			}
		}
	}
	//STAY
	void OnTriggerStay(Collider other)
	{
		if(PhotonNetwork.isMasterClient)
		{
			if(other.tag == "Player" || other.tag == "PlayerBlue" || other.tag == "PlayerRed")
			{
				isCanSpawn = false;
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(PhotonNetwork.isMasterClient)
		{
			if(other.tag == "Player" || other.tag == "PlayerBlue" || other.tag == "PlayerRed")
			{
				// One player leaving clears the flag even if another remains, until OnTriggerStay
				// blocks it again.
				isCanSpawn = true;
			}
		}
	}
}
