/*
 * Checks the LevelComplete, LevelFail and GameWin screens. Show seeds the finished level, a level
 * score of 200 and a total of 1000, then plays one frame, so the sums can be checked. Leave
 * asserts each button's 0.3 s delay before the scene load. Ads, sharing and more-games requests
 * are read back from the ads manager's request list.
 */
using UnityEngine;
using Xunit;

// The result screens.
public class ResultTests : SceneTest
{
	static void Show(string screen, int level)
	{
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("LevelScore", 200);
		PlayerPrefs.SetInt("TotalScore", 1000);
		Visit(screen);
	}

	// A button's press, then the 0.3 s its screen waits before it loads the scene.
	static void Leave(string button, string scene)
	{
		Click(button);
		Assert.NotEqual(scene, Application.loadedLevelName);
		Run(.35f);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void LevelCompleteScoresSlidesInAsksTheAdAndRoutesItsButtons()
	{
		// SharkLevelPopup 2 keeps the unlock offer closed here.
		PlayerPrefs.SetInt("SharkLevelPopup", 2);
		Show("LevelComplete", 3);
		int bonus = int.Parse(Find("Bonus").guiText.text);
		Assert.Contains(bonus, new[] { 120, 150 });
		Assert.Equal("200", Find("Score").guiText.text);
		// The total is 1000 + 200 + a bonus of 120 or 150, which gives 1320 or 1350.
		Assert.Equal(1200 + bonus, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal((1200 + bonus).ToString(), Find("Total").guiText.text);
		Assert.Null(MobileNativeDialog.Open);
		Run(.25f);
		// The ad is requested after 0.25 s, and the buttons are in place by about 2.25 s.
		Assert.Contains("ShowAd LEVEL_COMPLETE", OBMENOAdsManager.Requests);
		Run(2);
		Assert.Equal(new Vector3(.455f, .3f, 10), Find("Next").transform.position);
		Click("Share");
		Click("MoreGames");
		Assert.Equal(new[] { "Share", "ShowMoreGames" }, OBMENOAdsManager.Requests.GetRange(1, 2));
		// Next sets Level to 4, gives GameHandler the name Level4 and routes through
		// SharkSelection.
		Leave("Next", "SharkSelection");
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Level4", GameHandler.Instance.loadLevelName);
		Assert.True(LoadingPage.intoGame);

		foreach (var button in new[] { ("Replay", "SharkSelection"), ("Home", "MenuPage") })
		{
			Show("LevelComplete", 3);
			Run(2);
			Leave(button.Item1, button.Item2);
		}
	}

	[Fact]
	public void TheRatingPromptShowsOnceAfterLevels259AndHoldsTheClicks()
	{
		// After level 2 the rate prompt rises to y 0.37, and Home does nothing while it shows.
		// RateYes opens one URL and drops the prompt to −1.5, after which Home works again.
		PlayerPrefs.SetInt("SharkLevelPopup", 2);
		Show("LevelComplete", 2);
		Run(2);
		Assert.Equal(.37f, Find("RateYes").transform.position.y, 3);
		Click("Home");
		Run(.5f);
		Assert.Equal("LevelComplete", Application.loadedLevelName);
		Click("RateYes");
		Assert.Single(EngineHost.OpenedUrls);
		Run(1);
		Assert.Equal(-1.5f, Find("RateYes").transform.position.y, 3);
		Leave("Home", "MenuPage");

		// After level 5, with RatePopup still set from the previous show, the prompt stays hidden.
		Show("LevelComplete", 5);
		Run(2);
		Assert.Equal(-1.5f, Find("RateYes").transform.position.y, 3);

		// After level 9, RateNo hides the prompt without opening another URL. After level 3 the
		// prompt never appears.
		PlayerPrefs.SetInt("RatePopup", 0);
		Show("LevelComplete", 9);
		Run(11);
		Click("RateNo");
		Run(1);
		Assert.Equal(-1.5f, Find("RateNo").transform.position.y, 3);
		Assert.Single(EngineHost.OpenedUrls);

		PlayerPrefs.SetInt("RatePopup", 0);
		Show("LevelComplete", 3);
		Run(1);
		Assert.Equal(-1.5f, Find("RateYes").transform.position.y, 3);
	}

	[Fact]
	public void TheUnlockOfferShowsOnceAndBillingAnswersUnpaid()
	{
		// Over six seeds the offer sets SharkLevelPopup to 2, and its random choice covers both
		// skus. A YES answer does not change LevelsUnlocked, and a later visit opens no dialog.
		for (int seed = 0; seed < 6; seed++)
		{
			EngineHost.Seed(seed);
			PlayerPrefs.SetInt("SharkLevelPopup", 0);
			Show("LevelComplete", 1);
			Assert.Equal(2, PlayerPrefs.GetInt("SharkLevelPopup"));
			MobileNativeDialog.Open.Answer(MNDialogResult.YES);
		}
		Assert.Contains("sku.all_levels", GoogleIAB.Requests);
		Assert.Contains("sku.all_sharks", GoogleIAB.Requests);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
		Show("LevelComplete", 1);
		Assert.Null(MobileNativeDialog.Open);

		// A MenuPage load turns 1 and 3 into 0 and keeps 2.
		foreach (var kept in new[] { (1, 0), (3, 0), (2, 2) })
		{
			PlayerPrefs.SetInt("SharkLevelPopup", kept.Item1);
			EngineHost.LoadScene("MenuPage");
			Assert.Equal(kept.Item2, PlayerPrefs.GetInt("SharkLevelPopup"));
			Show("LevelComplete", 3);
		}
	}

	[Fact]
	public void LevelFailSizesAndSlidesItsButtonsAsksTheAdAndRoutes()
	{
		// Even with time stopped, LevelFail sizes Retry to 210 wide, requests its ad at 0.25 s and
		// slides the buttons into place by 1.75 s.
		Time.timeScale = 0;
		Show("LevelFail", 2);
		Assert.Equal(210, Find("Retry").guiTexture.pixelInset.width, 3);
		Run(.25f);
		Assert.Equal(new[] { "ShowAd LEVEL_FAIL" }, OBMENOAdsManager.Requests);
		Run(1.5f);
		Assert.Equal(new Vector3(.42f, .41f, 1), Find("Retry").transform.position);
		Click("MoreGames");
		Assert.Contains("ShowMoreGames", OBMENOAdsManager.Requests);
		Leave("Retry", "SharkSelection");

		// Without AdsManager no request is made and no error is logged.
		EngineHost.LoadScene("LevelFail");
		Object.Destroy(GameObject.Find("AdsManager"));
		OBMENOAdsManager.Requests.Clear();
		Run(2);
		Assert.Empty(OBMENOAdsManager.Requests);
		Assert.Empty(EngineHost.Errors);
		Leave("Home", "MenuPage");
	}

	[Fact]
	public void GameWinAddsTheBonusSlidesInAndGoesHomeOrToMoreGames()
	{
		// GameWin adds 200 plus a bonus of 200 or 250 to the 1000 total.
		Show("GameWin", 5);
		Assert.Contains(PlayerPrefs.GetInt("TotalScore"), new[] { 1400, 1450 });
		Run(1.5f);
		Assert.Equal(new Vector3(.3f, .3f, 2), Find("Home").transform.position);
		Click("MGames");
		Assert.Contains("ShowMoreGames", OBMENOAdsManager.Requests);
		Leave("Home", "MenuPage");
	}
}
