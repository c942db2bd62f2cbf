/*
 * Shows the level-failed screen. Start restores time, scales the textures to the screen, requests
 * a LEVEL_FAIL ad after 0.2 s and staggers the entry tweens. Update eases this object toward
 * cameraRef01 and routes clicks: retry through SharkSelection, home to MenuPage, or more games.
 */
using UnityEngine;
using System.Collections;

public class LevelFail : MonoBehaviour {

	public GUITexture Title;
	public GUITexture Board;
	public GUITexture RetryButton;
	public GUITexture Mgames;
	public GUITexture Home;
	public Transform cameraRef01;

	float delay;

	private float buildTexPageWidth = 1280f;
	private float buildTexPageHeight = 800f;
	
	void Awake () {
	}
	// Use this for initialization
	void Start () {
		
		// The level scene may leave timeScale at 0. Invoke, the tweens and RequestToLoad need it
		// back at 1.
		Time.timeScale =1.0f;
		GuiTextureSizer(Board, 769, 539);
		// Sizes are in 1280x800 layout pixels; GuiTextureSizer scales them, so the 210-wide retry
		// button becomes 315 pixels on a 1920-wide screen.
		GuiTextureSizer(Title, 314, 47);
		GuiTextureSizer(RetryButton, 210, 212);
		GuiTextureSizer(Mgames, 105, 106);
		GuiTextureSizer(Home, 105, 106);

		Invoke ("RequestToLoadAds", 0.2f);

		EntryAnimation ();
	}

	void EntryAnimation()
	{
		delay = 0.5f;
		iTween.FadeTo(Board.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
		iTween.FadeTo(Title.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));

		// Home, Retry and Mgames arrive at 0.9, 1.0 and 1.1 s, after the board and title start
		// fading at 0.5 s.
		delay += 0.4f;
		iTween.MoveTo (Home.gameObject, iTween.Hash ("position", new Vector3 (0.26f, 0.29f, 1f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));

		delay += 0.1f;
		iTween.MoveTo (RetryButton.gameObject, iTween.Hash ("position", new Vector3 (0.42f, 0.41f, 1f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		
		delay += 0.1f;
		iTween.MoveTo (Mgames.gameObject, iTween.Hash ("position", new Vector3 (0.66f, 0.29f, 1f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
	}

	void RequestToLoadAds()
	{
		// The ad is skipped when no manager instance is present.
		if (OBMENOAdsManager.Instance) {
		OBMENOAdsManager.Instance.ShowAd (GameState.LEVEL_FAIL);
		}
	}
	
	void Update () {
		// Each frame the object covers deltaTime*3 of the remaining gap, so it eases toward
		// cameraRef01 without overshooting.
		transform.position = Vector3.Lerp(  transform.position,cameraRef01.position , Time.deltaTime*3 );
		InputActions();
	}
	
	void OnButtonClick (GameObject btnEffect)
	{
		// The button shrinks to 0.02 and then to zero after 0.05 s, using this object's z scale.
		iTween.ScaleTo (btnEffect, iTween.Hash ("scale", new Vector3 (0.02f, 0.02f, transform.localScale.z), "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo (btnEffect, iTween.Hash ("scale", new Vector3 (0f, 0f, transform.localScale.z), "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
	}
	
	IEnumerator RequestToLoad(string levelName)
	{
		// Gives the button tween 0.3 s of scaled time before the scene changes.
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(levelName);
	}
	
	void InputActions()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(RetryButton.GetScreenRect().Contains(Input.mousePosition))
			{
				OnButtonClick(RetryButton.gameObject);
				StartCoroutine(RequestToLoad("SharkSelection"));
			}
			
			if (Home.GetScreenRect ().Contains (Input.mousePosition)) 
			{
				OnButtonClick(Home.gameObject);
				StartCoroutine(RequestToLoad("MenuPage"));
			}

			if (Mgames.GetScreenRect ().Contains (Input.mousePosition)) 
			{
				OnButtonClick(Mgames.gameObject);
				OBMENOAdsManager.Instance.ShowMoreGames ();
			}
		}
	}
	void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		// The inset is anchored at the texture's position, and width and height scale separately,
		// so the drawn aspect follows the screen's, not the image's.
		guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}

}
