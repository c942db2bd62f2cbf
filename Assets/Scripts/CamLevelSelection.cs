/*
 * Drives a level-select screen. On start it shows the level-select UI, hides the lock icon, and
 * counts visits in PlayerPrefs so that every third visit offers a native dialog to buy all levels.
 * Each release of the left mouse button raycasts from the main camera. A hit on an object named
 * Level_1 to Level_5 loads LoadingScene with the chosen level stored in StaticVariables, but only
 * when the unlocked-level count in PlayerPrefs reaches that level's number. ChangeLevelView turns
 * this object to one of five yaw angles, and LockCheck later shows the lock when the faced level
 * is still locked.
 */
using UnityEngine;

public class CamLevelSelection : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it points at whichever instance started last.
	/// </summary>
	public static CamLevelSelection _camLSscript;

	public Transform _camLvl1, _camLvl2, _camLvl3, _camLvl4, _camLvl5;
	public int _cameraNumber;

	public UIparent _levelSelectUI;
	public GUITexture _lock;

	public GameObject UnlkAllLevels;
	/// <summary>
	/// Visit counter read from PlayerPrefs; Start adds one before passing it on.
	/// </summary>
	int lSelectionIndex;
	// Use this for initialization
	void Start () {
		// Resets time scale to 1 so that time-based motion, such as the iTween rotations, runs at
		// normal speed.
		Time.timeScale = 1;
		_cameraNumber = 1;
		_camLSscript = this;

		_levelSelectUI.MoveInGUI ();



		_lock.guiTexture.enabled = false;
		_cameraNumber = 1;

		// GetInt returns 0 when the key is absent, so the first visit counts as 1.
		lSelectionIndex = PlayerPrefs.GetInt ("lSelectionIndex");
		lSelectionIndex++;
		RequestToBuyAllLevel (lSelectionIndex);
		// A stored unlocked count of 5 means all five levels are open, so the unlock-all object is
		// hidden.
		if (PlayerPrefs.GetInt (SharkGameEnum._islandUnlocked) == 5) {
			UnlkAllLevels.SetActive(false);		
		}
	}

	/// <summary>
	/// Writes the count back and, on multiples of 3, opens the dialog and stores 0. For example, a
	/// stored 2 becomes 3, the dialog opens, and the next visit counts from 1 again. Nothing is
	/// stored when "LevelsUnlocked" reads 30.
	/// </summary>
	void RequestToBuyAllLevel(int _lSelectionIndex){
		if (PlayerPrefs.GetInt ("LevelsUnlocked") == 30)
			return;
		
		PlayerPrefs.SetInt ("lSelectionIndex",_lSelectionIndex);
		if ((_lSelectionIndex % 3) == 0) {
			print("Level Selection Native popup");
			MobileNativeDialog dialog = new MobileNativeDialog("Unlock All Levels", "Do you want to Unlock All Levels?");
			// The player's answer arrives later through OnDialogClose.
			dialog.OnComplete += OnDialogClose;
			PlayerPrefs.SetInt ("lSelectionIndex",0);
		}
			
	}

	private void OnDialogClose(MNDialogResult result) {
		switch(result) {
		case MNDialogResult.YES:
			
			// YES starts a purchase of the "Unlock All Levels" SKU, index 1 of OBMENOInApps.allSkus.
			GoogleIAB.purchaseProduct (OBMENOInApps.Instance.allSkus [1]);
			Debug.Log("Yes button pressed");
			break;
		case MNDialogResult.NO:
			Debug.Log("No button pressed");
			break;

		}
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit _mouseTouch;
		// The ray is built every frame but is used only on the frame the button is released.
		Ray _mouseClick = Camera.main.ScreenPointToRay (Input.mousePosition);

		if (Input.GetMouseButtonUp (0)) {

		
			// Objects farther than 500 units along the ray are not hit.
			if(Physics.Raycast(_mouseClick, out _mouseTouch,500)){

				// Level 1 needs no unlock check.
				if(_mouseTouch.transform.name == "Level_1"){					
					StaticVariables._levelSelected = 1;
					StaticVariables._loadScene = "Level1";
					Application.LoadLevel("LoadingScene");
					print("Level"+StaticVariables._levelSelected);
				}
				else if(_mouseTouch.transform.name == "Level_2"){
					// A tap on a locked level is silently ignored.
					if(PlayerPrefs.GetInt(SharkGameEnum._islandUnlocked) >= 2){
						StaticVariables._levelSelected = 2;
						StaticVariables._loadScene = "Level2";
						Application.LoadLevel("LoadingScene");
						print("Level"+StaticVariables._levelSelected);
					}
				}
				
				else if(_mouseTouch.transform.name == "Level_3"){
					if(PlayerPrefs.GetInt(SharkGameEnum._islandUnlocked) >= 3){
						StaticVariables._levelSelected = 3;
						StaticVariables._loadScene = "Level3";
						Application.LoadLevel("LoadingScene");
						print("Level"+StaticVariables._levelSelected);
					}
				}


				else if(_mouseTouch.transform.name == "Level_4"){
					if(PlayerPrefs.GetInt(SharkGameEnum._islandUnlocked) >= 4){
						StaticVariables._levelSelected = 4;
						StaticVariables._loadScene = "Level4";
						Application.LoadLevel("LoadingScene");
						print("Level"+StaticVariables._levelSelected);
					}
				}

				else if(_mouseTouch.transform.name == "Level_5"){
					if(PlayerPrefs.GetInt(SharkGameEnum._islandUnlocked) >= 5){
						StaticVariables._levelSelected = 5;
						StaticVariables._loadScene = "Level5";
						Application.LoadLevel("LoadingScene");
						print("Level"+StaticVariables._levelSelected);
					}
				}
				
			}
		}
	}


	/// <summary>
	/// Rotates over 1 second to yaw 0, 73, 145, 217.5 or 289.5 for views 1 to 5; any other value
	/// does nothing. For views 2 to 5, LockCheck is invoked after 1 second, matching the tween
	/// time, so the lock updates once the turn ends. View 1 hides the lock at once.
	/// </summary>
	public void ChangeLevelView(){
		if(_cameraNumber == 1){
			
			iTween.RotateTo(this.gameObject, iTween.Hash("y", 0, "time",1,"delay",0,"easeType",iTween.EaseType.easeInOutSine));
			_lock.guiTexture.enabled = false;

		}else if(_cameraNumber == 2){
			
			iTween.RotateTo(this.gameObject, iTween.Hash("y", 73, "time",1,"delay",0,"easeType",iTween.EaseType.easeInOutSine));
			Invoke("LockCheck",1);
		}else if(_cameraNumber == 3){
		
			iTween.RotateTo(this.gameObject, iTween.Hash("y", 145, "time",1,"delay",0,"easeType",iTween.EaseType.easeInOutSine));
			Invoke("LockCheck",1);
		}else if(_cameraNumber == 4){
			
			iTween.RotateTo(this.gameObject, iTween.Hash("y", 217.5, "time",1,"delay",0,"easeType",iTween.EaseType.easeInOutSine));
			Invoke("LockCheck",1);
		}else if(_cameraNumber == 5){
		
			iTween.RotateTo(this.gameObject, iTween.Hash("y", 289.5, "time",1,"delay",0,"easeType",iTween.EaseType.easeInOutSine));
			Invoke("LockCheck",1);
		}
	}


	/// <summary>
	/// Values of _cameraNumber outside 2 to 5 leave the lock icon as it is.
	/// </summary>
	public void LockCheck(){

		if(_cameraNumber == 2){

			if(PlayerPrefs.GetInt(SharkGameEnum._islandUnlocked) >= 2){
				_lock.guiTexture.enabled = false;
			}else{
				_lock.guiTexture.enabled = true;
			}

		}else if(_cameraNumber == 3){

			if(PlayerPrefs.GetInt(SharkGameEnum._islandUnlocked) >= 3){
				_lock.guiTexture.enabled = false;			
			}else{
				_lock.guiTexture.enabled = true;
			}

		}else if(_cameraNumber == 4){
			if(PlayerPrefs.GetInt(SharkGameEnum._islandUnlocked) >= 4){
				_lock.guiTexture.enabled = false;
			}else{
				_lock.guiTexture.enabled = true;
			}

		}else if(_cameraNumber == 5){

			if(PlayerPrefs.GetInt(SharkGameEnum._islandUnlocked) >= 5){
				_lock.guiTexture.enabled = false;
			}else{
				_lock.guiTexture.enabled = true;
			}

		}
	}

}
