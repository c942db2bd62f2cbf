/*
 * Exercises the endless underwater scene through GameManagerUW. The hunger bar's height tracks the
 * health value: it drains over time, and eating fish refills it only up to its full value. Mines
 * can push it below zero. An empty bar runs a death sequence that swaps the play area for the
 * finished page, saves the high score and total, and requests one ad. Other tests cover pause and
 * resume, the fish group's patrol and scatter, ground contact, the camera rig and the choice of
 * shark model.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The endless underwater mode.
public class UnderWaterTests : SceneTest
{
	static GameManagerUW Dive()
	{
		Visit("UnderWater");
		return GameManagerUW.Instance;
	}
	static float Hunger() { return Find("HungerBar").guiTexture.pixelInset.height; }

	[Fact]
	public void HungerDrainsFishFeedAndScoreOnceAndAnEmptyBarEndsTheGameOnce()
	{
		// A screen height of 1000 gives a 400 bar and a hunger speed of 40. Shark 3 uses texture
		// index 2. One second then takes the bar from 400 to 390.
		Screen.height = 1000;
		StaticVariables._sharkSelected = 3;
		GameManagerUW manager = Dive();
		Assert.Same(manager._sharkTextures[2], Find("SharkBody").GetComponent<Renderer>().material.mainTexture);
		Assert.Equal(400, manager._healthBarValue, 3);
		Assert.Equal(40, manager._hungerSpeed, 3);
		Assert.Contains("ShowAd GAME_PLAY", OBMENOAdsManager.Requests);
		Assert.Equal(new[] { "uniqueplay/LVUnlimited" }, Analytics.Hits);
		Run(1);
		Assert.Equal(390, Hunger(), 0);

		// A fish refills the bar to 400, hides its mesh, plays the eating sound and starts blood
		// at its position. A second touch before the exit scores nothing, so the score stays 10.
		// The blood stops about 2 s later.
		GameObject fish = Find("Fish0");
		Scenes.Contact(Find("Mouth"), "OnTriggerEnter", fish);
		Assert.Equal(400, Hunger(), 3);
		Assert.False(fish.GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.Contains("EatingSound", EngineHost.Sounds);
		Assert.True(Find("Blood").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(fish.transform.position, Find("Blood").transform.position);
		Scenes.Contact(Find("Mouth"), "OnTriggerEnter", fish);
		EngineHost.Frame();
		Assert.Equal("10", Find("Score").guiText.text);
		Scenes.Contact(Find("Mouth"), "OnTriggerExit", fish);
		Run(1.9f);
		Assert.True(Find("Blood").GetComponent<ParticleSystem>().isPlaying);
		Run(.2f);
		Assert.False(Find("Blood").GetComponent<ParticleSystem>().isPlaying);

		// A mine of 450 pushes the bar to between −100 and −30, shakes the camera, drops the shark
		// to z −5 and marks it dead. About 2.1 s after the blast the finished page replaces the
		// play area, and the score of 10 becomes the high score. Five seconds on, only one
		// LEVEL_FAIL ad has been requested and TotalScore has gained 10.
		manager.WaterMineDamage(450);
		Assert.InRange(Hunger(), -100, -30);
		Assert.Contains("BombSound", EngineHost.Sounds);
		Run(.5f);
		Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
		Assert.Equal(-5, Find("Shark").transform.position.z, 3);
		Assert.True(StaticVariables._sharkDead);
		Run(1.4f);
		Assert.Equal(Vector3.zero, Camera.main.transform.position);
		Assert.NotNull(Find("PlayArea"));
		Run(.2f);
		Assert.Null(Find("PlayArea"));
		Assert.NotNull(Find("LevelFinishedPage"));
		Assert.Equal("10", Find("HighScore").guiText.text);
		Assert.Equal("10", Find("FinalScore").guiText.text);
		Assert.Equal(10, PlayerPrefs.GetInt("UnderWater_Highscore"));
		Run(.25f);
		Assert.Contains("ShowAd LEVEL_FAIL", OBMENOAdsManager.Requests);
		Run(5);
		Assert.Equal(new Vector3(.8f, .8f, 0), Find("BubbleMenu").transform.localScale);
		Assert.Equal(10, PlayerPrefs.GetInt("TotalScore"));
		Assert.Single(OBMENOAdsManager.Requests, r => r == "ShowAd LEVEL_FAIL");
	}

	[Fact]
	public void FeedingIsClampedMinesAreNotAndASmallerScoreKeepsTheHighScore()
	{
		// Shark 0 gets no texture. FishEaten at full changes nothing, but mines have no floor:
		// after 310 of damage and a 30 refill the bar is 40, and 100 more makes −60.
		StaticVariables._sharkSelected = 0;
		PlayerPrefs.SetInt("IsPlayerPref", 1);
		PlayerPrefs.SetInt("UnderWater_Highscore", 500);
		GameManagerUW manager = Dive();
		Assert.Null(Find("SharkBody").GetComponent<Renderer>().material.mainTexture);
		manager.FishEaten(30);
		Assert.Equal(manager._healthBarValue, Hunger(), 3);
		manager.WaterMineDamage(310);
		manager.FishEaten(30);
		Assert.Equal(40, Hunger(), 0);
		manager.WaterMineDamage(100);
		Assert.Equal(-60, Hunger(), 0);
		// A score of 20 below the saved 500 leaves the high score at 500.
		StaticVariables._levelScore = 20;
		Run(2.1f);
		Assert.Equal("500", Find("HighScore").guiText.text);
		Assert.Equal(500, PlayerPrefs.GetInt("UnderWater_Highscore"));

		// The hunger speed stays unchanged for 0.9 s after frame 299. It then grows by a positive
		// multiple of 2.
		EngineHost.LoadScene("UnderWater");
		EngineHost.Frame(299);
		float speed = GameManagerUW.Instance._hungerSpeed;
		Run(.9f);
		Assert.Equal(speed, GameManagerUW.Instance._hungerSpeed);
		Run(.3f);
		float grown = GameManagerUW.Instance._hungerSpeed - speed;
		Assert.True(grown >= 2 && grown % 2 == 0);
	}

	[Fact]
	public void PausePageAndBackToGameHideAndRestoreThePlayAreaAndLeavingResetsTheOffer()
	{
		// Even with time stopped, PausePage removes the play area and grows BubbleMenu to 0.8, and
		// BackToGame restores the area and shrinks the menu to zero. A MenuPage load then resets
		// SharkLevelPopup from 2 to 0.
		GameManagerUW manager = Dive();
		Time.timeScale = 0;
		manager.PausePage();
		Run(.5f);
		Assert.Null(Find("PlayArea"));
		Assert.Equal(new Vector3(.8f, .8f, 0), Find("BubbleMenu").transform.localScale);
		manager.BackToGame();
		Run(.1f);
		Assert.NotNull(Find("PlayArea"));
		Assert.Equal(Vector3.zero, Find("BubbleMenu").transform.localScale);
		PlayerPrefs.SetInt("SharkLevelPopup", 2);
		EngineHost.LoadScene("MenuPage");
		Assert.Equal(0, PlayerPrefs.GetInt("SharkLevelPopup"));
	}

	[Fact]
	public void TheFishGroupPatrolsScattersOnceAndComesBackWhenAllAreEatenFarFromTheShark()
	{
		// The group is near x 8 with its fish facing 90 degrees at 1.6 s, and near 12 facing 270
		// at 5.6 s.
		Dive();
		Transform group = Find("FishGroup").transform, fish = Find("Fish1").transform;
		Run(1.6f);
		Assert.InRange(group.position.x, 7.5f, 8.5f);
		Assert.Equal(90, fish.eulerAngles.y, 1);
		Run(4);
		Assert.InRange(group.position.x, 11.5f, 12.5f);
		Assert.Equal(270, fish.eulerAngles.y, 1);

		GameObject shark = Find("Shark");
		// The shark's trigger stops the group, scatters its fish off their local spots and sets
		// the speed to 4.
		Scenes.Contact(group.gameObject, "OnTriggerEnter", shark);
		Vector3 stopped = group.position;
		Run(3);
		Assert.Equal(stopped, group.position);
		Assert.NotEqual(new Vector3(1, 0, 0), fish.localPosition);
		Assert.Equal(4, group.GetComponent<FishGroupMovement>()._speed);

		// Hidden meshes stay hidden while the shark is at the group. All of them return once it is
		// 15 units above, and the group then moves about 4 units in a second.
		shark.transform.position = group.position;
		SkinnedMeshRenderer[] meshes = group.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer mesh in meshes) mesh.enabled = false;
		Run(.5f);
		Assert.DoesNotContain(meshes, m => m.enabled);
		shark.transform.position = group.position + new Vector3(0, 15, 0);
		EngineHost.Frame();
		Assert.All(meshes, m => Assert.True(m.enabled));
		stopped = group.position;
		Run(1);
		Assert.InRange(Vector3.Distance(stopped, group.position), 3.5f, 4.5f);
	}

	[Fact]
	public void GroundHoldsTheSharkUpAndTheCameraRigFollowsTheChosenModel()
	{
		Dive();
		Transform shark = Find("Shark").transform;
		GameObject ground = new GameObject("Seabed") { tag = "Ground" };
		ground.AddComponent<Collider>();
		// While the ground is entered, the sensor's stay lifts the shark from y −1 to 0. After the
		// exit it no longer does.
		Scenes.Contact(Find("GroundSensor"), "OnTriggerEnter", ground);
		shark.position = new Vector3(0, -1, 0);
		Scenes.Contact(Find("GroundSensor"), "OnTriggerStay", ground);
		Assert.Equal(0, shark.position.y);
		Scenes.Contact(Find("GroundSensor"), "OnTriggerExit", ground);
		shark.position = new Vector3(0, -1, 0);
		Scenes.Contact(Find("GroundSensor"), "OnTriggerStay", ground);
		Assert.Equal(-1, shark.position.y);

		// Only Croc5 is active by default, and the rig targets CamLookAt. The rig does not move
		// while timeScale is 0. With time running it swings toward the shark, which has been
		// turned to 90 degrees.
		Assert.Equal(new[] { "Croc5" }, new[] { "Croc1", "Croc2", "Croc3", "Croc4", "Croc5" }.Where(c => Find(c)));
		AutoCam rig = Object.FindObjectOfType<AutoCam>();
		Assert.Same(Find("CamLookAt").transform, rig.target);
		shark.rotation = Quaternion.Euler(0, 90, 0);
		Vector3 start = rig.transform.position;
		Time.timeScale = 0;
		Run(1);
		Assert.Equal(start, rig.transform.position);
		Time.timeScale = 1;
		Run(3);
		Assert.InRange(rig.transform.position.z, -1, 0);
		Assert.InRange(rig.transform.eulerAngles.y, 5, 90);

		// SelectedCroc set to Croc2 activates that model alone.
		SharkSelectHandler.SelectedCroc = "Croc2";
		Dive();
		SharkSelectHandler.SelectedCroc = null;
		Assert.Equal(new[] { "Croc2" }, new[] { "Croc1", "Croc2", "Croc3", "Croc4", "Croc5" }.Where(c => Find(c)));
	}
}
