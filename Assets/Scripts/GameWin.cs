/*
 * Shows the final win screen. Start reads the stored level, adds the level score plus a random
 * bonus to TotalScore, scales the textures to the screen and staggers their entry tweens. Update
 * eases this object toward cameraRef01 and handles clicks on Home and MGames.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class GameWin : MonoBehaviour {

	private int CurrentLevel;
	private int NextLevel;
	
	[SerializeField]
	private GUITexture Title;
	[SerializeField]
	private GUITexture Board;
	[SerializeField]
	private GUITexture MGames;
	[SerializeField]
	private GUITexture Share;
	[SerializeField]
	private GUITexture Home;
	
	private int Bonus;
	
	public Transform cameraRef01;

	float delay;
	private float buildTexPageWidth = 1280f;
	private float buildTexPageHeight = 800f;

	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		Time.timeScale =1.0f;
		CurrentLevel = PlayerPrefs.GetInt ("Level");
		NextLevel = CurrentLevel+1;
		// Random.Range with two ints excludes the upper bound, so the factor is 4 or 5. Level 30
		// gives a bonus of 1200 or 1500.
		Bonus = CurrentLevel * 10 * Mathf.RoundToInt(Random.Range(4,6));
		// This runs on every load of this scene, so TotalScore grows each time the scene is
		// entered.
		PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + PlayerPrefs.GetInt("LevelScore") + Bonus);
		
		GuiTextureSizer(Board, 769, 539);
		GuiTextureSizer(Title, 708, 520);
		GuiTextureSizer(MGames, 105, 106);
		GuiTextureSizer(Share, 105, 106);
		GuiTextureSizer(Home, 105, 106);
		
		Invoke ("RequestToLoadAds", 1.0f);

		EntryAnimation ();
	}
	
	void EntryAnimation()
	{
		// Board and title start fading at 0.5 s. Home, Share and MGames then slide in at 0.9, 1.0
		// and 1.1 s.
		delay = 0.5f;
		iTween.FadeTo(Board.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
		iTween.FadeTo(Title.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
		
		delay += 0.4f;
		iTween.MoveTo (Home.gameObject, iTween.Hash ("position", new Vector3 (0.30f, 0.3f, 2f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		
		delay += 0.1f;
		iTween.MoveTo (Share.gameObject, iTween.Hash ("position", new Vector3 (0.45f, 0.3f, 2f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		
		delay += 0.1f;
		iTween.MoveTo (MGames.gameObject, iTween.Hash ("position", new Vector3 (0.6f, 0.30f, 2f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
	}
	
	void OnButtonClick (GameObject btnEffect)
	{
		// The button shrinks to 0.02 and then to zero after 0.05 s. It keeps the z scale of this
		// object's transform, not the button's own.
		iTween.ScaleTo (btnEffect, iTween.Hash ("scale", new Vector3 (0.02f, 0.02f, transform.localScale.z), "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo (btnEffect, iTween.Hash ("scale", new Vector3 (0f, 0f, transform.localScale.z), "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
	}
	
	IEnumerator RequestToLoad(string levelName)
	{
		// The 0.3 s wait lets the button tween play first. WaitForSeconds counts scaled time, so
		// it depends on Start having set timeScale back to 1.
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(levelName);
	}
	
	private void RequestToLoadAds()
	{
	}
	
	void Update () {
		// Each frame the object covers a fixed fraction of the remaining distance, about 5% at 60
		// fps, so it eases in and never quite arrives.
		transform.position = Vector3.Lerp( transform.position,cameraRef01.position , Time.deltaTime*3 );
		InputActions();
	}
	
	void InputActions()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if (Home.GetScreenRect ().Contains (Input.mousePosition)) 
			{
				OnButtonClick(Home.gameObject);
				NextLevel = NextLevel-1;
				StartCoroutine(RequestToLoad("MenuPage"));
			}
			
			if (Share.GetScreenRect().Contains (Input.mousePosition))
			{
			}
			
			if (MGames.GetScreenRect ().Contains (Input.mousePosition)) 
			{
				OnButtonClick(MGames.gameObject);
				OBMENOAdsManager.Instance.ShowMoreGames ();
			}
		}
	}
	void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		// Maps a size drawn for a 1280x800 layout onto the screen. A 105x106 texture on a
		// 1920x1200 screen becomes 157.5x159 pixels, anchored at the inset origin.
		guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}
}
