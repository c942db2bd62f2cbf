/*
 * Runs an underwater level. Awake scales the score text and HUD textures to the screen from a
 * 1280x800 reference layout, and Start skins the shark from StaticVariables._sharkSelected and
 * records the health bar's full height. Each Update shrinks the bar's pixel height at a rate that
 * rises over time; FishEaten refills it up to that full height, and WaterMineDamage cuts it and
 * shakes the camera. At zero height the shark is marked dead, and GameFailUnderWater runs two
 * seconds later to show the end page, update the stored scores and request a level-fail ad.
 */
using UnityEngine;

public class GameManagerUW : MonoBehaviour {
	/// <summary>
	/// Reference layout size; HUD sizes are given in these units and scaled to the real screen.
	/// </summary>
	private float GUIPageWidth = 1280.0f;
	private float GUIPageHeight = 800.0f;
	public GUIText _scoreCount,_HighestScore,_presentScore;
	public GUITexture _healthBar;
	public float _hungerSpeed, _healthBarValue;

	private bool _sharkStarved;





	public GameObject _bubbleMenu, _ray, _sharkBody, _adFREE, _starvedPage, _pausePage ,_playArea,_sharkPlayer;
	public UIparent _levelEndUI;

	public Texture[] _sharkTextures;

	private int _checkCounter, _hungerCounter;

	public AudioSource _winMusic,_eatingSound,_BombSound;
	public GUITexture _joystick;
	public GUITexture LifeBar;
	public GUITexture JoystickBase;
	public GUITexture scorePanel;
	public GameObject LevelFinishedPage;
	/// <summary>
	/// OnEnable sets this only when it is empty, so the first enabled instance wins; OnDisable
	/// clears it.
	/// </summary>
	public static GameManagerUW _gameMgrUW = null;

	private static GameManagerUW _instance;
	/// <summary>
	/// A lazy scene lookup, kept apart from _gameMgrUW.
	/// </summary>
	public static GameManagerUW Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(GameManagerUW)) as GameManagerUW;
			}
			return _instance;
		}
	}
	
	void OnEnable() {
		if(_gameMgrUW == null){
			_gameMgrUW = this;
		}
	}
	
	void OnDisable() {
		if (_gameMgrUW != null) {
			_gameMgrUW = null;
		}
		print ("Disable");
		// "SharkLevelPopup" is stored as 0 whenever this manager is disabled.
		PlayerPrefs.SetInt ("SharkLevelPopup", 0);

	}


	void Awake(){

		// Font size follows screen width; a 1280-wide screen gives 1280 / 28 = 45 with integer
		// division.
		_scoreCount.fontSize = Screen.width / 28;
		_HighestScore.fontSize = Screen.width / 28;
		_presentScore.fontSize = Screen.width / 28;
		// On a 1920x1200 screen, 179x51 becomes 1920 * 179 / 1280 = 268.5 by 1200 * 51 / 800 =
		// 76.5.
		GuiTextureSizer (scorePanel, 179, 51);
		GuiTextureSizer (LifeBar, 80, 320);
		GuiTextureSizer (LifeBar, 80, 320);
		GuiTextureSizer(_healthBar,80,320);
		GuiTextureSizer(_joystick);
		GuiTextureSizer(JoystickBase,220,220);

	}
	

	// Use this for initialization
	void Start () {
		_checkCounter = -1;
		_hungerCounter = 0;

		// Values outside 1 to 5 leave the texture unchanged; value 5 needs at least five entries
		// in _sharkTextures.
		if (StaticVariables._sharkSelected == 1) {
			_sharkBody.GetComponent<Renderer>().material.mainTexture = _sharkTextures[0];
		} else if (StaticVariables._sharkSelected == 2) {
			_sharkBody.GetComponent<Renderer>().material.mainTexture = _sharkTextures[1];
		} else if (StaticVariables._sharkSelected == 3) {
			print("Entered 3rd Texture");
			_sharkBody.GetComponent<Renderer>().material.mainTexture = _sharkTextures[2];
		}  else if (StaticVariables._sharkSelected == 4) {
			_sharkBody.GetComponent<Renderer>().material.mainTexture = _sharkTextures[3];
		} else if (StaticVariables._sharkSelected ==5) {
			_sharkBody.GetComponent<Renderer>().material.mainTexture = _sharkTextures[4];
		}



		// Relies on Awake having sized the bar; this height is the refill cap. Drain speed starts
		// at 10% of it, so a 320-pixel bar gives 32.
		_healthBarValue = _healthBar.pixelInset.height;
		_hungerSpeed = (_healthBarValue/100) * 10;

		calledDead = false;
		StaticVariables._sharkDead = false;
		_sharkStarved = false;

		StaticVariables._levelScore = 0;

		print ("calling add in INGAME");
		if (OBMENOAdsManager.Instance) {
			OBMENOAdsManager.Instance.ShowAd (GameState.GAME_PLAY);
		}


		string _key = "LVUnlimited";
		if(Analytics.gua != null && !PlayerPrefs.HasKey(_key) )
		{
			Analytics.gua.sendEventHit ("uniqueplay", _key, null, -1);
			PlayerPrefs.SetInt(_key, 1);
			Debug.Log("tracked elvel="+_key);
		}
	}
	
	// Update is called once per frame
	void Update () {	
		if (GameHandler.Instance && GameHandler.Instance.isLoadingPageEnable) {
			return;	
		}

		// Adds 2 to the drain speed within 0.1 s after each multiple of 300 s since load; at high
		// frame rates several frames can fall in that window.
		if (Time.timeSinceLevelLoad > 1 && (Time.timeSinceLevelLoad % 300) <= 0.1) {
			_hungerSpeed +=2;
		}

		//score update
		_scoreCount.text = StaticVariables._levelScore.ToString ();


		//hunger bar update
		if(_healthBar.pixelInset.height > 0){
			 // Drain per second is 0.25 times _hungerSpeed. At 32 that is 8 pixels a second, so a
			 // 320-pixel bar lasts about 40 s before any speed-up.
			 _healthBar.pixelInset = new Rect( _healthBar.pixelInset.x,_healthBar.pixelInset.y,
			                                 _healthBar.pixelInset.width,(_healthBar.pixelInset.height - (0.25f * Time.deltaTime) * _hungerSpeed));
				}else{
			StaticVariables._sharkDead = true;
			// calledDead keeps the fail sequence from being scheduled again while the height stays
			// at or below zero.
			if(!calledDead){
				calledDead = true;
				Invoke("GameFailUnderWater",2);
			}
		}
		
		
	}
	
	public void FishEaten(float _gainHealth){

		if(!_eatingSound.isPlaying){
		_eatingSound.Play();
	}
		// Refills only below full height, then clamps. For example, with a full height of 320, a
		// height of 300 plus a gain of 30 makes 330, which is clamped to 320.
		if(_healthBar.pixelInset.height < _healthBarValue){
			 _healthBar.pixelInset = new Rect( _healthBar.pixelInset.x,_healthBar.pixelInset.y,
			                                 _healthBar.pixelInset.width,_healthBar.pixelInset.height + _gainHealth);
			if(_healthBar.pixelInset.height > _healthBarValue){
				 _healthBar.pixelInset = new Rect( _healthBar.pixelInset.x,_healthBar.pixelInset.y,
				                                 _healthBar.pixelInset.width,_healthBarValue);
		}
		}

	}

	public void WaterMineDamage(float _minusHealth){
		_BombSound.Play ();
		iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("x", 1, "time", 1, "delay",
		                                                           0, "easeType", iTween.EaseType.easeInOutElastic)); 
		iTween.ShakeRotation (Camera.main.gameObject, iTween.Hash ("z", 1, "time", 1, "delay",
		                                                           0, "easeType", iTween.EaseType.easeInOutElastic)); 

		_sharkPlayer.GetComponent<SharkController>().PushEffect();



		// There is no lower clamp; a height at or below zero is caught by Update's dead branch.
		_healthBar.pixelInset = new Rect(_healthBar.pixelInset.x,_healthBar.pixelInset.y,
		                                 _healthBar.pixelInset.width,(_healthBar.pixelInset.height - _minusHealth));
		
	}  



	
	/// <summary>
	/// Hiding the fish's renderer marks it as eaten, so each fish scores only once.
	/// </summary>
	public void ScoreCount(int _score,GameObject fishAte){
		if(fishAte.GetComponent<SkinnedMeshRenderer>().enabled == true){
			fishAte.GetComponent<SkinnedMeshRenderer>().enabled = false;
			StaticVariables._levelScore += _score;
		}
	}  
	
	bool calledDead;
	public void GameFailUnderWater(){
		_playArea.SetActive (false);
		LevelFinishedPage.SetActive(true);
		_sharkStarved = true;
		iTween.ScaleTo(_bubbleMenu.gameObject, iTween.Hash("x", 0.8, "y", 0.8, "time",1,"delay",0.2,"easetype",
		                                                   iTween.EaseType.easeInOutSine));

		iTween.ScaleTo(_ray.gameObject, iTween.Hash("x", 1, "y", 1, "time",1,"delay",0.8,"easetype",
		                                            iTween.EaseType.easeInOutSine));

		// GetInt gives 0 when no high score is stored yet, so any positive score becomes the first
		// high score.
		if(PlayerPrefs.GetInt ("UnderWater_Highscore") < StaticVariables._levelScore) {
			_HighestScore.text = StaticVariables._levelScore.ToString();
			PlayerPrefs.SetInt("UnderWater_Highscore", StaticVariables._levelScore);
		} else {
			
			_HighestScore.text = PlayerPrefs.GetInt ("UnderWater_Highscore").ToString();
		}
		
		_presentScore.text = StaticVariables._levelScore.ToString();

		// Adds this run's score to the running total in PlayerPrefs.
		PlayerPrefs.SetInt ("TotalScore", PlayerPrefs.GetInt ("TotalScore") + StaticVariables._levelScore);
		
		print ("Level Failed");
		Invoke ("LevelFailed", .2f);
		
	}

	void LevelFailed() {
		print ("calling add in LEVEL FAIL");
		if (OBMENOAdsManager.Instance) {
			OBMENOAdsManager.Instance.ShowAd (GameState.LEVEL_FAIL);
		}
	}
	


	public void PausePage(){
		
		_playArea.SetActive (false);
		
		// ignoretimescale runs the animation on real time, so it plays even when time scale is 0.
		iTween.ScaleTo (_bubbleMenu.gameObject, iTween.Hash ("x", 0.8, "y", 0.8, "time", 0.2, "delay", 0,
		                                                     "easetype", iTween.EaseType.easeInOutSine,"ignoretimescale",true));
		
	}
	
	public void BackToGame(){
		
		_playArea.SetActive (true);
		
		// A time of 0 collapses the menu immediately.
		iTween.ScaleTo (_bubbleMenu.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0, "delay", 0,
		                                                     "easetype", iTween.EaseType.easeInOutSine,"ignoretimescale",true));
		
	}

	/// <summary>
	/// This overload uses the texture's own pixel size as its size in layout units.
	/// </summary>
	void GuiTextureSizer(GUITexture GUITextureName)
	{
		GUITextureName.pixelInset = new Rect (0, 0, Screen.width * (GUITextureName.texture.width / GUIPageWidth),Screen.height * (GUITextureName.texture.height / GUIPageHeight));
	}
	void GuiTextureSizer(GUITexture guitextureName,float textureWidth,float textureHeight)
	{
		
		guitextureName.pixelInset = new Rect (0, 0, Screen.width * (textureWidth / GUIPageWidth),Screen.height * (textureHeight / GUIPageHeight));
		
	}
	


}
