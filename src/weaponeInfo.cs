/*
 * Holds a weapon's team, type and owner, and plays or stops its particles.
 */
using UnityEngine;

public class weaponeInfo : MonoBehaviour
{
	public int team;
	public int type = 1;
	public playerInfo pInfo;

	void StartFire()
	{
		particleSystem.Play();
	}

	void StopFire()
	{
		particleSystem.Stop();
	}
}
