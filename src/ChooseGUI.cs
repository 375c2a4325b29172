/*
 * Draws two immediate-mode screens for a match: a team picker that shows each team's head count
 * against a cap of nine and passes the chosen team on, and a tutorial panel shown until dismissed.
 * Both methods use GUI calls, so they must run inside an OnGUI pass each frame; team counts come
 * from the linked MainGameManager and the play texture from the static MainMenuGUI instance, which
 * must already be set.
 */
using UnityEngine;

public class ChooseGUI : MonoBehaviour {
		/// <summary>
		/// Shared by all instances: 1 after the right-hand button is clicked, -1 after the
		/// left-hand one, 0 before any choice.
		/// </summary>
		public static int curTeam = 0;
		public MainGameManager _mainGameManager;
		public GUIStyle team_blueFont;
		public GUIStyle team_redFont;
		public GUIStyle team_button;	
		public GUIStyle team_whiteFont;	
		public Texture2D team_mega;
		public Texture2D team_ultra;
		public Texture2D bg;	
		public GUIStyle blueFont;
		public GUIStyle redFont;
		public GUIStyle greenFont;
		public Texture2D bt_leave;
		public float scaleModeX;
		public Texture2D uWin;
		public Texture2D mWin;
		public Texture2D A10Logo;
		public Texture2D bt_moregames;
		public Texture2D tutorial;
		private  bool hide;	
	
		public void DrowCharCastomization()
		{
		
			// Offsets are authored for a 1920-pixel-wide screen; at 960 wide this is 0.5 and
			// halves them.
			scaleModeX = Screen.width/1920.0f;
			
			GUI.DrawTexture( new Rect(Screen.width*0.5f-Screen.width*0.45f,Screen.height*0.15f,Screen.width*0.9f,Screen.height*0.75f),bg);
			GUI.Label(new Rect(Screen.width*0.5f-180,Screen.height*0.5f-280*scaleModeX,380,80),"Choose team:",team_whiteFont);
			
			string sR=string.Empty;
			// At nine or more the label reads MAX instead of a count, matching the cap that blocks
			// the buttons below.
			if(_mainGameManager.RedTeamNum>=9)
			sR = "MAX";
			else
			sR = _mainGameManager.RedTeamNum+" / 9";
			
		    string sB=string.Empty;
			if(_mainGameManager.BlueTeamNum>=9)
			sB = "MAX";
			else
			sB = _mainGameManager.BlueTeamNum+" / 9";
			
			GUI.Label(new Rect(Screen.width*0.5f+25*scaleModeX,Screen.height*0.5f+200*scaleModeX,380,80),sR,team_redFont);
			GUI.Label(new Rect(Screen.width*0.5f-750*scaleModeX,Screen.height*0.5f+200*scaleModeX,380,80),sB,team_blueFont);	
			// The button is always drawn, but a click only counts while that team has fewer than
			// nine players.
			if(GUI.Button(new Rect(Screen.width*0.5f+30*scaleModeX,Screen.height*0.5f-141*scaleModeX,720*scaleModeX,283*scaleModeX),team_mega,team_button)&_mainGameManager.RedTeamNum<9)
			{
				
				curTeam = 1;
				inGUIScript.PushButtonPlay(curTeam);
			}
			
			if(GUI.Button(new Rect(Screen.width*0.5f-750*scaleModeX,Screen.height*0.5f-141*scaleModeX,720*scaleModeX,283*scaleModeX),team_ultra,team_button)&_mainGameManager.BlueTeamNum<9)
			{
				curTeam = -1;
				inGUIScript.PushButtonPlay(curTeam);
			}
			
			
			
			
		}
		
		public void DrowTutorial()
		{
			if(hide == false)
			{
				scaleModeX = Screen.width/1920.0f;
				
				GUI.DrawTexture( new Rect(Screen.width*0.5f-Screen.width*0.45f,Screen.height*0.15f,Screen.width*0.9f,Screen.height*0.75f),bg);
				
				GUI.DrawTexture(new Rect((Screen.width*0.5f)-256,(Screen.height*0.5f)-220,512,375),tutorial);
				
				if(GUI.Button(new Rect(Screen.width*0.5f-157*scaleModeX,Screen.height*0.5f+180,314*scaleModeX,120*scaleModeX),MainMenuGUI.instance.bt_play,redFont))
				{
					// Records the tutorial as seen in player prefs and hides the panel for the
					// rest of this component's life.
					PlayerPrefs.SetInt("tutorial",1);
					hide = true;					
				}
				
				
			}
			
			
		}
		
		
		
}
