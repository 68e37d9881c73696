// The game's two scenes as the scene files would hold them, built from the real classes: plain
// objects, no art. Scene 0 is the menu scene; scene 1, "LoadingScene", is the game scene.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Builders are kept by build index, so Application.LoadLevel("LoadingScene") resolves to 1
	/// through the name. Calling Register again, as each test's constructor does, overwrites the
	/// same two entries rather than adding more. A builder runs inside EngineHost.LoadLevel only
	/// after the previous scene's objects are destroyed.
	/// </summary>
	public static void Register()
	{
		EngineHost.AddScene(0, "Menu", BuildMenu);
		EngineHost.AddScene(1, "LoadingScene", BuildGame);
	}

	/// <summary>
	/// The constructor adds the object to the engine's list, so everything made here belongs to the
	/// current scene and goes at the next load. An inactive parent hides its children from Find,
	/// FindWithTag and Update, since those check activeInHierarchy up the parent chain.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject(name);
		if (parent) made.transform.parent = parent.transform;
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Positions are world space in this engine, so setting it after parenting places the object
	/// exactly there, not relative to the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent, Vector3 position)
	{
		GameObject made = Make(name, parent);
		made.transform.position = position;
		return made;
	}

	/// <summary>
	/// Only the name is used later, for example PlayPlayOneShot records "sound: click".
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// Makes a child object of that name and returns the new component rather than the object.
	/// </summary>
	static T Add<T>(string name, GameObject parent) where T : Component, new() { return Make(name, parent).AddComponent<T>(); }

	/// <summary>
	/// Waypoints are children of the group, not of the mover, so they stay where they were put;
	/// every one is named "Point".
	/// </summary>
	static GameObject[] Points(GameObject group, params Vector3[] positions)
	{
		var points = new GameObject[positions.Length];
		for (int i = 0; i < points.Length; i++) points[i] = Make("Point", group, positions[i]);
		return points;
	}

	static void BuildMenu()
	{
		GameObject stats = Make("Stats");
		stats.AddComponent<AudioSource>();
		var manager = stats.AddComponent<gamecmanager>();
		// Only Story starts active; MainMenu and LevelSlection begin hidden.
		manager.Menues = new[] { Make("MainMenu", null, false), Make("LevelSlection", null, false), Make("Story") };
		manager.MsgBox = Make("MsgBox");
		manager.SkipBtn = Make("SkipBtn");
		manager.mainmusic = Make("mainmusic");
		manager.Music1 = Clip("Music1");
		manager.clickSound = Clip("click");
	}

	static void BuildGame()
	{
		GameObject hud = Make("HUD");
		// Program.Player and the tests find the player by this exact name.
		GameObject player = Make("!!!FPS Player");
		player.tag = "Player";
		player.AddComponent<FPSPlayer>();
		var input = player.AddComponent<InputControl>();
		// Each button is a 100 by 100 pixel rectangle. A touch at (750, 100) lands in FireBtn,
		// which spans x 700 to 800 and y 50 to 150. A touch at (750, 250) lands in ZoomBtn
		// instead.
		input.firebtn_GUI = Button("FireBtn", hud, 700, 50);
		input.zoombtn_GUI = Button("ZoomBtn", hud, 700, 200);
		input.switchbtn_GUI = Button("SwitchBtn", hud, 550, 50);
		input.reloadbtn_GUI = Button("ReloadBtn", hud, 550, 200);
		input.jumpbtn_GUI = Button("JumpBtn", hud, 400, 50);
		input.weaponShop_GUI = Button("WeaponShopBtn", hud, 50, 400);
		input.weaponstore = Make("WeaponStore", null, false);

		GameObject mainCamera = Make("Main Camera");
		// The tag lets Camera.main find this camera.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<CameraKick>().playerObj = player;
		// Program's hit command finds this child by name and sends it ApplyDamage.
		Make("LeanCollider", player).AddComponent<LeanColliderDamage>();
		GameObject box = Make("Box");
		// Program's box command finds this object by tag and passes its Collider to the enemy's
		// trigger method.
		box.tag = "box";
		box.AddComponent<Collider>();

		// Both scenes have a Stats object. Find("Stats") gets this one because the menu's copy was
		// destroyed on load.
		GameObject stats = Make("Stats");
		stats.AddComponent<AudioSource>();
		var manager = stats.AddComponent<gamecmanager>();
		manager.player = player;
		manager.mymsgbox = Make("MsgBox");
		manager.mymsg = Add<Text>("MsgText", manager.mymsgbox);
		manager.mymsg.text = "Kill the enemies before the time runs out";
		manager.timer = Add<Text>("Timer", hud);
		manager.totalkill = Add<Text>("Kills", hud);
		manager.PlayerHP = Add<Slider>("HP", hud);
		// The slider clamps to 0 to 1, so 1 is its top.
		manager.PlayerHP.value = 1;
		manager.playerblood = Make("Blood");
		manager.HUD = hud;
		manager.joystick = Make("Joystick");
		manager.PlayerPos = new GameObject[0];
		manager.Menues = new[] { Make("PauseMenu", null, false), Make("GameOver", null, false), Make("LevelComplete", null, false), Make("GameComp", null, false) };
		manager.levels = new GameObject[6];
		manager.Spawn1Enemy = new GameObject[6];
		// Index i holds Level(i+1) and Spawn(i+1), for example levels[0] is Level1 and
		// Spawn1Enemy[0] is Spawn1.
		for (int i = 0; i < 6; i++)
		{
			manager.levels[i] = Make("Level" + (i + 1));
			manager.Spawn1Enemy[i] = SpawnGroup("Spawn" + (i + 1), player.transform);
		}
		manager.Camera2 = Make("Camera2");
		manager.switchcam = manager.Camera2.AddComponent<Camera>();
		manager.Bgmusic = Make("Bgmusic");
		manager.Bgmusic2 = Make("Bgmusic2");
		manager.ship1 = Make("ship1");
		manager.ship2 = Make("ship2");
		manager.clickSound = Clip("click");
		manager.PlayerDie = Clip("PlayerDie");
		manager.animsound = Clip("animsound");
		manager.EnemyDie = Clip("EnemyDie");
	}

	static GUITexture Button(string name, GameObject hud, float x, float y)
	{
		var button = Add<GUITexture>(name, hud);
		button.pixelInset = new Rect(x, y, 100, 100);
		return button;
	}

	/// <summary>One level's enemies, one of each mover, inactive until the level's mark.</summary>
	static GameObject SpawnGroup(string name, Transform player)
	{
		// While the group is inactive, none of its enemies start or update, and their Flesh tag is
		// not found. Each of the six groups has its own tagged Enemy, so only an active group's
		// Enemy answers FindWithTag.
		GameObject group = Make(name, null, false);

		// The Flesh tag is what Program's box and retreat commands look for.
		GameObject flesh = Make("Enemy", group, new Vector3(-20, 0, 20));
		flesh.tag = "Flesh";
		var patrol = flesh.AddComponent<wayPoints1>();
		patrol.Points = Points(group, new Vector3(-20, 0, 30), new Vector3(-10, 0, 30), new Vector3(-10, 0, 20), new Vector3(-20, 0, 10));
		patrol.stop = 1;
		patrol.Player = player;
		patrol.canon = Make("Cannon", flesh);
		// The child must be named Model for the tests' Playing helper, which reads that child's
		// Animation.
		patrol.objWithAnim = Add<Animation>("Model", flesh).gameObject;

		var soldier = Make("SoldierNPC", group, new Vector3(20, 0, 20)).AddComponent<wayPoints12>();
		soldier.Points = Points(group, new Vector3(20, 0, 30), new Vector3(30, 0, 30), new Vector3(30, 0, 20));
		soldier.stop = 1;
		soldier.takeDamage = 0.1f;
		soldier.Canon = Make("Cannon", soldier.gameObject);
		soldier.objWithAnim = Add<Animation>("Model", soldier.gameObject).gameObject;

		GameObject tank = Make("tank", group, new Vector3(0, 0, 40));
		tank.AddComponent<NavMeshAgent>();
		var tankMover = tank.AddComponent<wayPoints2>();
		tankMover.Points = Points(group, new Vector3(10, 0, 40), new Vector3(10, 0, 50));
		tankMover.stop = 1;
		// Program's show command prints this emitter's emission range and Emit count.
		tankMover.engineSpume = Add<ParticleEmitter>("EngineSpume", tank).transform;

		var chaser = Make("Chaser", group, new Vector3(0, 0, -40)).AddComponent<wayPoints3>();
		chaser.Points = Points(group, new Vector3(0, 0, -40));
		chaser.stop = 10;
		chaser.Player = player;
		chaser.canon = Make("Cannon", chaser.gameObject);
		chaser.objWithAnim = Add<Animation>("Model", chaser.gameObject).gameObject;

		GameObject heli = Make("Heli", group, new Vector3(40, 20, 0));
		var flight = heli.AddComponent<wayPointsHeli>();
		flight.Points = Points(group, new Vector3(40, 20, 20), new Vector3(20, 20, 20));
		flight.stop = 1;
		flight.Rope = Make("Rope", heli);
		flight.Soldier = Make("Soldier", heli);
		flight.cam1 = Make("Cam1", heli);
		flight.cam2 = Make("Cam2", heli);
		return group;
	}
}
