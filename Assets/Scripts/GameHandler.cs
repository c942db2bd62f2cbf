/*
 * Keeps one GameHandler alive across scene loads and, on its Start, seeds default PlayerPrefs on a
 * fresh install and moves the Playtime marker from 1 to 2 on a later launch.
 */
using UnityEngine;
using Prime31;

public class GameHandler : MonoBehaviour 
{
	private static GameHandler _instance = null;
	public bool isResetDataBase;
	public string loadLevelName = string.Empty;
	public bool isLoadingPageEnable;
	public int tCount;
	public static GameHandler Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(GameHandler)) as GameHandler;
			}
			return _instance;
		}
	}		
	
	/// <summary>
	/// A second copy that arrives with a newly loaded scene destroys its own GameObject, so the
	/// persistent one stays the only instance.
	/// </summary>
	void Awake () {

		if (_instance != null && _instance != this) {
			Destroy (this.gameObject);
		} else {
			DontDestroyOnLoad (this.gameObject);
			_instance = this;
		}
	}

	
	// Use this for initialization
	void Start () 
	{		
		if (Application.isEditor && isResetDataBase) 
		{
			PlayerPrefs.DeleteAll();
		}
		SetToPlayerPref();
		GetFromPlayerPref();
		SetToInitialValue();
	}
	
	void SetToPlayerPref ()
	{
		// This check runs before the seeding below. On the first launch IsPlayerPref is still 0,
		// so Playtime ends at 1. A later launch sees both values at 1 and moves Playtime to 2.
		if(PlayerPrefs.GetInt("Playtime") == 1 && PlayerPrefs.GetInt("IsPlayerPref")==1)
			PlayerPrefs.SetInt("Playtime",2);

		if (PlayerPrefs.GetInt("IsPlayerPref") == 0) 
		{
			PlayerPrefs.SetInt("LevelsUnlocked", 1);
			PlayerPrefs.SetInt("UnderWater_Highscore",0);
			PlayerPrefs.SetInt("UnderWaterTutorial",0);
			PlayerPrefs.SetInt("Playtime",1);
			PlayerPrefs.SetInt ("IsPlayerPref", 1);
		}
	}
	void GetFromPlayerPref ()
	{
	}
	void SetToInitialValue ()
	{
	}
}
