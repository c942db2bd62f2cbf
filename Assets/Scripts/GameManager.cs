/*
 * Runs a level scene. Start reads the level number from the scene name, clears the static
 * completion state and stores the level under "Level" for the result screens.
 * SetToLevelCompleteState marks the level done and schedules FinishLevel for half a second later.
 * FinishLevel freezes time, raises LevelsUnlocked and loads LevelComplete, or GameWin after level
 * 30. A click on NextButton once LevelCompleted is set takes the same route without waiting.
 */
using UnityEngine;
using Prime31;

public class GameManager : MonoBehaviour {

	private static GameManager _instance;
	public static int TargetsFinished;	
	public int LevelTarget=0;
	public int CurrentLevel =0;
	public static bool LevelCompleted = false;

	public GUITexture CongratsBoard;
	public GUITexture NextButton;
	public GUITexture Share;
	public GameObject Controlls;
	public AudioClip CongratsSound;
	public AudioSource audiosource;
	public static int TargetRef =0;
	public GUIText[] UIGUIText;
	public GUITexture obmenoFade;
	public GUITexture tutorialText;
	private float buildTexPageWidth = 1280f;
	private float buildTexPageHeight = 800f;
	
	public static  GameManager Instance {
		get{ 
			if(_instance == null){ 
				_instance = FindObjectOfType<GameManager>();
			}
			
			return _instance;
		}
	}


	void Start () {

		foreach (GUIText text in UIGUIText) {
			// Font size follows screen width; a screen 960 pixels wide gives size 20.
			text.fontSize = Screen.width/48;
		}

		if (OBMENOAdsManager.Instance) {
			OBMENOAdsManager.Instance.ShowAd (GameState.GAME_PLAY);
		}
		string levelname = "LV" + CurrentLevel;
		// The "LV"+level key marks the event as sent, so it fires once per level per device.
		// CurrentLevel here still holds the inspector value, since AssignCurrentLevel runs further
		// down.
		if( Analytics.gua != null && !PlayerPrefs.HasKey( levelname ) ) {
			Analytics.gua.sendEventHit( "uniqueplay", levelname, null, -1 );
			PlayerPrefs.SetInt (levelname, 1);
			Debug.Log("tracked elvel="+levelname);
		}
		TargetRef = LevelTarget ;
		Time.timeScale = 1;
		// These statics outlive scene loads, so each level start clears them.
		TargetsFinished =0;
		LevelCompleted =false;
		AssignCurrentLevel();
		PlayerPrefs.SetInt ("Level", CurrentLevel);
		
		// FinishLevel disables this object, so a GameObject with exactly this name must exist in
		// the scene.
		Controlls = GameObject.Find("Controlls");
	}
	
	void Update () {
		
		InputActions();
	}

	//called when target has been found
	public void SetToLevelCompleteState()
	{
		AudioSource.PlayClipAtPoint(Resources.Load("Congrats")as AudioClip,  GameObject.FindWithTag ("MainCamera").transform.position);
		
		
		Invoke("FinishLevel",0.50f);
		// The flag is set at once, so NextButton responds during the 0.5 s before FinishLevel
		// runs.
		LevelCompleted=true;
	}
	
	void InputActions()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(NextButton.GetScreenRect().Contains(Input.mousePosition) && LevelCompleted)
			{
				// The scene is left before the invoked FinishLevel runs, so the unlock is raised here.
				if(CurrentLevel+1 > PlayerPrefs.GetInt("LevelsUnlocked"))
					PlayerPrefs.SetInt("LevelsUnlocked", CurrentLevel+1);
				if(CurrentLevel !=30)
				{
					Time.timeScale =1.0f;
					Application.LoadLevel("LevelComplete");
				}
				else
				{
					
					Time.timeScale =1.0f;
					Application.LoadLevel("GameWin");
				}
			}
		}
	}
	
	void  AssignCurrentLevel ()
	{
		
		string levelname= Application.loadedLevelName;
		// Expects a five-character prefix followed by digits, so "Level12" gives "12". Any other
		// name makes Substring or int.Parse throw.
		string currenlevel = levelname.Substring(5);
		CurrentLevel = int.Parse(currenlevel);
	}
	
	void  FinishLevel ()
	{
		// Time stays frozen into the next scene until that scene's Start sets it back to 1.
		Time.timeScale = 0;
		Controlls.gameObject.SetActive(false);
		


		if(CurrentLevel+1 > PlayerPrefs.GetInt("LevelsUnlocked"))
		{
			PlayerPrefs.SetInt("LevelsUnlocked", CurrentLevel+1);
		}
		
		if(CurrentLevel!=30)
			Application.LoadLevel("LevelComplete");
		else
			Application.LoadLevel ("GameWin");
		
	}
	
	void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}
}
