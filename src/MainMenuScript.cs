using UnityEngine;
using System.Linq;
using System.Collections;
public class MainMenuScript : MonoBehaviour {
	public static int window = 0;
	static string _myName;
	public static string myName
	{
		get
		{
			return _myName;
		}
		set
		{
			_myName = value;
			
			SaveName();
		}
	}
	private bool connectFailed;
	public string	StrongholdMapName = "map1"; //name of first map scene
	public string	BlackstormMapName = "map2";	//name of second map scene
	public string	NightchaosMapName = "map3";	//name of thirds map scene
	public bool optionWindow = false;

	public static int SHplayer = 10;
	public static int SHrooms = 10;
	public static int BSplayer = 10;
	public static int BSrooms = 10;
	public static int m3player = 10;
	public static int m3rooms = 10;
	static int mapCount;

	// Use this for initialization
	void Start () 
	{
		window = 0;
		StartCoroutine("UpdateStat");
	}
	
	/// <summary>
	/// Enable/Disable joystick support for WebPlayer, because you need press key for adding to buffer that input
	/// </summary>
	public static bool JoyEnabled
	{
		get
		{
			int val = PlayerPrefs.GetInt("JoyEnabled");
			if(val == 0) return false;
			else return true;
		}
		set
		{
			int v;
			if(value)
				v = 1;
			else
				v = 0;
			PlayerPrefs.SetInt("JoyEnabled",v);
		}
	}
	//UI hanlers..........................................................
	//
	//
	public static void PushButtonPlay()
	{
		StartPhoton();
		
		window = 1;
		CheackName();
	}
	
	public static void CheackName()
	{
		if(PlayerPrefs.GetString("Player Name") == string.Empty)
			myName = "Guest"+Random.Range(1,9999);
		else
			myName = PlayerPrefs.GetString("Player Name");
	}
	
	public static void SaveName()
	{
		PlayerPrefs.SetString("Player Name",myName);
		PhotonNetwork.playerName = myName;
	}

	public void ConnectionStatus()
	{
		if(!PhotonNetwork.connected)
		{
            if (PhotonNetwork.connectionState == ConnectionState.Connecting)
            {
                GUILayout.Label("Connecting to game server");

				GUILayout.Label(Time.time.ToString());
			}


			if(connectFailed)
			{
				GUILayout.Label("Connection failed.\nCheck your internet connection.");
				if(GUILayout.Button("Try Again", GUILayout.Width(100f)))
				{
					connectFailed = false;
				     PhotonNetwork.ConnectUsingSettings(staticManager.version);
				}
			}
			
			

            return;
		}
		else
		{
			window = 2;
		}
	}

	//Creates or joins a room on the first map
	public static void PushButtonStronghold()
	{	
		inGUIScript.gameWindow = 0;
		string n = "map1_id"+Random.Range(11111,999999);
		mapCount = 1;
		if(PhotonNetwork.GetRoomList().Length == 0)
		{		
			 PhotonNetwork.CreateRoom(n,true,true,20);
		}
		else
			JoinRandomRoom();
	}
	//Creates or joins a room on the second map
	public static void PushButtonBlackStorm()
	{
		inGUIScript.gameWindow = 0;
		string n = "map2_id"+Random.Range(11111,999999);
		mapCount = 2;
		if(PhotonNetwork.GetRoomList().Length == 0)
		{		
			PhotonNetwork.CreateRoom(n,true,true,20);
		}
		else
			JoinRandomRoom();
	}
	//Creates a new room on the second map
	public static void PushButtonBlackStormNewRoom()
	{
		inGUIScript.gameWindow = 0;
		string n = "map2_id"+Random.Range(11111,999999);
		mapCount = 2;
		PhotonNetwork.CreateRoom(n,true,true,20);
	}
	//Creates or joins a room on the third map
	public static void PushButtonNightChaos()
	{
		inGUIScript.gameWindow = 0;
		string n = "map3_id"+Random.Range(11111,999999);
		mapCount = 3;
		if(PhotonNetwork.GetRoomList().Length == 0)
		{		
			 PhotonNetwork.CreateRoom(n,true,true,20);
		}
		else
			JoinRandomRoom();
	}

	//Creates a new room on the first map
	public static void PushButtonStrongholdNewRoom()
	{	
		inGUIScript.gameWindow = 0;
		string n = "map1_id"+Random.Range(11111,999999);
		mapCount = 1;
		PhotonNetwork.CreateRoom(n,true,true,20);

	}

	/// <summary>
	/// Starts the photon.
	/// </summary>
	private static void StartPhoton()
	{
        if (!PhotonNetwork.connected)
        {
            PhotonNetwork.ConnectUsingSettings(staticManager.version);
        }

        if (string.IsNullOrEmpty(PhotonNetwork.playerName))
        {
            PhotonNetwork.playerName = "Guest" + Random.Range(1, 9999);
        }
	}
		
	void Update()
	{
	}
	

    /// <summary>
    /// Joins the random room.
    /// </summary>
    public static void JoinRandomRoom()
    {   
		RoomInfo[] rooms = PhotonNetwork.GetRoomList();
		foreach(RoomInfo game in rooms)
		{   
			Debug.Log("find room "+game.name);
			string[] words = game.name.Split('_');
			if(words[0].Equals("map"+mapCount)&&game.playerCount<game.maxPlayers)
			{   
				PhotonNetwork.JoinRoom(game.name); 
				return;
			}
		}   
		Debug.Log("Create self room");   

        //if no free room for this map is found, create a room
		string n = "map"+mapCount+"_id"+Random.Range(11111,999999);
		PhotonNetwork.CreateRoom(n,true,true,20);
		return;

    }
	
	//this function updates online info
	IEnumerator UpdateStat()
	{
		while(true)
		{
			if(PhotonNetwork.connected)
			{	
				SHplayer = 0;
				SHrooms = 0;
				BSrooms = 0;
				BSplayer = 0;
				m3rooms = 0;
				m3player = 0;
				RoomInfo[] rooms = PhotonNetwork.GetRoomList();
				foreach(RoomInfo game in rooms)
				{
					string[] words = game.name.Split('_');
					if(words[0].Equals("map"+1)&&game.playerCount<game.maxPlayers)
					{   
						SHrooms++;
						SHplayer+=game.playerCount;
					}
					else if(words[0].Equals("map"+2)&&game.playerCount<game.maxPlayers)
					{   
						BSrooms++;
						BSplayer+=game.playerCount;
					}
					else if(words[0].Equals("map"+3)&&game.playerCount<game.maxPlayers)
					{   
						m3rooms++;
						m3player+=game.playerCount;
					}
				}   			
			}
			yield return new WaitForSeconds(1);	//update every second		
		}		
	}


	/// <summary>
	/// Called when local player in room.
	/// </summary>
	void OnJoinedRoom()
	{
		StartCoroutine(MoveToGameScene());
	}
	
	/// <summary>
	/// Called when local player create room.
	/// </summary>
	void OnCreatedRoom()
	{
		Debug.Log("OnCreatedRoom");
		StartCoroutine(MoveToGameScene());
	}

	/// <summary>
	/// Called on masterclient and clients, always (also offline, in the editor). 
	/// You are no longer connected to the Cloud (e.g. Photon)
	/// </summary>
	void OnDisconnectedFromPhoton()
	{
		Debug.Log("Disconnected from Photon.");
	}
	
	// Called when the connection to Photon fails
	void OnFailedToConnectToPhoton(object parameters)
	{
		connectFailed = true;
	}
	//Load level of the chosen map once in a room
	IEnumerator MoveToGameScene()
	{ 
		Debug.Log("MoveToGameScene");
		while(PhotonNetwork.room == null)
		{
			yield return 0;
		}
		if(window == 3) yield break; //creating a room calls OnCreatedRoom and OnJoinedRoom: load the map once
		PhotonNetwork.isMessageQueueRunning = false;
        window = 3;
		if(mapCount == 1)
		{
			Application.LoadLevel(StrongholdMapName);
			
		}
		else if(mapCount == 2)
		{
			Application.LoadLevel(BlackstormMapName);
		}
		else if(mapCount == 3)
		{
			Application.LoadLevel(NightchaosMapName);
		}	
	}	
}
