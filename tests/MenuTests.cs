/*
 * Covers the level selection and home menu scenes. These include the selection visit counter and
 * its unlock-all dialog, and island picking by camera view with the load through LoadingScene.
 * They also cover the home camera's eased moves, the pop-up shown on every second menu load, and
 * the looping menu shark and rotator.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The level select and the home menu.
public class MenuTests : SceneTest
{
	[Fact]
	public void LevelSelectCountsVisitsAndOffersUnlockAllEveryThirdVisit()
	{
		// Entering level selection puts timeScale back to 1. With 2 levels unlocked, the first
		// view's lock is hidden and the unlock-all button is present.
		PlayerPrefs.SetInt("IsPlayerPref", 1);
		PlayerPrefs.SetInt("LevelsUnlocked", 2);
		Time.timeScale = 0;
		Visit("LevelSelection");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("Lock").guiTexture.enabled);
		Assert.NotNull(Find("UnlockAllLevels"));
		Run(1);
		Assert.Equal(new Vector3(.5f, .5f, 0), Find("LevelSelectUI").transform.position);
		// lSelectionIndex counts visits as 1, then 2. The third visit opens the Unlock All Levels
		// dialog and resets the count to 0. YES requests the all-levels sku without changing
		// LevelsUnlocked.
		Assert.Equal(1, PlayerPrefs.GetInt("lSelectionIndex"));
		Visit("LevelSelection");
		Assert.Null(MobileNativeDialog.Open);
		Visit("LevelSelection");
		Assert.Equal("Unlock All Levels", MobileNativeDialog.Open.title);
		Assert.Equal(0, PlayerPrefs.GetInt("lSelectionIndex"));
		MobileNativeDialog.Open.Answer(MNDialogResult.YES);
		Assert.Equal(new[] { "sku.all_levels" }, GoogleIAB.Requests);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));

		// At 30 unlocked the counter stays at 0 and no dialog opens. At 5 unlocked the unlock-all
		// button is not shown.
		PlayerPrefs.SetInt("LevelsUnlocked", 30);
		for (int i = 0; i < 3; i++) Visit("LevelSelection");
		Assert.Equal(0, PlayerPrefs.GetInt("lSelectionIndex"));
		Assert.Null(MobileNativeDialog.Open);
		PlayerPrefs.SetInt("LevelsUnlocked", 5);
		Visit("LevelSelection");
		Assert.Null(Find("UnlockAllLevels"));
	}

	[Fact]
	public void AnOpenIslandLoadsItsLevelThroughTheLoadingSceneAndALockedOneDoesNothing()
	{
		PlayerPrefs.SetInt("IsPlayerPref", 1);
		PlayerPrefs.SetInt("LevelsUnlocked", 2);
		Visit("LevelSelection");
		// View 3 is a locked island. Its lock appears only once the camera has settled at 145
		// degrees, about 1.1 s in, and a click at the 640, 400 centre stays on LevelSelection.
		// View 2 is open, so the click loads LoadingScene with _levelSelected 2, which loads
		// Level2 on the next frame.
		CamLevelSelection select = CamLevelSelection._camLSscript;
		Vector2 centre = new Vector2(640, 400);
		select._cameraNumber = 3;
		select.ChangeLevelView();
		Run(.5f);
		Assert.False(Find("Lock").guiTexture.enabled);
		Run(.6f);
		Assert.Equal(145, select.transform.eulerAngles.y, 2);
		Assert.True(Find("Lock").guiTexture.enabled);
		Scenes.Click(centre);
		Run(.2f);
		Assert.Equal("LevelSelection", Application.loadedLevelName);

		select._cameraNumber = 2;
		select.ChangeLevelView();
		Run(1.1f);
		Assert.False(Find("Lock").guiTexture.enabled);
		Scenes.Click(centre);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal(2, StaticVariables._levelSelected);
		EngineHost.Frame();
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void TheHomeMenuCameraEasesTowardTheChosenPoint()
	{
		// The moves ease: after 1 s the camera's x is already 11 to 14 of the way to about 20, and
		// it settles there by 6 s. The theme move goes to about −20, and the return goes to about
		// 0.
		Visit("MenuPage");
		CameraEffect._camPathControl.GoToStore();
		Run(1);
		float x = Camera.main.transform.position.x;
		Assert.InRange(x, 11, 14);
		Run(5);
		Assert.InRange(Camera.main.transform.position.x, 19.5f, 20);
		CameraEffect._camPathControl.GoToTheme();
		Run(8);
		Assert.InRange(Camera.main.transform.position.x, -20, -19.5f);
		CameraEffect._camPathControl.GoToMenuFromTheme();
		Run(8);
		Assert.InRange(Camera.main.transform.position.x, -.5f, 0);
	}

	[Fact]
	public void EverySecondMenuLoadShowsAPopUpUnlessBothAreDone()
	{
		// SceneLoadCount alternates between 1 and 0, and each even load shows one of the two
		// pop-ups and sets its flag. The flags are cleared on each pass. With RateUsDone and
		// CrocUStatus5 both set, no pop-up appears and the counter is 0 after the second load.
		for (int load = 1; load <= 4; load++)
		{
			Visit("MenuPage");
			bool shown = Find("RateUsPopUp") || Find("UnlockSharksPopUp");
			Assert.Equal(load % 2 == 0, shown);
			Assert.Equal(shown, PlayerPrefs.GetInt("RatePopup") == 1 || PlayerPrefs.GetInt("SharkLevelPopup") == 1);
			Assert.Equal(load % 2, PlayerPrefs.GetInt("SceneLoadCount"));
			PlayerPrefs.SetInt("RatePopup", 0);
			PlayerPrefs.SetInt("SharkLevelPopup", 0);
		}
		PlayerPrefs.SetInt("RateUsDone", 1);
		PlayerPrefs.SetInt("CrocUStatus5", 1);
		Visit("MenuPage");
		Visit("MenuPage");
		Assert.False(Find("RateUsPopUp") || Find("UnlockSharksPopUp"));
		Assert.Equal(0, PlayerPrefs.GetInt("SceneLoadCount"));
	}

	[Fact]
	public void TheMenuSharkSwimsBackAndForthAndTheRotatorSwings()
	{
		// The shark is near x 8 facing 90 degrees at 1.6 s, near 2 facing 270 at 3.6 s, and back
		// near 8 at 5.6 s.
		Visit("MenuPage");
		Transform shark = Find("MenuShark").transform;
		Run(1.6f);
		Assert.InRange(shark.position.x, 7.5f, 8.5f);
		Assert.Equal(90, shark.eulerAngles.y, 1);
		Run(2);
		Assert.InRange(shark.position.x, 1.5f, 2.5f);
		Assert.Equal(270, shark.eulerAngles.y, 1);
		Run(2);
		Assert.InRange(shark.position.x, 7.5f, 8.5f);

		Transform rotator = Find("Rotator").transform;
		List<float> turns = new List<float>();
		float last = rotator.eulerAngles.y, step = 0;
		for (int i = 0; i < 400; i++)
		{
			EngineHost.Frame();
			// DeltaAngle reads the old value of last before the assignment overwrites it. This
			// gives the signed step even across the 0/360 wrap. A sign flip marks a reversal, and
			// successive reversals should be 2.5 s apart.
			float now = Mathf.DeltaAngle(last, last = rotator.eulerAngles.y);
			if (now * step < 0) turns.Add(Time.time);
			step = now;
		}
		Assert.Equal(2.5f, turns[1] - turns[0], 1);
	}
}
