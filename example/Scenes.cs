// The host's part: builds in code the objects that Unity's scene files would hold (the scene files
// are not here), and gives the input a player would. The example and the tests share these builders.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Maps each scene name to the builder EngineHost runs when that scene loads, so it must run
	/// before the first LoadScene. Level1 to Level5 share one builder, which tells them apart by
	/// the loaded name.
	/// </summary>
	public static void RegisterAll()
	{
		for (int n = 1; n <= 5; n++) EngineHost.RegisterScene("Level" + n, LevelScene);
		EngineHost.RegisterScene("LevelComplete", LevelCompleteScene);
		EngineHost.RegisterScene("LevelFail", LevelFailScene);
		EngineHost.RegisterScene("GameWin", GameWinScene);
		EngineHost.RegisterScene("LevelSelection", LevelSelectionScene);
		// LoadingPage loads the scene named in StaticVariables._loadScene as it starts, so that
		// must be set before this scene is loaded.
		EngineHost.RegisterScene("LoadingScene", () => { Services(); Obj("LoadingPage").AddComponent<LoadingPage>(); });
		EngineHost.RegisterScene("MenuPage", MenuPageScene);
		EngineHost.RegisterScene("UnderWater", UnderWaterScene);
		EngineHost.RegisterScene("StartUp", StartUpScene);
		EngineHost.RegisterResource("Prefabs/MenuAd", MenuAdPrefab);
	}

	// Goals (swimmers, empty boats, objects, balls) that fit the default tasks of Level1..Level3,
	// then of any other level.
	static readonly int[][] goals = { new[] { 0, 2, 0, 0 }, new[] { 1, 1, 0, 0 }, new[] { 1, 1, 1, 0 }, new[] { 1, 1, 1, 1 } };

	// A level scene; its number is the inspector's GameManager.CurrentLevel.
	public static void LevelScene()
	{
		// The level number is the text after the five letters of "Level": "Level2" gives 2 and
		// goal row 1, {1, 1, 0, 0}. Math.Min keeps Substring in range for shorter names. A failed
		// parse leaves 0, which the clamp turns into row 0, and "Level5" is clamped to row 3.
		string level = Application.loadedLevelName;
		int number;
		int.TryParse(level.Substring(System.Math.Min(5, level.Length)), out number);
		int[] goal = goals[System.Math.Min(System.Math.Max(number, 1), 4) - 1];
		Services();
		Obj("Daylight Water");
		Obj("BloodParticle").AddComponent<ParticleSystem>();

		// The Player gets its Collider here, which Contact passes when the Swimmer receives
		// OnTriggerEnter from it. Controller is added only after the other components and the
		// Armature child exist.
		GameObject player = Obj("Player", null, "Player");
		player.AddComponent<Animation>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		Obj("Armature", player);
		player.AddComponent<Controller>();

		GameObject hud = Obj("HealthBarObjs");
		Gui("HealthBarFill", .02f, .93f, hud);
		Gui("HealthBarFrame", .02f, .93f, hud);
		Gui("TimerIcon", .25f, .9f, hud);
		GameObject controls = Obj("Controlls");
		Gui("AttackButn", .85f, .05f, controls);
		Gui("Navigation", .02f, .05f, controls);
		Gui("NavigationBG", .02f, .05f, controls);
		Gui("PauseHUD", .93f, .88f, controls);
		Text("ScorePop", .5f, .4f);

		// Only Level1 builds the help pop-up, whose HelpOk button the example clicks.
		if (level == "Level1")
		{
			GameObject help = Obj("HelpObjects");
			Gui("HelpPopBG", .2f, .15f, help);
			Gui("HelpPop", .3f, .3f, help);
			Gui("HelpOk", .45f, .2f, help).gameObject.AddComponent<Animation>().enabled = false;
			Gui("HelpClose", .75f, .75f, help);
		}

		GameObject taskPopUp = Obj("TaskObjs");
		Gui("TaskPatch", .2f, .15f, taskPopUp);
		Gui("TaskTitle", .25f, .5f, taskPopUp);
		GUITexture taskOk = Gui("TaskClose", .45f, .3f, taskPopUp);
		taskOk.gameObject.AddComponent<Animation>().enabled = false;
		Gui("ClosePopUp", .75f, .65f, taskPopUp);
		// TaskPage's button and press-ok fields are set through Set, which reaches private fields
		// as well as public ones.
		TaskPage taskPage = taskPopUp.AddComponent<TaskPage>();
		Set(taskPage, "g_Btn_ok", taskOk.gameObject);
		Set(taskPage, "g_pressOk", Obj("PressOk", taskPopUp));

		GameObject panel = Obj("TaskPanel");
		panel.transform.position = new Vector3(.3f, .99f, 0);
		// Four rings go under the panel at viewport x 0.1 to 0.4, just below its bottom edge at y
		// -0.05.
		for (int i = 1; i <= 4; i++) Gui("GreenRing" + i, .1f * i, -.05f, panel);
		TaskInGamePage taskPanel = panel.AddComponent<TaskInGamePage>();
		taskPanel.g_Btn_Arrow = Gui("TaskArrow", .3f, .9f).gameObject;
		Set(taskPanel, "g_Arrow", new[] { new Texture2D(64, 64), new Texture2D(64, 64) });

		GameManager manager = Obj("GameManager").AddComponent<GameManager>();
		manager.CurrentLevel = number;
		manager.UIGUIText = new GUIText[8];
		// Texts 0 to 3 go on the task panel at y 0.95 and texts 4 to 7 on the task pop-up at y
		// 0.4, each group at x 0.1 to 0.4. Text 5, for one, lands at x 0.1 * (5 % 4 + 1) = 0.2.
		for (int i = 0; i < 8; i++) manager.UIGUIText[i] = Text("TaskCount" + i, .1f * (i % 4 + 1), i < 4 ? .95f : .4f, i < 4 ? panel : taskPopUp);
		manager.NextButton = Gui("NextButton", .45f, .6f);
		manager.obmenoFade = Gui("ObmenoFade", 0, 0);
		manager.tutorialText = Gui("TutorialText", .4f, .5f);

		// TaskHandler is built before TimeManager, whose Start reads TaskHandler.Instance.mTime as
		// the countdown, here 120 seconds. The four goal counts come from the row picked above.
		TaskHandler tasks = Obj("TaskHandler").AddComponent<TaskHandler>();
		tasks.FillTexture = new Texture2D(64, 64);
		tasks.mTime = 120;
		tasks.mFrist = goal[0]; tasks.mSecond = goal[1]; tasks.mThird = goal[2]; tasks.mFourth = goal[3];
		Obj("TimeManager").AddComponent<TimeManager>();

		PauseGame pause = Obj("PauseGame").AddComponent<PauseGame>();
		pause.Title = Gui("PauseTitle", .43f, .7f);
		pause.PauseBoard = Gui("PauseBoard", .2f, .15f);
		pause.Resume = Gui("Resume", .35f, .45f);
		pause.Restart = Gui("Restart", .45f, .45f);
		pause.HomePause = Gui("HomePause", .55f, .45f);

		// The Swimmer is tagged EnemyMale. The tagged objects below include two EmptyBoat ones,
		// matching a goal of up to two empty boats.
		Obj("Swimmer", null, "EnemyMale").AddComponent<Enemy>().gameObject.AddComponent<Collider>();
		foreach (string tag in new[] { "Objects", "Ball", "EmptyBoat", "EmptyBoat" })
			Obj(tag, null, tag).AddComponent<Rigidbody>();
		// Level2 adds a motor boat with a disabled Animator and a five-second clip, and Level3
		// adds two disabled Animators named para1 and para2.
		if (level == "Level2")
		{
			GameObject boat = Obj("MotorBoat", null, "MotorBoat");
			boat.AddComponent<Animator>().enabled = false;
			boat.AddComponent<AudioSource>().clip = new AudioClip { name = "MotorBoat", length = 5 };
			boat.AddComponent<Rigidbody>();
		}
		if (level == "Level3")
			foreach (string name in new[] { "para1", "para2" }) Obj(name).AddComponent<Animator>().enabled = false;
	}

	public static void LevelCompleteScene()
	{
		Services();
		LevelComplete screen = Obj("LevelComplete").AddComponent<LevelComplete>();
		// Viewport positions run from 0 to 1, so the buttons at y -0.5, the rate-me pop-up at -1.5
		// and the score texts at x 1.2 start off-screen. The fade overlay starts fully
		// transparent.
		screen.cameraRef01 = Obj("CameraRef").transform;
		screen.Board = Gui("Board", .2f, .15f);
		screen.Title = Gui("Title", .32f, .6f);
		screen.LBoard = Gui("LBoard", .05f, .85f);
		screen.Achieve = Gui("Achieve", .15f, .85f);
		screen.Home = Gui("Home", .24f, -.5f);
		screen.Replay = Gui("Replay", .34f, -.5f);
		screen.NextButton = Gui("Next", .455f, -.5f);
		screen.MGames = Gui("MoreGames", .58f, -.5f);
		screen.Share = Gui("Share", .68f, -.5f);
		screen.RateMe_Faded = Gui("RateFaded", 0, 0);
		screen.RateMe_Faded.color = new Color(0, 0, 0, 0);
		screen.RateMe_Popup = Gui("RatePopup", .2f, -1.5f);
		screen.RateMe_Yes = Gui("RateYes", .3f, -1.5f);
		screen.RateMe_No = Gui("RateNo", .6f, -1.5f);
		screen.ScoreText = Text("Score", 1.2f, .55f);
		screen.BonusScore = Text("Bonus", 1.2f, .5f);
		screen.TotalScore = Text("Total", 1.2f, .45f);
	}

	public static void LevelFailScene()
	{
		Services();
		LevelFail screen = Obj("LevelFail").AddComponent<LevelFail>();
		screen.cameraRef01 = Obj("CameraRef").transform;
		screen.Board = Gui("Board", .2f, .15f);
		screen.Title = Gui("Title", .38f, .7f);
		// As on the complete screen, the three buttons start below the screen at y -0.5.
		screen.Home = Gui("Home", .26f, -.5f);
		screen.RetryButton = Gui("Retry", .42f, -.5f);
		screen.Mgames = Gui("MoreGames", .66f, -.5f);
	}

	public static void GameWinScene()
	{
		Services();
		GameWin screen = Obj("GameWin").AddComponent<GameWin>();
		screen.cameraRef01 = Obj("CameraRef").transform;
		// GameWin's fields are set by name through Set, so each string must match a field name
		// exactly. Board and Title share one position, and the three buttons share one below the
		// screen.
		foreach (string name in new[] { "Board", "Title" }) Set(screen, name, Gui(name, .2f, .15f));
		foreach (string name in new[] { "Home", "Share", "MGames" }) Set(screen, name, Gui(name, .45f, -.5f));
	}

	// The island map: the camera turns between five islands, each with a collider for taps.
	public static void LevelSelectionScene()
	{
		CamLevelSelection select = Services().AddComponent<CamLevelSelection>();
		// Each island sits 50 units from the origin at its yaw, since rotating (0, 0, 50) about y
		// by an angle a gives (50 sin a, 0, 50 cos a). So 0 gives (0, 0, 50) and 73 gives about
		// (47.8, 0, 14.6).
		float[] yaw = { 0, 73, 145, 217.5f, 289.5f };
		for (int i = 0; i < 5; i++)
		{
			GameObject island = Obj("Level_" + (i + 1));
			island.AddComponent<Collider>();
			island.transform.position = Quaternion.Euler(0, yaw[i], 0) * new Vector3(0, 0, 50);
			island.transform.localScale = new Vector3(10, 10, 10);
		}
		// The level-select panel starts below the screen with the screen centre as its
		// in-position. UIparent.MoveInGUI tweens it there over half a second after a 0.1 second
		// delay.
		select._levelSelectUI = Obj("LevelSelectUI").AddComponent<UIparent>();
		select._levelSelectUI.transform.position = new Vector3(.5f, -.5f, 0);
		select._levelSelectUI._inPosition = new Vector3(.5f, .5f, 0);
		select._lock = Gui("Lock", .45f, .5f);
		select.UnlkAllLevels = Gui("UnlockAllLevels", .8f, .1f).gameObject;
	}

	public static void MenuPageScene()
	{
		// The home point is at the origin, the store point 20 units along +x and the theme point
		// 20 units along -x.
		CameraEffect cameraPath = Services().AddComponent<CameraEffect>();
		cameraPath._initialPosi = Obj("HomePoint").transform;
		cameraPath._storePosi = Obj("StorePoint").transform;
		cameraPath._storePosi.position = new Vector3(20, 0, 0);
		cameraPath._themePosi = Obj("ThemePoint").transform;
		cameraPath._themePosi.position = new Vector3(-20, 0, 0);
		// MenuHandler's Awake adds one to SceneLoadCount each time this scene is built.
		Obj("MenuHandler").AddComponent<MenuHandler>();
		PopUpHandler popUps = Obj("PopUps").AddComponent<PopUpHandler>();
		popUps.RateUsPopUp = Obj("RateUsPopUp");
		popUps.UnlockSharksPopUp = Obj("UnlockSharksPopUp");
		// The menu shark swims from a start point at the origin toward an end point 10 units along
		// x, at speed 5.
		SharkAnimMenu shark = Obj("MenuShark").AddComponent<SharkAnimMenu>();
		shark._iniPosi = Obj("SwimStart").transform;
		shark._endPosi = Obj("SwimEnd").transform;
		shark._endPosi.position = new Vector3(10, 0, 0);
		shark._speed = 5;
		Obj("Rotator").AddComponent<RotateHandler>().rSpeed = 1;
	}

	// The endless underwater mode: the shark with its mouth and ground sensors, the hunger HUD, a
	// fish group patrolling ahead of it, and the camera rig.
	public static void UnderWaterScene()
	{
		Services();
		// The shark is tagged Player, and its Mouth and GroundSensor children are each handed its
		// SharkController.
		GameObject shark = Obj("Shark", null, "Player");
		shark.AddComponent<Collider>();
		SharkController controller = shark.AddComponent<SharkController>();
		controller._bloodEffect = Obj("Blood").AddComponent<ParticleSystem>();
		Obj("Mouth", shark).AddComponent<EatFishEffect>()._sharkCall = controller;
		Obj("GroundSensor", shark).AddComponent<GroundDetection>()._sharkScript = controller;
		Obj("CamLookAt", shark);

		GameManagerUW manager = Obj("GameManagerUW").AddComponent<GameManagerUW>();
		manager._sharkPlayer = shark;
		manager._sharkBody = Obj("SharkBody", shark);
		manager._sharkBody.AddComponent<Renderer>();
		manager._sharkTextures = new Texture[] { new Texture2D(1, 1), new Texture2D(2, 2), new Texture2D(3, 3), new Texture2D(4, 4), new Texture2D(5, 5) };
		manager._playArea = Obj("PlayArea");
		manager._scoreCount = Text("Score", .1f, .95f, manager._playArea);
		manager._healthBar = Gui("HungerBar", .02f, .3f, manager._playArea);
		manager.LifeBar = Gui("LifeBar", .02f, .3f, manager._playArea);
		manager.scorePanel = Gui("ScorePanel", .05f, .93f, manager._playArea);
		manager.JoystickBase = Gui("JoystickBase", .05f, .05f, manager._playArea);
		manager._joystick = Gui("Joystick", .08f, .08f, manager._playArea);
		manager._joystick.texture = new Texture2D(128, 128);
		manager.LevelFinishedPage = Obj("LevelFinishedPage");
		// The finish page gets its two score texts first and is then switched off, so it starts
		// hidden along with them.
		manager._HighestScore = Text("HighScore", .5f, .6f, manager.LevelFinishedPage);
		manager._presentScore = Text("FinalScore", .5f, .5f, manager.LevelFinishedPage);
		manager.LevelFinishedPage.SetActive(false);
		manager._bubbleMenu = Obj("BubbleMenu");
		manager._ray = Obj("Ray");
		// One chained assignment sets both the bubble menu and the ray to zero scale.
		manager._bubbleMenu.transform.localScale = manager._ray.transform.localScale = Vector3.zero;
		manager._eatingSound = Sound("EatingSound");
		manager._BombSound = Sound("BombSound");

		// The fish group starts 30 units along z from the shark, with its start point at the same
		// place and its end point 20 units along x. Three SmallFish children sit at local x 0, 1
		// and 2.
		FishGroupMovement group = Obj("FishGroup").AddComponent<FishGroupMovement>();
		group.gameObject.AddComponent<Collider>();
		group.transform.position = new Vector3(0, 0, 30);
		group._iniPosi = Obj("FishStart").transform;
		group._iniPosi.position = group.transform.position;
		group._endPosi = Obj("FishEnd").transform;
		group._endPosi.position = new Vector3(20, 0, 30);
		group._speed = 5;
		group._playShark = shark;
		for (int i = 0; i < 3; i++)
		{
			GameObject fish = Obj("Fish" + i, group.gameObject, "SmallFish");
			fish.transform.localPosition = new Vector3(i, 0, 0);
			fish.AddComponent<SkinnedMeshRenderer>();
			fish.AddComponent<Collider>();
		}

		// The rig stands 10 units back on z, and the five croc models it holds are children of the
		// shark.
		AutoCam rig = Obj("CameraRig").AddComponent<AutoCam>();
		rig.transform.position = new Vector3(0, 0, -10);
		rig.croc1 = Obj("Croc1", shark);
		rig.croc2 = Obj("Croc2", shark);
		rig.croc3 = Obj("Croc3", shark);
		rig.croc4 = Obj("Croc4", shark);
		rig.croc5 = Obj("Croc5", shark);
	}

	/// <summary>
	/// Each sound gets its own object and a named one-second clip.
	/// </summary>
	static AudioSource Sound(string name)
	{
		AudioSource source = Obj(name).AddComponent<AudioSource>();
		source.clip = new AudioClip { name = name, length = 1 };
		return source;
	}

	// The first scene: the ad config loader, under an orthographic camera for the full-screen ad.
	public static void StartUpScene()
	{
		// The start-up camera is orthographic and 10 units back on z.
		GameObject camera = Services();
		camera.GetComponent<Camera>().orthographic = true;
		camera.transform.position = new Vector3(0, 0, -10);
		Obj("ReadXML").AddComponent<OBMENOReadXML>();
	}

	// The full-screen menu ad: a backdrop, then a close button in front of it, each with a collider.
	static Object MenuAdPrefab()
	{
		// The close button sits at z -1, in front of the backdrop at z 0. A ray from a camera at z
		// -10 looking along +z meets the button first where they overlap, and MenuAdButtonHandler
		// tells a close from a market click by whether the hit transform is that button.
		GameObject ad = Obj("MenuAd"), backdrop = Obj("Backdrop", ad), button = Obj("CloseButton", ad);
		foreach (GameObject part in new[] { backdrop, button })
		{
			part.AddComponent<Renderer>();
			part.AddComponent<Collider>();
		}
		button.transform.position = new Vector3(0, 0, -1);
		ad.AddComponent<MenuAdButtonHandler>()._closeButton = button.transform;
		return ad;
	}

	// What every scene of the game holds: the camera, the GameHandler and the service plugins.
	static GameObject Services()
	{
		// The MainCamera tag is what lets Camera.main find this camera, as MenuAdButtonHandler's
		// raycast needs.
		GameObject camera = Obj("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		Obj("GameHandler").AddComponent<GameHandler>();
		Obj("AdsManager").AddComponent<OBMENOAdsManager>();
		Obj("Analytics").AddComponent<Analytics>();
		Obj("InApps").AddComponent<OBMENOInApps>().allSkus = new[] { "sku.remove_ads", "sku.all_levels", "sku.all_sharks" };
		return camera;
	}

	/// <summary>
	/// Without a parent the object stays at the root, and without a tag it keeps its default one.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		if (tag != null) g.tag = tag;
		return g;
	}

	// A GUI texture at a viewport point, sized by its pixel inset alone (scale 0), with 64 x 64 art
	// until a script sizes it.
	public static GUITexture Gui(string name, float x, float y, GameObject parent = null)
	{
		GUITexture t = Obj(name, parent).AddComponent<GUITexture>();
		t.transform.position = new Vector3(x, y, 0);
		t.transform.localScale = new Vector3(0, 0, 1);
		t.texture = new Texture2D(64, 64);
		t.pixelInset = new Rect(0, 0, 64, 64);
		return t;
	}

	public static GUIText Text(string name, float x, float y, GameObject parent = null)
	{
		GUIText t = Obj(name, parent).AddComponent<GUIText>();
		t.transform.position = new Vector3(x, y, 0);
		return t;
	}

	// Sets a serialized field as the inspector does, private ones included.
	public static void Set(object target, string field, object value)
	{
		// A misspelled or missing field makes GetField return null, so SetValue throws
		// NullReferenceException. A value of the wrong type makes SetValue throw
		// ArgumentException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	// A press and release of the left button (or a finger) at a screen point: two frames.
	public static void Click(Vector2 point)
	{
		// The button is down for the first frame and up for the second, so scripts see a press on
		// one frame and a release on the next. The point is in screen pixels.
		EngineHost.MousePosition = point;
		EngineHost.MouseHeld[0] = true;
		EngineHost.Frame();
		EngineHost.MouseHeld[0] = false;
		EngineHost.Frame();
	}
	public static void Click(GUITexture button)
	{
		// Clicks the centre of the texture's screen rect: a rect at (100, 50), 64 by 64, is
		// clicked at (132, 82).
		Rect r = button.GetScreenRect();
		Click(new Vector2(r.x + r.width / 2, r.y + r.height / 2));
	}

	// A physics contact as Unity would deliver it: a Collision for OnCollision*, else the other's Collider.
	public static void Contact(GameObject receiver, string message, GameObject other)
	{
		// For OnTrigger* messages the other object needs a Collider; without one GetComponent
		// returns null and the receiver gets null.
		receiver.SendMessage(message, message.StartsWith("OnCollision") ? (object)new Collision(other) : other.GetComponent<Collider>());
	}
}
