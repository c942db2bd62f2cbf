/*
 * Shows the result after a finished level. Start reads "Level" and may show a one-time rating
 * overlay on levels 2, 5 or 9. On other levels it may show one of two purchase dialogs, picked at
 * random. It then adds LevelScore and a random bonus to TotalScore, fills the score texts, sizes
 * the textures and runs the entry tweens. While the rating overlay is up, Update gives its buttons
 * priority over the rest. Next stores the following level under "Level" and in
 * GameHandler.loadLevelName before loading SharkSelection.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class LevelComplete : MonoBehaviour {

	private int CurrentLevel;
	private int NextLevel;	
	
	public GUITexture NextButton;
	public GUITexture Title;
	public GUITexture Board;
	public GUITexture MGames;
	public GUITexture Share;
	public GUITexture LBoard;
	public GUITexture Achieve;
	public GUITexture Home;
	public GUITexture Replay;
	public GUITexture RateMe_Faded;
	public GUITexture RateMe_Popup;
	public GUITexture RateMe_Yes;
	public GUITexture RateMe_No;
	
	public GUIText ScoreText;
	public GUIText TotalScore;
	public GUIText BonusScore;
	
	private int Bonus;
	
	public Transform cameraRef01;
	
	public bool showrating = false;
	
	float delay;
	private float buildTexPageWidth = 1280f;
	private float buildTexPageHeight = 800f;
	
	void Awake () {
	}

	/// <summary>
	/// Handles the unlock-all-levels dialog; YES starts a purchase of the product at allSkus[1].
	/// </summary>
	void OnDialogClose( MNDialogResult result ) {
		switch( result ) 
		{
		case MNDialogResult.YES:
			
			GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[1]);
			Debug.Log( "Yes button pressed" );
			break;
		case MNDialogResult.NO:
			Debug.Log( "No button pressed" );
			break;
		}
	}

	/// <summary>
	/// Same pattern for the sharks dialog, using allSkus[2].
	/// </summary>
	void OnUnlockSharksDialogClose( MNDialogResult result) {
		switch( result ) 
		{
		case MNDialogResult.YES:
			
			GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[2]);
			Debug.Log( "Yes button pressed" );
			break;
		case MNDialogResult.NO:
			Debug.Log( "No button pressed" );
			break;
		}
	}

	
	// Use this for initialization
	void Start () {

		Time.timeScale =1.0f;
		CurrentLevel = PlayerPrefs.GetInt ("Level");


		if(CurrentLevel == 2 || CurrentLevel == 5 || CurrentLevel == 9) {
		// RatePopup is set to 2 once the overlay is shown, so it appears at most once per install.
		if(PlayerPrefs.GetInt("RatePopup") == 0){

				showrating = true;
				iTween.FadeTo (RateMe_Faded.gameObject, iTween.Hash ("a", 0.6f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (RateMe_Popup.gameObject, iTween.Hash ("y", 0.33f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
				iTween.MoveTo (RateMe_Yes.gameObject, iTween.Hash ("y", 0.37f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
				// The No button starts sliding in only after 10 s, while the other parts start
				// after 0.2 s.
				iTween.MoveTo (RateMe_No.gameObject, iTween.Hash ("y", 0.7f, "time", 0.35f, "delay", 10f, "easetype", iTween.EaseType.easeOutBack));
				PlayerPrefs.SetInt("RatePopup" , 2);
			}
		}

		else{
			

			// The int overload excludes 2, so index is 0 or 1, an even choice between the two
			// dialogs.
			int index = Random.Range(0,2);
			if(index == 1 && PlayerPrefs.GetInt("SharkLevelPopup") == 0){

				MobileNativeDialog dialog = new MobileNativeDialog( "Unlock All Levels", "Do you want to Unlock All Levels?");
				// The flag is set to 2 before the user answers. OnDisable resets only 1 or 3, so
				// while it stays 2 neither dialog shows again.
				PlayerPrefs.SetInt("SharkLevelPopup",2);
				print("unlock all levels");
				// The handler is attached after construction and runs when the dialog closes.
				dialog.OnComplete += OnDialogClose;

			}
			else if(PlayerPrefs.GetInt("SharkLevelPopup") == 0 && index == 0){
				
				MobileNativeDialog dialog = new MobileNativeDialog("Unlock All Shark", "Do you want to Unlock All Shark?");
				PlayerPrefs.SetInt("SharkLevelPopup",2);
				print("unlock all sharks");
				dialog.OnComplete += OnUnlockSharksDialogClose;
				
			}
		}

		NextLevel = CurrentLevel+1;
		// The factor is 4 or 5, so level 7 gives a bonus of 280 or 350.
		Bonus = CurrentLevel * 10 * Mathf.RoundToInt(Random.Range(4,6));
		// This runs on each visit to this scene, adding LevelScore and Bonus again every time.
		PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + PlayerPrefs.GetInt("LevelScore") + Bonus);
		ScoreText.text = ""+ PlayerPrefs.GetInt("LevelScore");
		TotalScore.text = ""+ PlayerPrefs.GetInt("TotalScore");
		BonusScore.text = ""+ Bonus;
		
		// Text size is 2.8% of screen width, for example 36 on a 1280-wide screen.
		BonusScore.fontSize = Mathf.RoundToInt (Screen.width*0.028f);
		ScoreText.fontSize = Mathf.RoundToInt (Screen.width*0.028f);
		TotalScore.fontSize = Mathf.RoundToInt (Screen.width*0.028f);
		
		GuiTextureSizer(Board, 769, 539);
		GuiTextureSizer(Title, 453, 276);
		GuiTextureSizer(NextButton, 125, 126);
		GuiTextureSizer(LBoard, 84, 83);
		GuiTextureSizer(Achieve, 84, 83);
		GuiTextureSizer(MGames, 105, 106);
		GuiTextureSizer(Share, 105, 106);
		GuiTextureSizer(Home, 105, 106);
		GuiTextureSizer(Replay, 105, 106);
		// 1280x800 is the full reference layout, so the faded backdrop covers the whole screen.
		GuiTextureSizer(RateMe_Faded,1280,800);
		GuiTextureSizer(RateMe_Popup,770,427);
		GuiTextureSizer(RateMe_Yes, 130, 62);
		GuiTextureSizer(RateMe_No, 66, 62);
		
		
		
		Invoke ("RequestToLoadAds", 0.2f);

		EntryAnimation ();
	}
	
	void EntryAnimation()
	{
		// Board and title fade from 0.5 s and the three score texts follow at 0.8, 0.9 and 1.0 s.
		// Home, Replay, Next, MGames and Share then arrive from 1.1 to 1.5 s in 0.1 s steps.
		delay = 0.5f;
		iTween.FadeTo(Board.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
		iTween.FadeTo(Title.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
		
		delay += 0.3f;
		iTween.MoveTo(ScoreText.gameObject,iTween.Hash("x",0.585f, "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		
		delay += 0.1f;
		iTween.MoveTo(BonusScore.gameObject,iTween.Hash("x",0.585f, "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		
		delay += 0.1f;
		iTween.MoveTo(TotalScore.gameObject,iTween.Hash("x",0.585f, "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		
		delay += 0.1f;
		iTween.MoveTo (Home.gameObject, iTween.Hash ("position", new Vector3 (0.24f, 0.3f, 10f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		
		delay += 0.1f;
		iTween.MoveTo (Replay.gameObject, iTween.Hash ("position", new Vector3 (0.34f, 0.3f, 10f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		
		delay += 0.1f;
		iTween.MoveTo (NextButton.gameObject, iTween.Hash ("position", new Vector3 (0.455f, 0.3f, 10f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		
		delay += 0.1f;
		iTween.MoveTo (MGames.gameObject, iTween.Hash ("position", new Vector3 (0.58f, 0.30f, 10f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		
		delay += 0.1f;
		iTween.MoveTo (Share.gameObject, iTween.Hash ("position", new Vector3 (0.68f, 0.3f, 10f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
	}
	
	void RequestToLoadAds()
	{
		// Called through Invoke 0.2 s after Start.
		OBMENOAdsManager.Instance.ShowAd (GameState.LEVEL_COMPLETE);
	}
	
	void OnButtonClick (GameObject btnEffect)
	{
		iTween.ScaleTo (btnEffect, iTween.Hash ("scale", new Vector3 (0.02f, 0.02f, transform.localScale.z), "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo (btnEffect, iTween.Hash ("scale", new Vector3 (0f, 0f, transform.localScale.z), "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
	}
	
	IEnumerator RequestToLoad(string levelName)
	{
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(levelName);
	}
	
	void Update () {
		transform.position = Vector3.Lerp( transform.position,cameraRef01.position , Time.deltaTime*3 );
		if(Input.GetMouseButtonDown(0))
		{
			// While the overlay is up, every click stops at the return below and InputActions is
			// skipped, so buttons behind the overlay can't fire.
			if(showrating)
			{
				if(RateMe_Yes.GetScreenRect().Contains(Input.mousePosition))
				{
					HideRating();
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.mtsgames.angrysharksimulator&hl=en");
				}
				
				if(RateMe_No.GetScreenRect().Contains(Input.mousePosition))
				{
					HideRating();
					
				}
				
				return;
			}
		}
		
		InputActions();
	}

	/// <summary>
	/// Clears the flag first so the next click reaches InputActions again. It then fades the
	/// backdrop out and drops the three overlay parts below the screen.
	/// </summary>
	void HideRating()
	{
		showrating=false;
		iTween.FadeTo(RateMe_Faded.gameObject, iTween.Hash("a", 0f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(RateMe_Popup.gameObject,iTween.Hash("y",-1.5f,"time",0.35f,"delay",0.2f,"easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(RateMe_Yes.gameObject,iTween.Hash("y",-1.5f,"time",0.35f,"delay",0.2f,"easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(RateMe_No.gameObject,iTween.Hash("y",-1.5f,"time",0.35f,"delay",0.2f,"easetype",iTween.EaseType.easeOutBack));
	}
	
	void InputActions()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(NextButton.GetScreenRect().Contains(Input.mousePosition))
			{
				OnButtonClick(NextButton.gameObject);
				// The GameHandler instance persists across loads, so loadLevelName set below is
				// still there after SharkSelection loads. After level 7 that value is "Level8".
				LoadingPage.intoGame = true;
				PlayerPrefs.SetInt ("Level", NextLevel);
				GameHandler.Instance.loadLevelName = "Level"+NextLevel.ToString();
				StartCoroutine(RequestToLoad("SharkSelection"));
			}
			
			// Replay leaves "Level" at the current value and loads SharkSelection.
			if (Replay.GetScreenRect ().Contains (Input.mousePosition)) 
			{
				OnButtonClick(Replay.gameObject);
				NextLevel = NextLevel-1;
				StartCoroutine(RequestToLoad("SharkSelection"));
			}
			
			if (Home.GetScreenRect ().Contains (Input.mousePosition)) 
			{
				OnButtonClick(Home.gameObject);
				NextLevel = NextLevel-1;
				StartCoroutine(RequestToLoad("MenuPage"));
			}
			
			if (Share.GetScreenRect().Contains (Input.mousePosition)) 
			{
				OnButtonClick(Share.gameObject);
				print("Share");
				OBMENOAdsManager.Instance.Share();
			}
			
			if (MGames.GetScreenRect ().Contains (Input.mousePosition)) 
			{
				OnButtonClick(MGames.gameObject);
				print("ShowMoreGames");
				OBMENOAdsManager.Instance.ShowMoreGames ();
			}
		}
	}
	void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}
	
	void OnDisable(){
		print ("Disable");
		// Values 1 and 3 are cleared back to 0 when this object is disabled, as on scene unload.
		// The value 2 set by Start is left alone.
		if(PlayerPrefs.GetInt("SharkLevelPopup") == 3 || PlayerPrefs.GetInt("SharkLevelPopup") ==1)
		{
			PlayerPrefs.SetInt("SharkLevelPopup",0);
		}
	}
	
}
