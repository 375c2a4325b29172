/*
 * Spawns the local player for the chosen team at that team's spawn point over the network, resumes
 * the Photon message queue once the map starts, and goes back to level 0 on disconnect.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public GameObject playerPrefab;
	public Transform redSpawn;
	public Transform blueSpawn;

	void Start()
	{
		//MainMenuScript paused the queue while the map loaded
		PhotonNetwork.isMessageQueueRunning = true;
	}

	public void StartWithRed()
	{
		Spawn(1, redSpawn);
	}

	public void StartWithBlue()
	{
		Spawn(-1, blueSpawn);
	}

	void Spawn(int team, Transform point)
	{
		GameObject pl = PhotonNetwork.Instantiate(playerPrefab.name, point.position, point.rotation, 0);
		pl.GetComponent<playerInfo>().myTeam = team;
	}

	public static bool GameCanClickHere()
	{
		return inGUIScript.gameWindow == 1;
	}

	//pause menu's Main Menu
	void OnDisconnectedFromPhoton()
	{
		Application.LoadLevel(0);
	}
}
