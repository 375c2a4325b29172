// The host's part, in place of the Unity editor's scenes and prefabs and of the player's window: builds in code
// one object of each kind the scripts need (blank placeholder art) and runs typed commands.
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Scenes and prefabs are all registered as builder functions before the first level loads,
	/// because the map's builder and the zombie builder load the Player, Zombie and death prefabs
	/// by name.
	/// </summary>
	public static void Start()
	{
		Engine.Reset();
		// Clears every room, turns the server back on and resets the client to disconnected, with
		// no queued callbacks, no room and a new player whose ID is -1.
		PhotonServer.Reset();
		Engine.AddScene("menu", Menu);
		// map1 to map3 all use the same Map builder, so they differ only in name.
		for (int i = 1; i <= 3; i++) Engine.AddScene("map" + i, Map);
		// Both go through Player with no team, and the name alone picks bot or human parts, so a
		// Bot made from this prefab has team 0.
		Engine.AddPrefab("Player", () => Player("Player", null));
		Engine.AddPrefab("Bot", () => Player("Bot", null));
		// ZDirector spawns zombies through InstantiateSceneObject using the prefab's name, which
		// Zombie sets to this same key, so key and name must stay equal.
		Engine.AddPrefab("Zombie1", () => Zombie("Zombie1", 100));
		Engine.AddPrefab("Zombie2", () => Zombie("Zombie2", 200));
		Engine.AddPrefab("ZomboDeath", () => DeathEffect("ZomboDeath"));
		Engine.AddPrefab("ZomboBurnDeath", () => DeathEffect("ZomboBurnDeath"));
		// Types 2 to 4 are the ones staticManager.weaponeVisual maps to a model name ("weapone2"
		// to "weapone4"); any other type gives "none", which has no prefab here.
		for (int t = 2; t <= 4; t++)
		{
			// model is declared inside the loop, so each lambda captures its own value; a variable
			// shared across iterations would leave every prefab named after the last type.
			string model = staticManager.weaponeVisual(t);
			Engine.AddPrefab(model, () => { GameObject g = new GameObject(model); g.AddComponent<Renderer>(); return g; });
		}
		Application.LoadLevel(0);
		Engine.Frame(2);
	}

	/// <summary>Runs one typed command; false for one it does not know.</summary>
	public static bool Run(string command)
	{
		// Splits at the first space only, so "move 1 2 3" gives the verb "move" and the argument
		// "1 2 3"; a bare verb gets an empty argument.
		string[] w = command.Trim().Split(new[] { ' ' }, 2);
		string arg = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
		case "click": Engine.Click(arg); break;
		case "type": Engine.Type(arg); break;
		// A tap: the key is down for exactly one frame between press and release, whereas hold
		// leaves it down until a release command.
		case "key": Engine.Key(arg); Engine.Frame(); Engine.Release(arg); break;
		case "hold": Engine.Key(arg); break;
		case "release": Engine.Release(arg); break;
		case "mouse":
			// The mouse button is treated as the key mouse0; any other argument counts as an
			// unknown command, so the usage line is printed.
			if (arg == "down") Engine.Key("mouse0"); else if (arg == "up") Engine.Release("mouse0"); else return false;
			break;
		case "move":
		case "aim":
			// Invariant culture makes "1.5" parse whatever the machine's locale. A non-number
			// throws FormatException, and once a local player exists fewer than three numbers
			// throw IndexOutOfRangeException at v[2]; Program catches both and prints the usage
			// line.
			float[] v = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			GameObject me = LocalPlayer();
			// Only a message is printed and the command still counts as known, so the screen is
			// printed as usual.
			if (me == null) System.Console.Error.WriteLine("no local player: choose a team first");
			else if (w[0] == "move") me.transform.position = new Vector3(v[0], v[1], v[2]);
			else me.transform.LookAt(new Vector3(v[0], v[1], v[2]));
			break;
		// Seconds become frames at 30 per second and are truncated: "wait 0.5" runs 15 frames and
		// "wait 0.01" none, before the two frames that follow every command.
		case "wait": Engine.Frame((int)(float.Parse(arg, CultureInfo.InvariantCulture) * 30)); break;
		// Any argument but "on" turns the server off. The flag is read when a pending connect
		// settles, so switching off before connecting makes that connect fail with
		// OnFailedToConnectToPhoton.
		case "server": PhotonServer.on = arg == "on"; break;
		case "room":
			string[] r = arg.Split(' ');
			// Adds another player's room holding players with IDs 1 up to the count. A missing
			// count throws IndexOutOfRangeException and a non-number FormatException, both caught
			// by Program.
			PhotonServer.AddRoom(r[0], int.Parse(r[1]));
			break;
		default: return false;
		}
		// Every known command ends with two frames. PhotonNetwork settles a connect only once
		// Time.frameCount passes the connect frame plus one, and it runs callbacks queued by
		// joining or leaving on its next frame, so their effects are on the screen printed next.
		Engine.Frame(2);
		return true;
	}

	public static void Print()
	{
		foreach (string line in Engine.screen) System.Console.WriteLine(line);
		System.Console.WriteLine("----");
	}

	public static GameObject LocalPlayer()
	{
		// Matches each view's ownerId against this client's player ID. Bots placed by Map never
		// get an ownerId, and the client's ID stays -1 until it enters a room, so this finds only
		// a player spawned through GameManager after joining.
		return GameObject.FindGameObjectsWithTag("Player").FirstOrDefault(p => p.GetComponent<PhotonView>().ownerId == PhotonNetwork.player.ID);
	}

	/// <summary>Blank placeholder art: every empty texture field gets a Texture2D named after it, every style a plain one.</summary>
	static T Fill<T>(T script)
	{
		// typeof(T) is the type the caller names, and GetFields() sees only its public fields. A
		// texture already set is kept, but every GUIStyle is replaced with a new blank one.
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (f.FieldType == typeof(Texture2D) && f.GetValue(script) == null) f.SetValue(script, new Texture2D { name = f.Name });
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle());
		}
		return script;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject c = new GameObject(name);
		// Parenting first and then zeroing the local position puts the child exactly on its
		// parent.
		c.transform.parent = parent.transform;
		c.transform.localPosition = Vector3.zero;
		return c;
	}

	static GameObject Box(string name, Vector3 position, float size, bool trigger)
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		// size is the edge length on every axis, so Box(..., 4, true) makes a 4 by 4 by 4 trigger
		// centred on position.
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		box.isTrigger = trigger;
		return g;
	}

	static void Camera()
	{
		// The MainCamera tag is what Camera.main searches for.
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 20, -20);
		cam.AddComponent<UnityEngine.Camera>();
		cam.AddComponent<AudioListener>();
	}

	static void Menu()
	{
		Camera();
		GameObject menu = new GameObject("Menu");
		MainMenuScript script = menu.AddComponent<MainMenuScript>();
		Fill(menu.AddComponent<MainMenuGUI>()).menuScript = script;
		menu.AddComponent<audioManager>();
		new GameObject("Console").AddComponent<Console>();
	}

	static void Map()
	{
		Camera();
		new GameObject("Radar_camera").AddComponent<UnityEngine.Camera>().enabled = false;
		// PlayerHealth finds GameManager through GameObject.Find("Code"), so this object's name
		// must not change.
		GameObject code = new GameObject("Code");
		MainGameManager mgm = code.AddComponent<MainGameManager>();
		code.AddComponent<MainGameManagerViewer>()._mainGameManager = mgm;
		ZDirector zd = code.AddComponent<ZDirector>();
		GameManager gm = code.AddComponent<GameManager>();
		code.AddComponent<inGUIScript>();
		ChooseGUI choose = Fill(code.AddComponent<ChooseGUI>());
		choose._mainGameManager = mgm;
		code.AddComponent<inGameUI>().choosegui = choose;
		TeamScoreGUI score = code.AddComponent<TeamScoreGUI>();
		score._mainGameManager = mgm;
		score.chooseGUI = choose;
		code.AddComponent<audioManager>();
		code.AddComponent<PhotonView>();

		// three points in a row: the red end, the middle, the blue end
		PointActivator[] points = { Point(-20, 1), Point(0, 0), Point(20, -1) };
		// nextPointToRed leads from x -20 toward x 20, and nextPointToBlue leads back. The red end
		// has no blue link and the blue end no red link, so those stay unset.
		points[0].nextPointToRed = points[1];
		points[1].nextPointToRed = points[2];
		points[2].nextPointToBlue = points[1];
		points[1].nextPointToBlue = points[0];
		mgm.PointActivators = points;
		mgm.LineActivators = new[] { Line(-10), Line(10) };
		mgm.zDirector = zd;

		zd.mgm = mgm;
		// ZDirector pairs zomboprefs[i] with zombochance[i]. Zombie1 is rolled first at 100, which
		// ZDirector bands to 1/2; Zombie2 at 25 gets 1/4, and if both fail one is picked evenly.
		// So Zombie1 spawns with odds 1/2 + 3/16 = 11/16 and Zombie2 with 1/8 + 3/16 = 5/16.
		zd.zomboprefs = new[] { Resources.Load<GameObject>("Zombie1").transform, Resources.Load<GameObject>("Zombie2").transform };
		zd.zombochance = new float[] { 100, 25 };
		// Two spawn triggers, 4 wide, at z 15 and z -15 on either side of the row of points.
		zd.ZomboSpawners = new[] { Box("ZomboSpawn", new Vector3(0, 0, 15), 4, true).AddComponent<ZomboSpawn>(), Box("ZomboSpawn", new Vector3(0, 0, -15), 4, true).AddComponent<ZomboSpawn>() };

		GameObject box = Box("weaponeBox", new Vector3(-30, 0, 10), 2, true);
		box.AddComponent<PhotonView>();
		weaponeBox wb = box.AddComponent<weaponeBox>();
		// Type 4's model prefab is "weapone4", registered in Start, and staticManager gives it 5
		// damage per hit.
		wb.WeaponeType = 4;
		wb.go = Child(box, "go");

		Box("DeadZone", new Vector3(0, 0, 40), 10, true).AddComponent<DeadZone>();
		new GameObject("radar_marker") { tag = "marker_Red" }.AddComponent<SpriteRenderer>().enabled = false;
		new GameObject("radar_marker") { tag = "marker_Blue" }.AddComponent<SpriteRenderer>().enabled = false;
		GameObject glow = new GameObject("GlowPlane");
		glow.transform.position = new Vector3(0, 5, 0);
		glow.AddComponent<GlowPlaneOrient>();
		Child(glow, "plane").AddComponent<Renderer>();
		AnimatedProjector projector = new GameObject("Projector").AddComponent<AnimatedProjector>();
		projector.gameObject.AddComponent<Projector>();
		projector.frames = new[] { new Texture2D { name = "frame0" }, new Texture2D { name = "frame1" } };

		// GameManager spawns using playerPrefab.name through PhotonNetwork.Instantiate, which
		// loads by that name again, so this prefab must be named "Player", as Player names it.
		gm.playerPrefab = Resources.Load<GameObject>("Player");
		gm.redSpawn = new GameObject("RedSpawn").transform;
		gm.redSpawn.position = new Vector3(-30, 0, 0);
		gm.blueSpawn = new GameObject("BlueSpawn").transform;
		gm.blueSpawn.position = new Vector3(30, 0, 0);
		// Bots are built directly in the scene, not through PhotonNetwork, with team 1 (red,
		// beside the red spawn) and team -1 (blue), so their views keep ownerId 0.
		Player("Bot", 1).transform.position = new Vector3(-30, 0, -20);
		Player("Bot", -1).transform.position = new Vector3(30, 0, -20);
	}

	/// <summary>
	/// Builds a 4-wide control point trigger at x. A point with a team (1 red, -1 blue) also gets
	/// an 8-wide BaseZoneKiller trigger on the same spot, parented to the point, friendly to that
	/// team and with its laser off at first. A neutral point keeps an empty zoneKillers array
	/// rather than null.
	/// </summary>
	static PointActivator Point(float x, int forTeam)
	{
		GameObject p = Box("ControllPoint", new Vector3(x, 0, 0), 4, true);
		p.tag = "ControllPoint";
		p.AddComponent<PhotonView>();
		PointActivator pa = p.AddComponent<PointActivator>();
		Child(Child(Child(p, "energy_point"), "lines"), "energy_ring").AddComponent<Renderer>();
		pa.marker = Child(p, "marker").AddComponent<Renderer>();
		pa.marker_white = Child(p, "marker_white").AddComponent<SpriteRenderer>();
		pa.marker_blue = Child(p, "marker_blue").AddComponent<SpriteRenderer>();
		pa.marker_red = Child(p, "marker_red").AddComponent<SpriteRenderer>();
		pa.ForTeam = forTeam;
		pa.zoneKillers = new BaseZoneKiller[0];
		if (forTeam == 0) return pa;
		GameObject k = Box("BaseZoneKiller", new Vector3(x, 0, 0), 8, true);
		k.transform.parent = p.transform;
		k.AddComponent<PhotonView>();
		BaseZoneKiller killer = k.AddComponent<BaseZoneKiller>();
		killer.friendlyTeam = forTeam;
		killer.render = new[] { Child(k, "render") };
		killer.laser = Child(k, "laser");
		killer.laser.SetActive(false);
		pa.zoneKillers = new[] { killer };
		return pa;
	}

	static Transform Line(float x)
	{
		GameObject line = new GameObject("line");
		line.transform.position = new Vector3(x, 0, 0);
		// A line marker at x on the axis of the points; for example, -10 lies between the red end
		// and the middle.
		Child(line, "line_mesh").AddComponent<Renderer>();
		return line.transform;
	}

	/// <summary>A player, or with a team a bot placed in the scene (the Bot prefab is the same with its team unset).</summary>
	static GameObject Player(string name, int? botTeam)
	{
		// Only the name decides the parts: "Bot" gets a NavMeshAgent and a BotAI with team botTeam
		// or 0, and any other name gets a playerController wired to this info and health.
		// info.weapone is set here because playerInfo.Start reads it.
		GameObject p = new GameObject(name) { tag = "Player" };
		p.AddComponent<PhotonView>();
		playerInfo info = p.AddComponent<playerInfo>();
		PlayerHealth health = p.AddComponent<PlayerHealth>();
		p.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		GameObject w = Child(p, "weapone");
		w.transform.localPosition = new Vector3(0, 0, 0.5f);
		weaponeInfo wi = w.AddComponent<weaponeInfo>();
		w.AddComponent<ParticleSystem>();
		w.AddComponent<particleWeapone>().wInfo = wi;
		info.weapone = w;
		Child(p, "name_plate").AddComponent<lookTocamera>();
		if (name == "Bot")
		{
			info.myTeam = botTeam ?? 0;
			p.AddComponent<NavMeshAgent>();
			p.AddComponent<BotAI>().pinfo = info;
		}
		else
		{
			playerController pc = p.AddComponent<playerController>();
			pc.info = info;
			pc.health = health;
		}
		return p;
	}

	static GameObject Zombie(string name, int maxHealth)
	{
		// The Zombo tag is what ZDirector counts against its cap each second. deathPrefabs are
		// loaded when a zombie is built, so both death prefabs must already be registered, as
		// Start does before any level loads.
		GameObject z = new GameObject(name) { tag = "Zombo" };
		z.AddComponent<PhotonView>();
		z.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		ZomboHP hp = z.AddComponent<ZomboHP>();
		hp.MaxHealth = maxHealth;
		hp.agent = z.AddComponent<NavMeshAgent>();
		hp.damageEffect = z.AddComponent<ParticleEmitter>();
		hp.deathPrefabs = new[] { Resources.Load<GameObject>("ZomboDeath"), Resources.Load<GameObject>("ZomboBurnDeath") };
		hp.BurnGo = Child(z, "burn").AddComponent<ParticleSystem>();
		z.AddComponent<ZomboMovenment>().health = hp;
		return z;
	}

	static GameObject DeathEffect(string name)
	{
		GameObject d = new GameObject(name);
		d.AddComponent<AudioSource>();
		// Two named blank clips give soundRandomer something to choose from.
		d.AddComponent<soundRandomer>().audios = new[] { new AudioClip { name = "zombo_death1" }, new AudioClip { name = "zombo_death2" } };
		return d;
	}
}
