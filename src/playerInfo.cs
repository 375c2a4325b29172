/*
 * Holds a player's team and weapon, hands the team and itself to the weapon's weaponeInfo on
 * Start, and turns the player level toward a target while telling the weapon to start or stop
 * firing.
 */
using UnityEngine;

public class playerInfo : MonoBehaviour
{
	public int myTeam;
	public PhotonView view;
	public GameObject weapone;

	void Awake()
	{
		view = GetComponent<PhotonView>();
	}

	void Start()
	{
		weaponeInfo w = weapone.GetComponent<weaponeInfo>();
		w.team = myTeam;
		w.pInfo = this;
	}

	void TakeWeapone(int type)
	{
		weapone.GetComponent<weaponeInfo>().type = type;
	}

	void LookTo(Vector3 target)
	{
		transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
		weapone.BroadcastMessage("StartFire", SendMessageOptions.DontRequireReceiver);
	}

	void LookToStop()
	{
		weapone.BroadcastMessage("StopFire", SendMessageOptions.DontRequireReceiver);
	}
}
