// The engine's part: the game's scenes in build order, each built as the scene would hold it.
// Materials, lights, pop-ups, buttons and dialogs are blank placeholder objects.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The order of these calls is the build order: Loading is index 0, the scene Program.Start
	/// loads, and Level 1 is index 3. MainMenu and Endless_Level build nothing, so loading either
	/// one leaves an empty scene.
	/// </summary>
	public static void Register ()
	{
		Engine.AddScene ("Loading", Loading);
		Engine.AddScene ("MainMenu", () => { });
		Engine.AddScene ("LevelSelectionScroll", LevelSelection);
		Engine.AddScene ("Level 1", Level);
		Engine.AddScene ("Endless_Level", () => { });
	}

	/// <summary>
	/// The four values are fractions of the screen. On the 1280 by 720 screen the loading script
	/// turns them into 320, 576, 640 and 36 pixels.
	/// </summary>
	static void Loading ()
	{
		var loading = new GameObject ("Loading").AddComponent<LoadingScript> ();
		loading.x = 0.25f;
		loading.y = 0.8f;
		loading.width = 0.5f;
		loading.height = 0.05f;
	}

	static void LevelSelection ()
	{
		new GameObject ("Music").tag = "Music";
		var selection = new GameObject ("LevelSelection");
		selection.AddComponent<AudioSource> ();
		var script = selection.AddComponent<LevelSelectionScript> ();
		// Each list gets ten children, "Level 1" to "Level 10", and each of those holds a lock
		// named after the list and the number, such as "Levels2 Lock 3". The locks of the two
		// lists therefore have different names, while the Level objects share names across both
		// lists.
		foreach (var list in new[] { "Levels", "Levels2" }) {
			var levels = new GameObject (list, selection);
			for (int i = 1; i <= 10; i++)
				new GameObject (list + " Lock " + i, new GameObject ("Level " + i, levels));
		}
		script.LevelsObject = new GameObject ("Modes");
		// Passing false as the third argument builds these objects inactive, so the two lists and
		// the endless dialog stay hidden until something turns them on.
		script.allLevelsObject = new GameObject ("Story List", null, false);
		script.allLevelsObject2 = new GameObject ("Challenge List", null, false);
		script.ChallengingLevels = new GameObject ("Challenge Button");
		script.endlessLevelObject = new GameObject ("Endless Button");
		script.endlessLevelLockedObject = new GameObject ("Endless Lock");
		script.UnlockAll = new GameObject ("Unlock All Button");
		script.endlessDialoug = new GameObject ("Endless Dialog", null, false);
		script.watchAdsButton = new GameObject ("Watch Ads Button");
		script.objectiveDialogs = new GameObject ("Objective Dialogs").transform;
		script.gssInApp = new GameObject ("In-App Purchases").AddComponent<GSSInAppPurchases> ();
		// The two SKUs are listed in this order: remove ads first, then unlock all.
		script.gssInApp.SKUS = new[] {
			new GSSInAppPurchases.SKU { ID = "com.example.touristbusoffroad.removeads" },
			new GSSInAppPurchases.SKU { ID = "com.example.touristbusoffroad.unlockall" }
		};
	}

	/// <summary>
	/// Scripts added while a scene is being built receive Awake and OnEnable only after this method
	/// returns, so every field set after AddComponent is already in place when they run.
	/// </summary>
	static void Level ()
	{
		// The camera starts at height 40 and the bus at 50.
		var camera = new GameObject ("Main Camera");
		camera.transform.position = new Vector3 (0, 40, -10);
		camera.AddComponent<CameraScript> ();

		// GameFail and GameComplete start inactive. The show action turns them on, and their
		// scripts receive Awake and OnEnable at that moment.
		var fail = new GameObject ("GameFail", null, false);
		fail.AddComponent<AudioSource> ();
		var failScript = fail.AddComponent<GameFailScript> ();
		failScript.objText = Label ("Fail Objective", fail);
		failScript.dialog = new GameObject ("Fail Dialog", fail);

		var bus = new GameObject ("Bus");
		bus.tag = "Bus";
		bus.transform.position = new Vector3 (0, 50, 0);
		bus.AddComponent<Rigidbody> ();
		bus.AddComponent<BusScript> ();
		bus.AddComponent<FallenCarTest> ().gameOverDialog = fail;

		var sky = new GameObject ("Sky").AddComponent<DayNightChange22> ();
		sky.mat1 = new Material ("Night Sky");
		sky.mat2 = new Material ("Day Sky");
		sky.lig = new GameObject ("Sun").AddComponent<Light> ();
		sky.NewBusPop_up = new GameObject ("New Bus Pop-up", null, false);
		sky.NewLevelsPop_up = new GameObject ("New Levels Pop-up", null, false);
		sky.HeadLightBtn = new GameObject ("Headlight Button", null, false);
		sky.rain = new GameObject ("Rain", null, false);
		sky.head_light = new GameObject ("Headlights", null, false);

		var hud = new GameObject ("HUD");
		hud.AddComponent<GamePlayScript> ().objText = Label ("Objective", hud);
		new GameObject ("BusDoor").AddComponent<DestoryPassenger> ();
		// The passenger has a Collider so that the trigger action has one to pass to the door's
		// script.
		new GameObject ("Passenger").AddComponent<Collider> ();

		var complete = new GameObject ("GameComplete", null, false);
		complete.AddComponent<AudioSource> ();
		var completeScript = complete.AddComponent<GameCompleteScript> ();
		completeScript.objText = Label ("Complete Objective", complete);
		completeScript.xpText = Label ("XP", complete);
		completeScript.Items = new[] { new GameObject ("Item 1", complete), new GameObject ("Item 2", complete) };
		// Fills the fields Lev_1 to Lev_10 by name through reflection. GetField finds only public
		// fields here, and a missing field gives null, which makes SetValue throw.
		for (int i = 1; i <= 10; i++)
			typeof (GameCompleteScript).GetField ("Lev_" + i).SetValue (completeScript, new GameObject ("Lev_" + i, complete));
		completeScript.rateUsDialog = new GameObject ("Rate Us Dialog", complete, false);
	}

	static Text Label (string name, GameObject parent)
	{
		// The label is created as a child of parent, so it is hidden whenever the parent is.
		return new GameObject (name, parent).AddComponent<Text> ();
	}
}
