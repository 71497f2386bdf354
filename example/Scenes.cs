// The host's part of each scene: the objects that the engine would load from the scene files, with
// their scripts and fields set. Art and sound are blank placeholders named after their fields.
using System.Linq;
using UnityEngine;

/// <summary>
/// Session hands Build to Host as its SceneBuilder, and Build makes each scene's objects by name.
/// </summary>
public static class Scenes
{
	static GameObject Make(string name, float x, float y, float z, Transform parent = null)
	{
		var go = new GameObject(name);
		// The parent is set first, so position holds the given world coordinates wherever the
		// parent sits.
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Makes an empty asset with only its name set.
	/// </summary>
	static T Blank<T>(string name) where T : Object, new() { return new T { name = name }; }

	// The four kept objects, made first in every scene as a scene would hold them.
	static void Managers()
	{
		new GameObject("__GameSettings") { tag = "GameSettings" }.AddComponent<SettingsGame>();
		var music = new GameObject("__GameMusic") { tag = "GameMusic" }.AddComponent<ManagerMusic>();
		music.backgroundMusic = Blank<AudioClip>("backgroundMusic");
		music.backgroundMusicGamePlay = Blank<AudioClip>("backgroundMusicGamePlay");
		music.carMusic = Blank<AudioClip>("carMusic");
		music.skidMusic = Blank<AudioClip>("skidMusic");
		var sound = new GameObject("__GameSound") { tag = "GameSound" }.AddComponent<ManagerSound>();
		sound.btnClick = Blank<AudioClip>("btnClick");
		sound.btnGameStart = Blank<AudioClip>("btnGameStart");
		new GameObject("__GameReadWrite") { tag = "GameReadWrite" }.AddComponent<ReadWriteFile>();
	}

	public static void Build(string scene)
	{
		Managers();
		// A scene name not listed here gets only the four managers.
		switch (scene)
		{
			case "MainMenuScene":
				new GameObject("MainMenu").AddComponent<MainMenu>().volumeBar = new GameObject("VolumeBar");
				break;
			case "SelectLevelScene":
				new GameObject("SelectLevel").AddComponent<SelectLevel>();
				break;
			case "SettingsScene":
				new GameObject("Settings").AddComponent<Settings_Script>();
				break;
			case "LoadingScene":
				new GameObject("Loading").AddComponent<LoadingScript>();
				var sprite = new GameObject("LoadingSprite");
				sprite.AddComponent<Renderer>();
				sprite.AddComponent<AnimateLoadingSprite>();
				break;
			case "GameOverScene":
				new GameObject("GameOver").AddComponent<GameOver>();
				break;
			case "MoreGamesScene":
				var more = new GameObject("MoreGames").AddComponent<MoreGames_Script>();
				more.mainMenuSceneName = "MainMenuScene";
				more.title = Blank<Texture2D>("title");
				more.windowMargin = new Vector2(10, 10);
				more.listMargin = new Vector2(10, 10);
				// The four arrays go by index, one game to each index, and all are three long.
				more.IconGame = Enumerable.Range(1, 3).Select(i => Blank<Texture2D>("IconGame" + i)).ToArray();
				more.textHeading = new[] { "Truck Delivery", "City Parking", "Night Racer" };
				more.textDetail = new[] { "Deliver on time", "Park in tight spots", "Race through the night" };
				more.textlink = new[] { "https://example.com/games/truck-delivery", "https://example.com/games/city-parking", "https://example.com/games/night-racer" };
				break;
			case "GameplayScene":
				Gameplay();
				break;
		}
	}

	// Three pairs of parallel lanes along +Z, one pair for each two AI scripts; the player, checkpoints,
	// finish and level spots lie east of them, off the AI cars' paths.
	static void Gameplay()
	{
		// The ground spans x -200 to 200 and z -100 to 900, with its top at y 0.
		Box(Make("Ground", 0, -0.5f, 400), 400, 1, 1000, false);

		var playerRoot = Make("PlayerCar", 30, 0.5f, 0);
		// Named PlayerCar01, the object the AI scripts look up for selected car 1. The rigidbody,
		// box and scripts sit on this child, not on the PlayerCar root.
		var car = Make("PlayerCar01", 30, 0.5f, 0, playerRoot.transform);
		car.tag = "Player";
		car.AddComponent<Rigidbody>();
		Box(car, 2, 1, 4, false);
		car.AddComponent<player>();
		car.AddComponent<PlayerCar_Script>();
		// The AI scripts react when they collide with an object of this name. Its box runs from z
		// 2.5 to 3.5, past the car's front at z 2.
		Box(Make("FL_Collider", 30, 0.5f, 3, car.transform), 1, 1, 1, false);

		var mainCamera = Make("Main Camera", 30, 5, -10);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<SmoothFollow>().target = car.transform;
		var minimap = Make("Minimap Camera", 30, 60, 0);
		minimap.AddComponent<Camera>();
		minimap.AddComponent<SmoothLookAt>().target = car.transform;
		Make("Back Camera", 30, 3, 8).AddComponent<Camera>();

		// The AI cars start on these lanes: AI_Script at x -60 on the WayPoint chain, AI_Script1
		// at -54 on the WayPoint1 chain, and so on.
		Lanes<WayPoint, WayPoint1>(-60);
		Lanes<WayPoint2, WayPoint3>(-30);
		Lanes<WayPoint4, WayPoint5>(0);
		var cars = new[] {
			AICar<AI_Script>(0, -60), AICar<AI_Script1>(1, -54), AICar<AI_Script2>(2, -30),
			AICar<AI_Script3>(3, -24), AICar<AI_Script4>(4, 0), AICar<AI_Script5>(5, 6) };
		// The AI scripts share no base type, so carContainer is set by reflection. Every car gets
		// its own array of all six roots, its own root included.
		foreach (var ai in cars)
			ai.Item2.GetType().GetField("carContainer").SetValue(ai.Item2, cars.Select(c => c.Item1.transform).ToArray());

		for (int i = 1; i <= 3; i++)
		{
			// Checkpoints are named 1 to 3 and sit at z 50, 100 and 150. Only the third is the
			// last spot.
			var checkpoint = Make(i.ToString(), 60, 1, 50 * i);
			checkpoint.tag = "checkpoint";
			Box(checkpoint, 4, 4, 4, true);
			checkpoint.AddComponent<checkpoints>();
			checkpoint.AddComponent<GameOverSpot>().isLastSpot = i == 3;
		}
		Box(Make("Finish", 60, 1, -50), 4, 4, 4, true).gameObject.AddComponent<GameFinish_Script>();

		// One inactive spot for each entry of GameConstants.timeArr, 10 apart along z.
		var spots = Enumerable.Range(0, GameConstants.timeArr.Length).Select(i => Make("LevelSpot" + i, 90, 1, 10 * i)).ToArray();
		foreach (var spot in spots) { Box(spot, 4, 4, 4, true); spot.SetActive(false); }
		new GameObject("SpotCollection").AddComponent<GameOverSpotCollection>().startingPositionBackColliders = spots;

		var timer = new GameObject("Timer");
		timer.AddComponent<Timer_Script>().timeText = timer.AddComponent<GUIText>();
		new GameObject("PauseController").AddComponent<PauseController_Script>().bgPause = Blank<Texture>("bgPause");
		new GameObject("GameStart").AddComponent<GameStart_Script>();
	}

	// Two chains of four trigger waypoints 6 apart, each looping back to its first.
	static void Lanes<A, B>(float x) where A : WayPoint where B : WayPoint
	{
		Chain<A>(x);
		Chain<B>(x + 6);
	}

	static void Chain<T>(float x) where T : WayPoint
	{
		// The points sit at z 40, 80, 120 and 160.
		var points = Enumerable.Range(1, 4).Select(i => Make(typeof(T).Name + "_" + i, x, 1, 40 * i)).ToArray();
		var wayPoints = points.Select(p => { Box(p, 6, 4, 4, true); return p.AddComponent<T>(); }).ToArray();
		wayPoints[0].isStart = true;
		// The modulo links the fourth point back to the first.
		for (int i = 0; i < wayPoints.Length; i++) wayPoints[i].next = wayPoints[(i + 1) % wayPoints.Length];
	}

	// A car with a rigidbody, four wheel boxes named after it touching the ground and a Body box on layer 8.
	static System.Tuple<GameObject, MonoBehaviour> AICar<T>(int number, float x) where T : MonoBehaviour
	{
		var root = Make("AICar" + number, x, 0.5f, 0);
		// Start multiplies the inertia by the mass, so a mass of 10 gives a tensor of (10, 10,
		// 20).
		root.AddComponent<Rigidbody>().mass = 10;
		var wheels = new[] { Make(root.name + " FL_Wheel", x - 1, 0.2f, 1.2f, root.transform), Make(root.name + " FR_Wheel", x + 1, 0.2f, 1.2f, root.transform),
			Make(root.name + " BL_Wheel", x - 1, 0.2f, -1.2f, root.transform), Make(root.name + " BR_Wheel", x + 1, 0.2f, -1.2f, root.transform) };
		foreach (var wheel in wheels) Box(wheel, 0.5f, 0.5f, 0.5f, false);
		var body = Make("Body", x, 0.8f, 0, root.transform);
		// Layer 8 is the one the AI rays test, and a hit on an object named Body swaps their
		// routes.
		body.layer = 8;
		Box(body, 2, 0.6f, 2, false);
		var ai = root.AddComponent<T>();
		var fields = new[] { "frontLeftWheel", "frontRightWheel", "backLeftWheel", "backRightWheel" };
		// The field names follow the order of the wheels array. Each must be a public field of T,
		// or GetField returns null and SetValue throws.
		for (int i = 0; i < 4; i++) typeof(T).GetField(fields[i]).SetValue(ai, wheels[i].transform);
		return System.Tuple.Create(root, (MonoBehaviour)ai);
	}
}
