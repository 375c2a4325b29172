/*
 * Draws the main menu each frame, choosing a screen from the static window value in
 * MainMenuScript: 0 is the play screen, 1 defers to that script's connection status view, 2 shows
 * the name field and three map tiles with live room counts, and 3 shows a loading message. An
 * option panel for screen mode and sound can overlay screens 0 and 2 and is toggled through the
 * script's optionWindow flag. Button clicks call static MainMenuScript handlers that connect, pick
 * a map and create or join a room.
 */
using UnityEngine;

#pragma warning disable 0618 //Disabling unity 4.5 warning
public class MainMenuGUI : MonoBehaviour
{
	public MainMenuScript menuScript; //MainMenuScript reference
	public GUIStyle	copyrightStyle; //GUI style
	public GUIStyle	txtStyle; //GUI style
	public GUIStyle	menuStyle; //GUI style
	public Texture2D A10Logo; //Logo
	public Texture2D A10LogoMenu; //Logo
	public Texture2D bt_play; //button play Texture
	public Texture2D bt_moregames;
	public Texture2D logo_bg; //Logo
	public Texture2D logo; //Logo
	public Texture2D bt_option; //button option Texture
	public Texture2D map1; //map1 preview
	public Texture2D map2; //map2 preview
	public Texture2D map3; //map3 preview
	
	/// <summary>
	/// Set in Start so other scripts, such as the team picker, can reach this menu's textures; it
	/// stays null until then.
	/// </summary>
	public static MainMenuGUI instance;
	/// <summary>
	/// Recomputed at the top of every OnGUI as screen width over 1920, so layouts stay proportional
	/// after a resolution change.
	/// </summary>
	private float scaleModeX; //resolution scaling factor;
	public static string resTxt = "Full Screen"; //text label for button
	public static string soundTxt = "Enabled sound"; //text label for button;
	public Resolution[] resolutions; //Available Resolution array
	public static bool fullScreen = false; //current state, fullscreen or window mode	

	//init on start
	
	void Start()
	{
		resolutions = Screen.resolutions; //get resolution list
		instance = this;
	}


	//Function for drawing logo
	void DrawLogo()
	{		
		GUI.DrawTexture(new Rect(0,Screen.height*0.07f,Screen.width,168*scaleModeX),logo_bg); //Logo
		GUI.DrawTexture(new Rect(Screen.width*0.5f -399*scaleModeX,Screen.height*0.07f+45*scaleModeX,798*scaleModeX,100*scaleModeX),logo); //Logo
	}
	
	// Player creation UI window	
	void DrawPlayWindow()
	{
		DrawLogo();
		
		if(A10LogoMenu!=null&&GUI.Button(new Rect(10,Screen.height-100,286,90),A10LogoMenu, menuStyle))
		{
			openEVTENIX();
		}
		
		if(GUI.Button(new Rect(Screen.width*0.5f-157*scaleModeX,Screen.height*0.5f-60*scaleModeX,314*scaleModeX,120*scaleModeX),bt_play,menuStyle))
		{	
			// Starts connecting to Photon, switches to the connection screen and loads a saved
			// player name or makes a Guest name.
			MainMenuScript.PushButtonPlay();
		}
		if(GUI.Button(new Rect(Screen.width*0.5f-157*scaleModeX,Screen.height*0.62f-60*scaleModeX,314*scaleModeX,120*scaleModeX),bt_moregames,menuStyle))
		{	
			openEVTENIX();
		}
		if(GUI.Button(new Rect(Screen.width*0.98f-120*scaleModeX,Screen.height*0.98f-132*scaleModeX,120*scaleModeX,132*scaleModeX),bt_option,menuStyle))
			menuScript.optionWindow = 	!menuScript.optionWindow;
	}
	
	public static void openEVTENIX()
	{
		// Runs JavaScript in the hosting page to open an external site in a new tab, so it relies
		// on a browser-hosted build.
		Application.ExternalEval("window.open('http://www.evtenix.com','_blank')");
	}
	
	//Rooms and level selection UI window	
	void DrawLevelWindow()
	{
		DrawLogo();
		
		if(A10LogoMenu!=null&&GUI.Button(new Rect(10,Screen.height-100,286,90),A10LogoMenu,menuStyle))
		{
			openEVTENIX();
		}
		
		GUI.DrawTexture(new Rect(Screen.width*0.25f-177*scaleModeX,Screen.height*0.27f,Screen.width*0.5f-177*scaleModeX,30),logo_bg);
		GUI.Label(new Rect(Screen.width*0.25f-167*scaleModeX,Screen.height*0.27f+7,200,20),"Enter you name:",txtStyle);
		GUI.SetNextControlName("1");
		// The field is capped at 15 characters and the stored name is trimmed every frame;
		// assigning myName also writes it to player prefs and to the Photon player name, so each
		// edit is saved at once.
		MainMenuScript.myName = GUI.TextField(new Rect(Screen.width*0.25f+40*scaleModeX,Screen.height*0.27f+7,200,20),MainMenuScript.myName.Trim(),15,txtStyle);
		if(Event.current.type == EventType.keyDown)
		{
			// Pressing Enter only drops keyboard focus; it does not start a game.
			if(Event.current.character == '\n')
			{
				Debug.Log("press enter");
				GUI.UnfocusWindow();
            }
		}
		
		
		if(GUI.Button(new Rect(Screen.width*0.25f-177*scaleModeX,Screen.height*0.35f,354*scaleModeX,415*scaleModeX),map1, menuStyle))
		{	
			// Each map tile joins a room for that map that is not full, or creates one, and the
			// move to the map scene follows once Photon reports the room.
			MainMenuScript.PushButtonStronghold();
		}
		// These counts are refreshed once a second by MainMenuScript and include only rooms that
		// are not full.
		GUI.Label(new Rect(Screen.width*0.25f-165*scaleModeX,Screen.height*0.35f + 310*scaleModeX,200,40),"Online: "+MainMenuScript.SHplayer+"\nin "+MainMenuScript.SHrooms+" battlegrounds",txtStyle);
		
		
		if(GUI.Button(new Rect(Screen.width*0.5f-177*scaleModeX,Screen.height*0.35f,354*scaleModeX,415*scaleModeX),map2, menuStyle))
		{	
			MainMenuScript.PushButtonBlackStorm();
		}
		GUI.Label(new Rect(Screen.width*0.5f-165*scaleModeX,Screen.height*0.35f +310*scaleModeX,200,40),"Online: "+MainMenuScript.BSplayer+"\nin "+MainMenuScript.BSrooms +" battlegrounds",txtStyle);
		
		if(GUI.Button(new Rect(Screen.width*0.75f-177*scaleModeX,Screen.height*0.35f,354*scaleModeX,415*scaleModeX),map3,menuStyle))
		{	
			MainMenuScript.PushButtonNightChaos();
		}
		GUI.Label(new Rect(Screen.width*0.75f-165*scaleModeX,Screen.height*0.35f +310*scaleModeX,200,40),"Online: "+MainMenuScript.m3player+"\nin "+MainMenuScript.m3rooms +" battlegrounds",txtStyle);
		
		if(GUI.Button(new Rect(Screen.width*0.98f-120*scaleModeX,Screen.height*0.98f-132*scaleModeX,120*scaleModeX,132*scaleModeX),bt_option,menuStyle))
			menuScript.optionWindow = 	!menuScript.optionWindow;
	}
	
	void DrawLoadingWindow()
	{		
		if(A10Logo!=null)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-143,Screen.height*0.5f-120,286,90),A10Logo);
		}
		GUI.Label(new Rect(Screen.width*0.5f-40,Screen.height*0.5f,80,20),"LOADING...",copyrightStyle);
	}
	
	void DrawOption()
	{		
		GUI.Box(new Rect(Screen.width*0.75f-120,Screen.height*0.9f-100,240,200),"Option:");
		if(GUI.Button(new Rect(Screen.width*0.75f-100,Screen.height*0.9f-75,200,50),resTxt))
		{			 
			if(fullScreen == false)
			{	
				// Going full screen uses the last entry of the resolution list read in Start, so
				// that list must not be empty; going back uses a fixed 1000 by 640 window.
				Screen.SetResolution(resolutions[resolutions.Length-1].width, resolutions[resolutions.Length-1].height, true);
				fullScreen = true;
				resTxt = "Windowed Mode";	
			}
			else
			{
				Screen.SetResolution(1000, 640, false);
				fullScreen = false;
				resTxt = "Full Screen";					
			}
		}
		
		// The label is re-read from the static sound flag on every draw, so it also follows
		// changes made elsewhere.
		soundTxt  = staticManager.soundMode?"Enabled sound":"Muted sound";
		if(GUI.Button(new Rect(Screen.width*0.75f-100,Screen.height*0.9f-10,200,50),soundTxt))
		{	
			if(staticManager.soundMode)
			{
				staticManager.soundMode = false;
			}
			else
			{
				staticManager.soundMode = true;
			}
		}			
	}
	//Main function for drawing GUI elements
	void OnGUI()
	{	
		scaleModeX = Screen.width/1920.0f;
		if(MainMenuScript.window == 0)//player window
		{
			DrawPlayWindow();				
		}
		else if(MainMenuScript.window == 1)//Connection window
		{
			menuScript.ConnectionStatus();
		}
		else if(MainMenuScript.window == 2)//game window
		{
			DrawLevelWindow();
		}
		else if(MainMenuScript.window == 3)//Loading window
		{
			DrawLoadingWindow();				
		}
		
		// The option panel is drawn after the screen so it lies on top, and only on the play and
		// map screens.
		if(MainMenuScript.window == 0||MainMenuScript.window == 2)
		{
			if(menuScript.optionWindow)	
			{
				DrawOption();	
			}		
		}
		GUI.Label(new Rect(Screen.width*0.5f-140,Screen.height-50,280,40),"NPC-Games LLC, specially for EVTENIX.com\n2014",copyrightStyle);
	}	


}
