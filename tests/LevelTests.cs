/*
 * Drives the level scenes through the shared SceneTest helpers. Each test loads a level, moves
 * time forward with Run or single frames, and feeds input by holding keys, adding touches,
 * clicking GUI textures or sending contact messages. It then checks PlayerPrefs, singleton fields,
 * GUI objects, ad requests and played sounds. Most tests start play through PlayLevel, which marks
 * the tutorial done, waits 0.6 s for the task pop-up and closes it. The help and pop-up tests load
 * the scene directly so they can see what happens before that point.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level scene.
public class LevelTests : SceneTest
{
	[Fact]
	public void LevelStartSizesTheHudResetsTasksAndShowsTheHelpOrTaskPopUp()
	{
		// The HUD scales from a 1280 by 800 reference. At 1920 by 1080 the health bar fill should
		// be 225 × 1920 / 1280 = 337.5 wide and 26 × 1080 / 800 = 35.1 high.
		Screen.width = 1920; Screen.height = 1080;
		EngineHost.LoadScene("Level1");
		Run(0.2f);
		Rect bar = Find("HealthBarFill").guiTexture.pixelInset;
		Assert.Equal(1920 * 225f / 1280, bar.width, 3);
		Assert.Equal(1080 * 26f / 800, bar.height, 3);
		Assert.Equal("WaterTop", Find("Daylight Water").tag);
		Assert.True(Find("Daylight Water").GetComponent<MeshCollider>().isTrigger);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		// With no tutorialIndex saved, level 1's task flags start as 1, 0, 1, 1. GreenRing1
		// carries the fill texture at half alpha, and the counter text reads 0 / 2.
		Assert.Equal(new[] { "1", "0", "1", "1" }, TaskHandler.Instance.TASK);
		Assert.Same(TaskHandler.Instance.FillTexture, Find("GreenRing1").guiTexture.texture);
		Assert.Equal(.5f, Find("GreenRing1").guiTexture.color.a, 3);
		Assert.Equal("0 / 2", GameManager.Instance.UIGUIText[5].text);
		Assert.Equal(new[] { "ShowAd GAME_PLAY" }, OBMENOAdsManager.Requests);
		Assert.Same(Find("Player").transform, Find("MoveSplash(Clone)").transform.parent);
		// The help pop-up is absent 0.2 s after load but present by 0.6 s, and time keeps running
		// while it shows.
		Assert.Null(Find("HelpObjects"));
		Run(0.4f);
		Assert.NotNull(Find("HelpObjects"));
		Assert.Equal(1, Time.timeScale);

		// On the second load the tutorial is marked done, so the task pop-up appears instead and
		// stops time.
		PlayerPrefs.SetInt("tutorialIndex", 1);
		EngineHost.LoadScene("Level1");
		// With AdsManager destroyed the level must still start. Only the analytics hit is
		// recorded, and Dispose fails the test if anything logged an error.
		Object.Destroy(Find("AdsManager"));
		Run(0.6f);
		Assert.Equal(new[] { "uniqueplay/LV1" }, Analytics.Hits);
		Assert.NotNull(Find("TaskObjs"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void SwimMovesAndTurnsAtTheZoneSpeedAndJumpsOncePerTwoSeconds()
	{
		Transform player = PlayLevel("Level1").transform;
		Controller controller = Controller.Instance;
		// An OnCollisionStay with a Water-tagged object sets the water speeds of 8 to move and 40
		// to turn. One second of holding Up should carry the player about 12 to 13.5 units along
		// z.
		Scenes.Contact(player.gameObject, "OnCollisionStay", new GameObject("Sea") { tag = "Water" });
		EngineHost.KeysHeld.Add(KeyCode.UpArrow);
		Run(1);
		Assert.InRange(player.position.z, 12, 13.5f);
		Assert.Equal(new[] { 8f, 40f }, new[] { controller.MoveSpeed, controller.RotateSpeed });
		// Touching Ground while inside the Daylight Water trigger gives the middle speeds of 7 and
		// 35. Turning left at 35 degrees per second for 0.5 s gives about 17.5 degrees, so the yaw
		// lands near 360 − 17.5 = 342.5.
		Scenes.Contact(player.gameObject, "OnCollisionStay", new GameObject("Beach") { tag = "Ground" });
		Scenes.Contact(player.gameObject, "OnTriggerStay", Find("Daylight Water"));
		EngineHost.KeysHeld.Add(KeyCode.LeftArrow);
		Run(.5f);
		Assert.Equal(new[] { 7f, 35f }, new[] { controller.MoveSpeed, controller.RotateSpeed });
		Assert.InRange(player.eulerAngles.y, 340, 345);
		// Leaving the water trigger while still on Ground drops the speeds to 6 and 30.
		Scenes.Contact(player.gameObject, "OnTriggerExit", Find("Daylight Water"));
		Run(.1f);
		Assert.Equal(new[] { 6f, 30f }, new[] { controller.MoveSpeed, controller.RotateSpeed });

		EngineHost.KeysHeld.Clear();
		// One frame with Space held starts the Jump animation and spawns the huge splash.
		EngineHost.KeysHeld.Add(KeyCode.Space);
		EngineHost.Frame();
		Assert.True(player.GetComponent<Animation>().IsPlaying("Jump"));
		Assert.NotNull(Find("CFX4 Splash Huge(Clone)"));
		EngineHost.KeysHeld.Clear();
		// After one more second, a touch 5 px inside the attack button's screen rect leaves one
		// SHARK JUMP sound. The count reaches two only after a further second, which checks the
		// two-second spacing between jumps.
		Run(1);
		Rect attack = Find("AttackButn").guiTexture.GetScreenRect();
		EngineHost.Touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(attack.x + 5, attack.y + 5) });
		EngineHost.Frame();
		Assert.Single(EngineHost.Sounds, s => s == "SHARK JUMP");
		Run(1);
		EngineHost.Touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(attack.x + 5, attack.y + 5) });
		EngineHost.Frame();
		Assert.Equal(2, EngineHost.Sounds.Count(s => s == "SHARK JUMP"));
	}

	[Fact]
	public void HitsScoreOncePerObjectCountTasksAndFinishTheLevel()
	{
		// Level 4 is used so that finishing it can be checked against LevelsUnlocked becoming 5.
		GameObject player = PlayLevel("Level4");
		GameObject box = GameObject.FindWithTag("Objects");
		// The first hit on an Objects box scores 10, 20 or 30, shows it as +score, retags the box
		// ObjNoScore and sets task slot 2. After 0.2 s GreenRing3 becomes fully opaque. The second
		// hit on the same box adds nothing.
		Hit(player, box);
		int score = PlayerPrefs.GetInt("LevelScore");
		Assert.Contains(score, new[] { 10, 20, 30 });
		Assert.Equal("+" + score, Find("ScorePop").guiText.text);
		Assert.Equal("ObjNoScore", box.tag);
		Assert.Equal("1", TaskHandler.Instance.TASK[2]);
		Run(.2f);
		Assert.Equal(1f, Find("GreenRing3").guiTexture.color.a, 3);
		Hit(player, box);
		Assert.Equal(score, PlayerPrefs.GetInt("LevelScore"));

		// The swimmer's trigger plays a scream, pops +100 and sets mtFrist to 1. Within 0.2 s the
		// swimmer is gone and the saved score has risen by 100.
		Scenes.Contact(Find("Swimmer"), "OnTriggerEnter", player);
		Assert.Contains("GuyScream", EngineHost.Sounds);
		Assert.Equal("+100", Find("ScorePop").guiText.text);
		Assert.Equal(1, TaskHandler.Instance.mtFrist);
		Run(.2f);
		Assert.Null(Find("Swimmer"));
		Assert.Equal(score + 100, PlayerPrefs.GetInt("LevelScore"));

		// The Ball alone does not complete Level4; the EmptyBoat hit does.
		Hit(player, GameObject.FindWithTag("Ball"));
		Assert.False(GameManager.LevelCompleted);
		Hit(player, GameObject.FindWithTag("EmptyBoat"));
		Assert.True(GameManager.LevelCompleted);
		// The next scene loads about 0.5 s after completion. Time is left stopped, and
		// LevelsUnlocked becomes 5, one past the finished level.
		float done = Time.time;
		while (Application.loadedLevelName == "Level4") EngineHost.Frame();
		Assert.InRange(Time.time - done, .5f, .55f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void NextGoesToTheResultAtOnceGameWinFollowsTheLastLevelAndUnlocksNeverDrop()
	{
		// Level30 uses the generic level scene. IsPlayerPref marks the first-launch defaults as
		// already written, so the 40 set here stands.
		EngineHost.RegisterScene("Level30", Scenes.LevelScene);
		PlayerPrefs.SetInt("IsPlayerPref", 1);
		PlayerPrefs.SetInt("LevelsUnlocked", 40);
		// Both levels are finished by hitting every target and the swimmer. After Level30 the game
		// routes to GameWin. The unlock count of 40 is not lowered by either finish.
		foreach (string level in new[] { "Level4", "Level30" })
		{
			GameObject player = PlayLevel(level);
			foreach (string target in new[] { "Objects", "Ball", "EmptyBoat" }) Hit(player, GameObject.FindWithTag(target));
			Scenes.Contact(Find("Swimmer"), "OnTriggerEnter", player);
		}
		Run(.6f);
		Assert.Equal("GameWin", Application.loadedLevelName);
		Assert.Equal(40, PlayerPrefs.GetInt("LevelsUnlocked"));

		// With 4 unlocked, finishing Level4 raises the count to 5. Next then loads LevelComplete
		// immediately, without waiting.
		PlayerPrefs.SetInt("LevelsUnlocked", 4);
		GameObject last = PlayLevel("Level4");
		foreach (string target in new[] { "Objects", "Ball", "EmptyBoat" }) Hit(last, GameObject.FindWithTag(target));
		Scenes.Contact(Find("Swimmer"), "OnTriggerEnter", last);
		Click("NextButton");
		Assert.Equal("LevelComplete", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void BulletsHurtAMotorBoatKillsAndAnEmptyBarFailsTheLevel()
	{
		GameObject player = PlayLevel("Level1");
		// One Bullet hit leaves health at 95 and the bar at 2.25 × 95 = 213.75 wide. The bullet
		// object is destroyed and the blood particles play.
		GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
		Hit(player, bullet);
		Assert.Equal(95, Controller.Health);
		Assert.Equal(2.25f * 95, Find("HealthBarFill").guiTexture.pixelInset.width, 3);
		Assert.False(bullet);
		Assert.True(Find("BloodParticle").GetComponent<ParticleSystem>().isPlaying);

		// A MotorBoat hit leaves Health unchanged but stops the boat's Animator within 0.7 s.
		// About 0.9 s after the hit the level fails and TimeManager.LevelFailed is set.
		GameObject boat = new GameObject("Boat") { tag = "MotorBoat" };
		boat.AddComponent<Animator>();
		boat.AddComponent<Rigidbody>();
		Hit(player, boat);
		Run(.7f);
		Assert.Equal(95, Controller.Health);
		Assert.False(boat.GetComponent<Animator>().enabled);
		Run(.2f);
		Assert.Equal("LevelFail", Application.loadedLevelName);
		Assert.True(TimeManager.LevelFailed);
	}

	[Fact]
	public void CountdownFailsTheLevelAtZeroHoldsWhileTimeIsStoppedAndStopsOnceComplete()
	{
		// mTime is 2 s. The countdown must not run while the task pop-up has time stopped. Closing
		// the pop-up and playing 1.5 s uses 1.5 of the 2 s. Three more seconds at timeScale 0
		// change nothing, and 0.6 s of running time then passes 2 s and fails the level.
		PlayerPrefs.SetInt("tutorialIndex", 1);
		EngineHost.LoadScene("Level1");
		TaskHandler.Instance.mTime = 2;
		Run(3);
		Click("TaskClose");
		Run(1.5f);
		Time.timeScale = 0;
		Run(3);
		Assert.Equal("Level1", Application.loadedLevelName);
		Time.timeScale = 1;
		Run(.6f);
		Assert.Equal("LevelFail", Application.loadedLevelName);
		Assert.True(TimeManager.LevelFailed);

		// Here 0.3 s of countdown and zero health both arrive after both EmptyBoat goals completed
		// the level. LevelComplete still loads and LevelFailed stays false.
		PlayerPrefs.SetInt("tutorialIndex", 1);
		EngineHost.LoadScene("Level1");
		TaskHandler.Instance.mTime = .3f;
		Run(.6f);
		Click("TaskClose");
		GameObject player = Find("Player");
		foreach (GameObject boat in GameObject.FindGameObjectsWithTag("EmptyBoat")) Hit(player, boat);
		Controller.Health = 0;
		Run(.6f);
		Assert.Equal("LevelComplete", Application.loadedLevelName);
		Assert.False(TimeManager.LevelFailed);
	}

	[Fact]
	public void BeforeTheTutorialEndsNothingRespondsAndHelpCloseEndsIt()
	{
		// With no tutorialIndex saved, the help pop-up is up after 0.6 s. Movement, jump, pause
		// and task-arrow input during it change nothing: the player stays at the origin and the
		// panel stays put.
		EngineHost.LoadScene("Level1");
		Run(.6f);
		Transform player = Find("Player").transform;
		Vector3 panel = Find("TaskPanel").transform.position;
		EngineHost.KeysHeld.UnionWith(new[] { KeyCode.UpArrow, KeyCode.Space });
		Run(.5f);
		EngineHost.KeysHeld.Clear();
		Click("PauseHUD");
		Click("TaskArrow");
		Run(1);
		Assert.Equal(Vector3.zero, player.position);
		Assert.DoesNotContain("SHARK JUMP", EngineHost.Sounds);
		Assert.Null(Find("PauseBoard"));
		Assert.Equal(panel, Find("TaskPanel").transform.position);

		// HelpClose sets tutorialIndex, tCount and StartCountDown to 1 and removes the help
		// objects. Within a second the task panel slides down to y 0.77.
		Click("HelpClose");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialIndex"));
		Assert.Equal(1, GameHandler.Instance.tCount);
		Assert.Equal(1, Controller.Instance.StartCountDown);
		Assert.Null(Find("HelpObjects"));
		Run(1);
		Assert.Equal(.77f, Find("TaskPanel").transform.position.y, 3);
	}

	[Fact]
	public void ClosingTheTaskPopUpResumesAndStartsTheMotorBoatOrTheParachutes()
	{
		// Closing the pop-up in level 2 resumes time and starts the MotorBoat animator and its
		// sound. In level 3 it starts both parachute animators.
		PlayLevel("Level2");
		Assert.Null(Find("TaskObjs"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Controller.Instance.StartCountDown);
		Assert.True(Find("MotorBoat").GetComponent<Animator>().enabled);
		Assert.Contains("MotorBoat", EngineHost.Sounds);

		PlayLevel("Level3");
		Assert.True(Find("para1").GetComponent<Animator>().enabled);
		Assert.True(Find("para2").GetComponent<Animator>().enabled);
	}

	[Fact]
	public void PauseHidesThePanelThenStopsTimeAndResumeHomeAndRestartWork()
	{
		// Pausing slides the task panel up to y 0.99, shows PauseBoard, hides the attack button
		// and stops time. Resume undoes all of these, and the panel returns to 0.77.
		PlayLevel("Level1");
		Run(1);
		Click("PauseHUD");
		Run(1);
		Assert.Equal(.99f, Find("TaskPanel").transform.position.y, 3);
		Assert.NotNull(Find("PauseBoard"));
		Assert.False(Find("AttackButn").guiTexture.enabled);
		Assert.Equal(0, Time.timeScale);

		Click("Resume");
		Assert.Null(Find("PauseBoard"));
		Assert.True(Find("AttackButn").guiTexture.enabled);
		Assert.Equal(1, Time.timeScale);
		Run(1);
		Assert.Equal(.77f, Find("TaskPanel").transform.position.y, 3);

		Click("PauseHUD");
		Run(1);
		// Restart and HomePause both set timeScale back to 1, because the pause left it at 0.
		Click("Restart");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Null(Find("PauseBoard"));
		Run(.6f);
		Click("TaskClose");
		Run(1);
		Click("PauseHUD");
		Run(1);
		Click("HomePause");
		Assert.Equal("MenuPage", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TaskArrowSlidesThePanelAndTaskPageHintsThenClosesOnOk()
	{
		// Before the pop-up is closed, the Ok button animates and the PressOk hint is reactivated
		// within one frame after being turned off.
		EngineHost.LoadScene("Level1");
		GameObject ok = Find("TaskClose"), hint = Find("PressOk");
		hint.SetActive(false);
		EngineHost.Frame();
		Assert.True(ok.GetComponent<Animation>().enabled);
		Assert.True(hint.activeSelf);

		GameObject player = PlayLevel("Level1");
		Assert.Null(Find("TaskObjs"));
		// Hitting one of the two empty boats shows 1 / 2 in UIGUIText[1].
		Hit(player, GameObject.FindWithTag("EmptyBoat"));
		EngineHost.Frame();
		Assert.Equal("1 / 2", GameManager.Instance.UIGUIText[1].text);
		TaskInGamePage page = Find("TaskPanel").GetComponent<TaskInGamePage>();
		Texture2D[] arrows = new Texture2D[2];
		// g_Arrow is replaced with two distinct textures. Index 1 shows while the panel is down at
		// 0.77 and index 0 while it is up at 0.99. Two clicks in the same moment act as a single
		// toggle.
		Scenes.Set(page, "g_Arrow", arrows = new[] { new Texture2D(1, 1), new Texture2D(2, 2) });
		Click("TaskArrow");
		Run(1);
		Assert.Equal(.77f, Find("TaskPanel").transform.position.y, 3);
		Assert.Same(arrows[1], Find("TaskArrow").guiTexture.texture);
		Click("TaskArrow");
		Click("TaskArrow");
		Run(1);
		Assert.Equal(.99f, Find("TaskPanel").transform.position.y, 3);
		Assert.Same(arrows[0], Find("TaskArrow").guiTexture.texture);
		Click("TaskArrow");
		Run(1);
		Assert.Equal(.77f, Find("TaskPanel").transform.position.y, 3);
	}

	[Fact]
	public void OneGameHandlerSurvivesAndTheFirstLaunchSeedsTheDefaults()
	{
		// A first launch seeds LevelsUnlocked 1, Playtime 1, UnderWater_Highscore 0 and
		// IsPlayerPref 1. On the next load the GameHandler is the same instance and Playtime is
		// not counted again. Once it is destroyed, the next load creates a new one and Playtime
		// reaches 2.
		Visit("LevelFail");
		GameHandler first = GameHandler.Instance;
		Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { "LevelsUnlocked", "Playtime", "UnderWater_Highscore", "IsPlayerPref" }.Select(PlayerPrefs.GetInt));
		EngineHost.LoadScene("LevelComplete");
		Run(.1f);
		Assert.Same(first, GameHandler.Instance);
		Assert.True(first);
		Assert.Equal(1, PlayerPrefs.GetInt("Playtime"));

		Object.Destroy(first.gameObject);
		Visit("LevelFail");
		Assert.Equal(2, PlayerPrefs.GetInt("Playtime"));
	}

	[Fact]
	public void TaskDefaultsByLevelRandomIndexAndGoalsOnlyAtTheirCount()
	{
		// Default task flags per level are 1011 for level 1, 0011 for level 2, 0001 for level 3
		// and 0000 for level 5. With IsRandomTask set, 60 resets should produce indexes spanning
		// exactly 4 to 8.
		foreach (var level in new[] { ("Level1", "1011"), ("Level2", "0011"), ("Level3", "0001"), ("Level5", "0000") })
		{
			Visit(level.Item1);
			Assert.Equal(level.Item2, string.Concat(TaskHandler.Instance.TASK));
		}
		PlayerPrefs.SetInt("IsRandomTask", 1);
		var indexes = Enumerable.Range(0, 60).Select(i => { TaskHandler.Instance.resetTask(); return TaskHandler.Instance.currentTaskIndex; }).ToList();
		Assert.Equal(4, indexes.Min());
		Assert.Equal(8, indexes.Max());

		GameObject player = PlayLevel("Level1");
		// One EmptyBoat hit leaves task slot 1 at 0. A second hit, here on the same object,
		// reaches the goal count and sets it.
		Hit(player, GameObject.FindGameObjectsWithTag("EmptyBoat")[0]);
		Assert.Equal("0", TaskHandler.Instance.TASK[1]);
		Hit(player, GameObject.FindGameObjectsWithTag("EmptyBoat")[0]);
		Assert.Equal("1", TaskHandler.Instance.TASK[1]);
	}

	[Fact]
	public void TheLevelNumberComesFromTheSceneNameAndANameWithoutOneThrows()
	{
		// The level number comes from the scene name, so Level12 stores 12. Bonus logs a
		// FormatException and Level keeps 0. The errors are cleared afterwards so Dispose passes.
		EngineHost.RegisterScene("Level12", Scenes.LevelScene);
		EngineHost.RegisterScene("Bonus", Scenes.LevelScene);
		Visit("Level12");
		Assert.Equal(12, PlayerPrefs.GetInt("Level"));
		Assert.Empty(EngineHost.Errors);
		PlayerPrefs.SetInt("Level", 0);
		Visit("Bonus");
		Assert.Contains(EngineHost.Errors, e => e.StartsWith("FormatException"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));
		EngineHost.Errors.Clear();
	}
}
