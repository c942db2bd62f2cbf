/*
 * Holds per-level goals for four collectible categories and the matching progress counters,
 * reached through a lazily cached scene lookup. resetTask fills TASK from the loaded scene name,
 * zeroes the progress counters, picks a task index, then calls SetToTask. SetToTask totals the
 * goals and prepares the HUD: a category with a zero goal gets its green ring filled and faded to
 * half alpha, any other shows "0 / goal". Start only seeds the PlayerPrefs keys that
 * GetCurrentTaskIndex reads.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TaskHandler : MonoBehaviour {

public Texture FillTexture;
	private static TaskHandler _instance ;
	/// <summary>
	/// Cached on first access through FindObjectOfType; stays null while no TaskHandler exists in
	/// the scene.
	/// </summary>
	public static TaskHandler Instance{
		get{
			if(_instance==null) {
				_instance=  FindObjectOfType<TaskHandler>();
			}
			return _instance;
		}
	}
	[HideInInspector]
	public List<string> TASK = new List<string>();
	[HideInInspector]
	public int totalTask;
	[HideInInspector]
	public int currentTaskIndex;
	public float mTime;
	[Tooltip("NUMBER OF HUMAN")]
	public int mFrist;
	[Tooltip("NUMBER OF BOAT")]
	public int mSecond;
	[Tooltip("NUMBER OF BALL")]
	public int mThird;
	[Tooltip("NUMBER OF AIR_TUBE")]
	public int mFourth;
	/// <summary>
	/// Progress counters paired with mFrist to mFourth; resetTask zeroes them and TaskInGamePage
	/// shows them against the goals.
	/// </summary>
	[HideInInspector]
	public int mtFrist;
	[HideInInspector]
	public int mtSecond;
	[HideInInspector]
	public int mtThird;
	[HideInInspector]
	public int mtFourth;
	static Dictionary<string, int> dg ;

	// Use this for initialization
	void Start () {
		// Seeded so GetCurrentTaskIndex always reads defined values; values already stored are
		// left as they are.
		if(!PlayerPrefs.HasKey("taskIndex")){
			PlayerPrefs.SetInt("taskIndex",0);
		}
		if(!PlayerPrefs.HasKey("IsRandomTask")){
			PlayerPrefs.SetInt("IsRandomTask",0);
		}

	}

	void SetToDefaultTask(string levelName){
		// Names are the scene names, matched case-sensitively. Any other name gets four "0" entries.
		switch(levelName){
		case "Level1":
			TASK.Add("1");
			TASK.Add("0");
			TASK.Add("1");
			TASK.Add("1");
			break;
		case "Level2":
			TASK.Add("0");
			TASK.Add("0");
			TASK.Add("1");
			TASK.Add("1");
			break;
		case "Level3":
			TASK.Add("0");
			TASK.Add("0");
			TASK.Add("0");
			TASK.Add("1");
			break;
		default:
			for(int i = 0; i < 4; i++){
				TASK.Add("0");
			}
			break;
		}
	}
	
	public void resetTask(){
		SetToDefaultTask(Application.loadedLevelName);
		mtFrist = 0;
		mtSecond = 0;
		mtThird = 0;
		mtFourth = 0;
		currentTaskIndex = GetCurrentTaskIndex();
		SetToTask();
	}

	/// <summary>
	/// With IsRandomTask at 0 the stored taskIndex is returned; otherwise Random.Range's exclusive
	/// upper bound gives an index from 4 to 8.
	/// </summary>
	int GetCurrentTaskIndex(){
		if(PlayerPrefs.GetInt("IsRandomTask")==0){
			return PlayerPrefs.GetInt("taskIndex");
		}else{
			return UnityEngine.Random.Range(4,9);
		}
	}

	public void SetToTask(){
		// For example goals 2, 0, 1 and 3 give totalTask 6, and only GreenRing2 is filled.
		totalTask = mFrist + mSecond + mThird + mFourth;

		if(mFrist == 0) {
			// Looks the ring up by name on each call, so objects named GreenRing1 to GreenRing4
			// must exist in the scene.
			GameObject.Find("GreenRing1").guiTexture.texture = FillTexture;
			iTween.FadeTo(GameObject.Find("GreenRing1").gameObject, iTween.Hash("alpha",.5f, "time",.1f, "delay",0f, "easetype",iTween.EaseType.easeOutBack));
		}else{
			GameManager.Instance.UIGUIText[4].text="0 / " + mFrist;
		}
		if(mSecond == 0) {
			GameObject.Find("GreenRing2").guiTexture.texture = FillTexture;
			iTween.FadeTo(GameObject.Find("GreenRing2").gameObject, iTween.Hash("alpha",.5f, "time",.1f, "delay",0f, "easetype",iTween.EaseType.easeOutBack));
		}else{
			GameManager.Instance.UIGUIText[5].text="0 / " + mSecond;
		}
		if(mThird == 0) {
			GameObject.Find("GreenRing3").guiTexture.texture = FillTexture;
			iTween.FadeTo(GameObject.Find("GreenRing3").gameObject, iTween.Hash("alpha",.5f, "time",.1f, "delay",0f, "easetype",iTween.EaseType.easeOutBack));
		}else{
			GameManager.Instance.UIGUIText[6].text="0 / " + mThird;
		}
		if(mFourth == 0) {
			GameObject.Find("GreenRing4").guiTexture.texture = FillTexture;
			iTween.FadeTo(GameObject.Find("GreenRing4").gameObject, iTween.Hash("alpha",.5f, "time",.1f, "delay",0f, "easetype",iTween.EaseType.easeOutBack));
		}else{
			GameManager.Instance.UIGUIText[7].text="0 / " + mFourth;
		}
	}
}
