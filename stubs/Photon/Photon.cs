// Stand-in for Photon Unity Networking and its server, not the real thing: one client in this process, and a
// "server" that is a room list in memory. PhotonServer is the stand-in's host-facing class.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object v; return TryGetValue(key, out v) ? v : null; }
			set { base[key] = value; }
		}
	}
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public enum PhotonTargets { All }
public enum ConnectionState { Disconnected, Connecting, Connected }

public class PhotonMessageInfo { }

public class PhotonPlayer
{
	public int ID = -1;
	public string name = "";
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

	public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
	{
		foreach (KeyValuePair<object, object> p in propertiesToSet) customProperties[p.Key] = p.Value;
	}

	public static PhotonPlayer Find(int ID)
	{
		return PhotonNetwork.playerList.FirstOrDefault(p => p.ID == ID);
	}
}

public class RoomInfo
{
	internal List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal Dictionary<PhotonView, object[]> states = new Dictionary<PhotonView, object[]>();
	public string name;
	public int maxPlayers;
	public int playerCount { get { return players.Count; } }
}

public class Room : RoomInfo { }

public class PhotonStream
{
	List<object> data;
	int read;
	public bool isWriting { get; private set; }

	public PhotonStream(bool write, object[] incomingData)
	{
		isWriting = write;
		data = new List<object>(incomingData ?? new object[0]);
	}
	public void SendNext(object obj) { data.Add(obj); }
	public object ReceiveNext() { return data[read++]; }
	public object[] ToArray() { return data.ToArray(); }
}

public class PhotonView : Photon.MonoBehaviour
{
	public int ownerId;
	public bool isMine { get { return ownerId == 0 ? PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.player.ID; } }

	/// <summary>Runs the [RPC] methods of that name on this view's GameObject, here and at once.</summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		foreach (Component c in gameObject.GetComponents<Component>())
			for (System.Type t = c.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.IsDefined(typeof(RPC), false)) m.Invoke(c, parameters);
	}

	/// <summary>Calls OnPhotonSerializeView on this view's GameObject, as the network loop does when it sends or receives.</summary>
	public void SerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		foreach (Component c in gameObject.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(c, new object[] { stream, info });
		}
	}
}

public static class PhotonServer
{
	internal static List<RoomInfo> rooms = new List<RoomInfo>();
	public static bool on = true;

	/// <summary>Another player's room, with that many players in it.</summary>
	public static void AddRoom(string name, int players)
	{
		Room room = new Room { name = name, maxPlayers = 20 };
		for (int i = 1; i <= players; i++) room.players.Add(new PhotonPlayer { ID = i, name = "Player" + i });
		rooms.Add(room);
	}

	/// <summary>The last state that view sent to its room: what the other players receive; null for none.</summary>
	public static object[] State(PhotonView view)
	{
		return rooms.Where(r => r.states.ContainsKey(view)).Select(r => r.states[view]).FirstOrDefault();
	}

	public static void Reset()
	{
		rooms.Clear();
		on = true;
		PhotonNetwork.Reset();
	}
}

public static class PhotonNetwork
{
	static ConnectionState state;
	static int stateFrame;
	static List<System.Action> pending = new List<System.Action>();
	public static PhotonPlayer player = new PhotonPlayer();
	public static Room room;
	public static bool isMessageQueueRunning = true;

	static PhotonNetwork() { Engine.OnFrame += Tick; }

	internal static void Reset()
	{
		state = ConnectionState.Disconnected;
		pending.Clear();
		player = new PhotonPlayer();
		room = null;
		isMessageQueueRunning = true;
	}

	static void Tick()
	{
		if (state == ConnectionState.Connecting && Time.frameCount > stateFrame + 1)
		{
			state = PhotonServer.on ? ConnectionState.Connected : ConnectionState.Disconnected;
			if (!PhotonServer.on) Send("OnFailedToConnectToPhoton", "ExceptionOnConnect");
		}
		System.Action[] now = pending.ToArray();
		pending.Clear();
		foreach (System.Action a in now) a();
		// the network loop: about ten times a second, this client's views send their state to the others in the room
		if (room != null && room.playerCount > 1 && isMessageQueueRunning && Time.frameCount % 3 == 0)
			foreach (PhotonView view in Object.FindObjectsOfType<PhotonView>())
				if (view.isMine)
				{
					PhotonStream stream = new PhotonStream(true, null);
					view.SerializeView(stream, new PhotonMessageInfo());
					room.states[view] = stream.ToArray();
				}
	}

	static void Send(string method, object value = null)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) go.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	public static bool connected { get { return state == ConnectionState.Connected; } }
	public static ConnectionState connectionState { get { return state; } }
	/// <summary>
	/// Any client in a room counts as master here, even one that joined a room other players made;
	/// in PUN only the room's master client does.
	/// </summary>
	public static bool isMasterClient { get { return room != null; } }
	public static string playerName { get { return player.name; } set { player.name = value; } }
	public static PhotonPlayer[] playerList { get { return room == null ? new[] { player } : room.players.ToArray(); } }

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (state != ConnectionState.Disconnected) return false;
		state = ConnectionState.Connecting;
		stateFrame = Time.frameCount;
		return true;
	}

	public static RoomInfo[] GetRoomList() { return connected ? PhotonServer.rooms.ToArray() : new RoomInfo[0]; }

	public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
	{
		Room r = new Room { name = roomName, maxPlayers = maxPlayers };
		PhotonServer.rooms.Add(r);
		Enter(r, "OnCreatedRoom");
	}

	public static void JoinRoom(string roomName)
	{
		// A room name that is not listed throws here, and maxPlayers is not checked; PUN instead
		// reports a failed join through a callback.
		Enter((Room)PhotonServer.rooms.First(r => r.name == roomName), null);
	}

	static void Enter(Room r, string created)
	{
		if (!connected) { Debug.LogError("Not connected to the server"); return; }
		player.ID = r.players.Count == 0 ? 1 : r.players.Max(p => p.ID) + 1;
		r.players.Add(player);
		pending.Add(() =>
		{
			room = r;
			if (created != null) Send(created);
			Send("OnJoinedRoom");
		});
	}

	public static void LeaveRoom()
	{
		pending.Add(() =>
		{
			if (room == null) return;
			room.players.Remove(player);
			if (room.playerCount == 0) PhotonServer.rooms.Remove(room);
			room = null;
			Send("OnLeftRoom");
		});
	}

	public static void Disconnect()
	{
		pending.Add(() => { state = ConnectionState.Disconnected; Send("OnDisconnectedFromPhoton"); });
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		// The object is created only on this client; PUN also creates it for the other players in
		// the room.
		GameObject go = (GameObject)Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
		go.GetComponent<PhotonView>().ownerId = player.ID;
		return go;
	}

	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		// Group and data are ignored and no master-client check is made, unlike PUN, which creates
		// the object for the whole room and refuses a caller that is not master.
		return (GameObject)Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
	}

	public static void Destroy(GameObject targetGo) { Object.Destroy(targetGo); }
}
