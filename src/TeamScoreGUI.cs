/*
 * Draws the match HUD, a scoreboard, a pause menu and an end-of-match screen with Unity's
 * immediate-mode GUI. A coroutine started in Start rebuilds the player list from Photon custom
 * properties every 0.3 seconds, and OnGUI reads that list plus the scores, team sizes and time
 * from the main game manager. The end screen appears once either team's point count reaches the
 * number of capture points or the manager's restart flag is set, and Update runs a countdown under
 * the same test.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Snapshot of one networked player; team is 1, -1 or 0, and the stat fields stay 0 when the player
/// has no team property.
/// </summary>
public class PlayerData{
	public string name;
	public int id;
	public int team;
	public int death;
	public int kill;
	public int zomboKill;
}

public class TeamScoreGUI : MonoBehaviour {

	public PlayerData[] gamers;
	public MainGameManager _mainGameManager;
	public ChooseGUI chooseGUI;
	bool endGame = false;
	bool pauseMenu = false;
	/// <summary>
	/// Seconds shown in the restart countdown; it only decreases while the end condition holds and
	/// is not reset here.
	/// </summary>
	float timer = 10f;
	float gameTime = 600f;

	void Start () {
		// StartCoroutine runs the coroutine up to its first yield at once, so gamers is filled
		// before the first OnGUI call.
		StartCoroutine("voidPlayerList");
	}

	void OnGUI(){
		if (inGUIScript.gameWindow != inGUIScript.window.mainMenu) {
			GUI.Box (new Rect (Screen.width * 0.5f - 55, Screen.height * 0.01f, 50, 45), string.Empty);
			GUI.Box (new Rect (Screen.width * 0.5f + 5, Screen.height * 0.01f, 50, 45), string.Empty);
			
			GUI.Label (new Rect (Screen.width * 0.5f - 55, Screen.height * 0.015f, 50, 50), string.Empty + _mainGameManager.RedPoint, chooseGUI.team_redFont);
			GUI.Label (new Rect (Screen.width * 0.5f + 5, Screen.height * 0.015f, 50, 50), string.Empty + _mainGameManager.BluePoint, chooseGUI.team_blueFont);

			GUI.Label (new Rect (Screen.width * 0.5f - 165, Screen.height * 0.01f, 100, 50), "Mega team \n" + _mainGameManager.RedTeamNum + " / 9", chooseGUI.redFont);
			GUI.Label (new Rect (Screen.width * 0.5f + 60, Screen.height * 0.01f, 100, 50), "Ultra team \n" + _mainGameManager.BlueTeamNum + " / 9", chooseGUI.blueFont);

			GUI.Label (new Rect(Screen.width*0.5f-23, Screen.height*0.1f,100,50), string.Empty + Console.TimeToString(_mainGameManager.gameTime), chooseGUI.blueFont);
			// endGame follows the manager's restart flag only while this HUD branch runs; in the
			// main menu state it keeps its last value.
			endGame = _mainGameManager.restart;
		}
		if(Input.GetKey (KeyCode.E) || (MainMenuScript.JoyEnabled && Input.GetButton("joyY")) || pauseMenu){
			// k, k2 and k3 count the rows drawn for teams 1, -1 and 0; each row is 15 pixels, and
			// each later section is shifted down by the rows above it.
			int k = 0;
			int k2 = 0;
			int k3 = 0;
			GUI.Box(new Rect(Screen.width*0.5f - 200, Screen.height*0.5f - 140, 400, 280 + gamers.Length *10), string.Empty);
			GUI.color = Color.white;
			GUI.Label(new Rect(Screen.width*0.5f - 190, Screen.height*0.5f - 135, 200, 30), "name:");
			GUI.Label(new Rect(Screen.width*0.5f - 20, Screen.height*0.5f - 135, 60, 30), "death:");
			GUI.Label(new Rect(Screen.width*0.5f + 30 , Screen.height*0.5f - 135, 60, 30), "kills:");
			GUI.Label(new Rect(Screen.width*0.5f + 80 , Screen.height*0.5f - 135, 80, 30), "zombie kills:");
			foreach(var ch in gamers){
				if(ch.team == 1){
					k++;
					GUI.color = Color.red;
					GUI.Label(new Rect(Screen.width*0.5f - 190, Screen.height*0.5f - 115 + 15*k, 250, 30), string.Empty + ch.name);
					GUI.Label(new Rect(Screen.width*0.5f - 20, Screen.height*0.5f - 115 + 15*k, 250, 30), string.Empty + ch.death);
					GUI.Label(new Rect(Screen.width*0.5f + 30 , Screen.height*0.5f - 115 + 15*k, 250, 30), string.Empty + ch.kill);
					GUI.Label(new Rect(Screen.width*0.5f + 80 , Screen.height*0.5f - 115 + 15*k, 250, 30), string.Empty + ch.zomboKill);
				}
			}
			foreach(var ch in gamers){
				if(ch.team == -1){
					k2++;
					GUI.color = Color.cyan;
					// Example: with three team 1 rows the blue header sits at centre -65+45 = -20
					// and its first row at -65+15+45 = -5, just below the header.
					GUI.Label(new Rect(Screen.width*0.5f - 190, Screen.height*0.5f - 65 + 15*k2 + 15*k, 250, 30), string.Empty + ch.name);
					GUI.Label(new Rect(Screen.width*0.5f - 20, Screen.height*0.5f - 65 + 15*k2 + 15*k, 250, 30), string.Empty + ch.death);
					GUI.Label(new Rect(Screen.width*0.5f + 30 , Screen.height*0.5f - 65 + 15*k2 + 15*k, 250, 30), string.Empty + ch.kill);
					GUI.Label(new Rect(Screen.width*0.5f + 80 , Screen.height*0.5f - 65 + 15*k2 + 15*k, 250, 30), string.Empty + ch.zomboKill);
				}
			}
			foreach(var ch in gamers){
				if(ch.team == 0){
					k3++;
					GUI.color = Color.white;
					GUI.Label(new Rect(Screen.width*0.5f - 190, Screen.height*0.5f + -5 + 15*k3 + 15*k2 + 15*k, 250, 30), string.Empty + ch.name);
				}
			}
			GUI.color = Color.red;
			GUI.Label(new Rect(Screen.width*0.5f - 190, Screen.height*0.5f - 115, 200, 30), "===== MEGA TEAM =====");
			GUI.color = Color.cyan;
			GUI.Label(new Rect(Screen.width*0.5f - 190, Screen.height*0.5f - 65 + 15*k, 200, 30), "===== ULTRA TEAM =====");
			GUI.color = Color.white;
			GUI.Label(new Rect(Screen.width*0.5f - 190, Screen.height*0.5f - 5 + 15*k + 15*k2, 200, 30), "===== GHOST =====");

			if(pauseMenu){
				GUI.color = Color.white;
				GUI.Box(new Rect(Screen.width*0.78f, Screen.height*0.5f - 140 , 150, 280 + (k+k2+k3) *10), "Menu");
				if(GUI.Button(new Rect(Screen.width*0.78f + 15 , Screen.height*0.5f - 120,120,50), MainMenuGUI.resTxt)){
						if(!MainMenuGUI.fullScreen){
							// Full screen uses the last entry of the main menu's resolutions list,
							// while windowed mode uses a fixed 1000x640; the label is then swapped
							// to name the opposite mode.
							Screen.SetResolution(MainMenuGUI.instance.resolutions[MainMenuGUI.instance.resolutions.Length - 1].width,
							                     MainMenuGUI.instance.resolutions[MainMenuGUI.instance.resolutions.Length - 1].height, true);
							MainMenuGUI.fullScreen = true;
							MainMenuGUI.resTxt = "Windowed Mode";
						}else{
							Screen.SetResolution(1000, 640, false);
							MainMenuGUI.fullScreen = false;
							MainMenuGUI.resTxt = "Full Screen";
						}
				}
				// The label is refreshed from soundMode on every GUI pass, so it follows changes
				// made elsewhere.
				MainMenuGUI.soundTxt = staticManager.soundMode?"Enabled sound":"Muted sound";
				if(GUI.Button(new Rect(Screen.width*0.78f + 15 , Screen.height*0.5f - 60,120,50), MainMenuGUI.soundTxt)){
						if(staticManager.soundMode){ 
							staticManager.soundMode = false; 
						} else { 
							staticManager.soundMode = true; 
						}
				}
				if(GUI.Button(new Rect(Screen.width*0.78f + 15, Screen.height*0.5f,120,50), "Main Menu")){
					PhotonNetwork.LeaveRoom ();
					PhotonNetwork.Disconnect ();		
				}
				if(GUI.Button(new Rect(Screen.width*0.78f + 15, Screen.height*0.5f + 60,120,50), "Back to game")){
					pauseMenu = !pauseMenu;
					// Same toggle as the Escape handling in Update; the cursor is visible exactly
					// while the pause menu is open.
					Screen.showCursor = pauseMenu;
				}
			}
		}
		// This end test is repeated in Update, and both must stay the same or the countdown and
		// the end screen would disagree.
		if (_mainGameManager.RedPoint >= _mainGameManager.PointActivators.Length || _mainGameManager.BluePoint >= _mainGameManager.PointActivators.Length || endGame){
			winWindow();
		}
	}
	void winWindow(){
		if(chooseGUI.A10Logo!= null){
			GUI.DrawTexture(new Rect(Screen.width - 296,10, 286,90), chooseGUI.A10Logo);
		}
		GUI.DrawTexture(new Rect(Screen.width*0.5f - 519 * chooseGUI.scaleModeX, Screen.height*0.5f - 331 * chooseGUI.scaleModeX, 1038 * chooseGUI.scaleModeX,663 * chooseGUI.scaleModeX), chooseGUI.bg);
		if (_mainGameManager.RedPoint > _mainGameManager.BluePoint) {
			GUI.DrawTexture(new Rect(Screen.width*0.5f - 519 * chooseGUI.scaleModeX, Screen.height*0.5f - 331 * chooseGUI.scaleModeX, 1038 * chooseGUI.scaleModeX,663 * chooseGUI.scaleModeX), chooseGUI.mWin);
		} else 
		if (_mainGameManager.BluePoint > _mainGameManager.RedPoint) {
			GUI.DrawTexture(new Rect(Screen.width*0.5f - 519 * chooseGUI.scaleModeX, Screen.height*0.5f - 331 * chooseGUI.scaleModeX, 1038 * chooseGUI.scaleModeX,663 * chooseGUI.scaleModeX), chooseGUI.uWin);
		} else {
			GUI.DrawTexture(new Rect(Screen.width*0.5f - 519 * chooseGUI.scaleModeX, Screen.height*0.5f - 331 * chooseGUI.scaleModeX, 1038 * chooseGUI.scaleModeX,663 * chooseGUI.scaleModeX), chooseGUI.uWin);
		}
		// The cast truncates toward zero, so 9.7 seconds left is shown as 9.
		var timerString = "MATCH RESTART IN NEXT " + (int)timer + " SECONDS";
		GUI.Label(new Rect(Screen.width*0.5f - 190, Screen.height*0.5f + 250 * chooseGUI.scaleModeX, 380,80), timerString, chooseGUI.greenFont);
		
		if (GUI.Button(new Rect(Screen.width*0.5f - 500 * chooseGUI.scaleModeX, Screen.height*0.82f - 60 * chooseGUI.scaleModeX, 314 * chooseGUI.scaleModeX, 120 * chooseGUI.scaleModeX), MainMenuGUI.instance.bt_moregames, MainMenuGUI.instance.menuStyle)){
			MainMenuGUI.openEVTENIX();
		}
	}
	void Update () {
		if (_mainGameManager.RedPoint >= _mainGameManager.PointActivators.Length || _mainGameManager.BluePoint >= _mainGameManager.PointActivators.Length || endGame) {
			timer -= Time.deltaTime;
		}
		// Escape or joyBack toggles the pause menu, which also keeps the scoreboard open through
		// the pauseMenu test in OnGUI.
		if (Input.GetKeyDown (KeyCode.Escape)||Input.GetButtonDown("joyBack")) {
			pauseMenu = !pauseMenu;
			Screen.showCursor = pauseMenu;
		}
	}

	IEnumerator voidPlayerList(){
		while(true){
			PhotonPlayer[] players = PhotonNetwork.playerList;
			gamers = new PlayerData[players.Length];
			for(int i=0; i < gamers.Length; i++){
				PhotonPlayer player = players[i];
				PlayerData data = new PlayerData();
				data.name = player.name;
				data.id = player.ID;
				// A player without a team property is listed as team 0; with one, the death,
				// playerKill and zomboKill properties are cast to int and must be present too.
				if(player.customProperties["team"]!=null){
					data.team = (int)player.customProperties["team"];
					data.death = (int)player.customProperties["death"];
					data.kill = (int)player.customProperties["playerKill"];
					data.zomboKill = (int)player.customProperties["zomboKill"];
				}
				else
				{
					data.team = 0;
				}
				gamers[i] = data;
			}

			sorting (gamers);
			yield return new WaitForSeconds(0.3f);
		}
	}
	/// <summary>
	/// Bubble sort by team in ascending order, -1 then 0 then 1; it swaps only on a strict
	/// greater-than, so players in the same team keep their playerList order.
	/// </summary>
	void sorting(PlayerData[] dt){
		for (int j = 0; j < dt.Length - 1; j++)  
		{  
			for(int i = 0; i < dt.Length -  j - 1; i ++)  
			{  
				if(dt[i].team > dt[i+1].team)  
				{  
					var tempElem = dt[i];  
					dt[i] = dt[i+1];  
					dt[i+1] = tempElem;  
				}  
			}  
		}  
	}
}
