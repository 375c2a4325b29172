/*
 * Handles the player's team choice and the team's radar markers. The static PushButtonPlay goes
 * through the instance set in Start to start the GameManager as blue (-1) or red (1). It then
 * switches to the game window, enables the radar camera and resets the local player's Photon
 * properties. Once a team is set, Update turns on that team's marker sprites every 100 frames.
 */
using UnityEngine;
using System.Collections;

public class inGUIScript : UnityEngine.MonoBehaviour
{
	//0 - play window, 1 - game window
	public static int gameWindow = 0;
	public static class window
	{
		public const int mainMenu = 0;
	}
	private Camera radar;


	public static inGUIScript instance;
	private int _team;


	private void Start()
	{
		gameWindow = 0;
		GameObject radarObj = GameObject.Find("Radar_camera");
		if (radarObj!=null) {
			radar = radarObj.GetComponent<Camera>();
		}

		// PushButtonPlay fails if it is called before this assignment runs.
		instance = this;
	}

	public static void PushButtonPlay(int team)
	{
		int id = PhotonNetwork.player.ID;
		instance.pushButtonPlay(team, id);
		
		MainMenuScript.window = 0;
		gameWindow = 1;
		ChooseGUI.curTeam = 0;

		if(instance.radar != null) instance.radar.enabled = true;

		// These starting values include zomboKill, which ZomboHP reads as an int when it credits a
		// kill.
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable() {
			{"team", team},
			{"weapone", 1},
			{"death", 0},
			{"playerKill", 0},
			{"zomboKill", 0},
		};

		PhotonNetwork.player.SetCustomProperties (customProperties);
	}

	public void pushButtonPlay(int team, int id)
	{
		GameManager gm = GameObject.Find("Code").GetComponent<GameManager>();
		if(team == -1)
		{			
			gm.StartWithBlue();
		}
		else if(team == 1)
		{
			gm.StartWithRed();
		}
		else Debug.LogWarning("Error Team");

		// Values other than -1 or 1 are still stored, and Update then enables no markers.
		_team = team;
	}

	private void Update()
	{	
		// The single & evaluates both sides, and a team of 0 skips the marker pass.
		if(Time.frameCount % 100 == 0 & _team != 0)
		{
			if(radar == null) Debug.LogError("Not find radar, add obj with name: Radar_camera");

			
			if(_team == -1) 
			{
				GameObject[] obj = GameObject.FindGameObjectsWithTag("marker_Blue");
				foreach(GameObject pkt in obj) 
				{
					pkt.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
			else if(_team == 1) 
			{
				GameObject[] obj = GameObject.FindGameObjectsWithTag("marker_Red");
				foreach(GameObject pkt in obj) 
				{
					pkt.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
		}
	}
}
