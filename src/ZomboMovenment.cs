/*
 * Synchronises an enemy's pose, health and burn flag over Photon and steers it toward players when
 * it is hit. The owner writes position, rotation, Health and isBurn on each serialization. Other
 * clients read them back in the same order, overwrite ZomboHP's values, and ease the transform
 * toward the received pose in Update.
 */
using UnityEngine;

public class ZomboMovenment : Photon.MonoBehaviour
{
	private Vector3 correctPlayerPos = Vector3.zero; //We lerp towards this
	private Quaternion correctPlayerRot = Quaternion.identity; //We lerp towards this

	private Transform me;

	public ZomboHP health;
	
	private void Awake()
	{
		me = transform;
	}

	
	// 发送数据 send data
	private void OnPhotonSerializeViewBase(PhotonStream stream, PhotonMessageInfo info)
	{
		// Reads must follow this exact write order, or the casts below fail.
		if (stream.isWriting)
		{
			stream.SendNext(me.position);
			stream.SendNext(me.rotation);
			stream.SendNext(health.Health);
			stream.SendNext(health.isBurn);
		}
		else
		{
			correctPlayerPos = (Vector3)stream.ReceiveNext();
			correctPlayerRot = (Quaternion)stream.ReceiveNext();
			health.Health = (float)stream.ReceiveNext();
			health.isBurn = (bool)stream.ReceiveNext ();
		}
	}

	private void Update()
	{
		if(!photonView.isMine)
		{
			// A zero position means no pose has arrived yet, so the object stays where it spawned.
			if(correctPlayerPos == Vector3.zero) return;

			// Each frame closes deltaTime*2 of the gap, about 0.033 at 60 fps.
			me.position = Vector3.Lerp(me.position, correctPlayerPos, Time.deltaTime * 2);
			me.rotation = Quaternion.Lerp(me.rotation, correctPlayerRot, Time.deltaTime * 2);
		}
	}

	private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		OnPhotonSerializeViewBase(stream, info);
	}

	//ZomboHP sends it on every hit: go for the nearest player
	private void attackTome()
	{
		Transform target = null;
		// Players farther than 50000 units are never chosen as targets.
		float dist = 50000;
		foreach(GameObject pl in GameObject.FindGameObjectsWithTag("Player"))
		{
			float f = Vector3.Distance(pl.transform.position, me.position);
			if(f < dist)
			{
				dist = f;
				target = pl.transform;
			}
		}
		if(target != null) health.agent.destination = target.position;
	}
	
}
