/*
 * Drives the player's shark. Start finds the scene's GUI textures and effects, scales them to the
 * screen, resets health, score, movement flags and task progress, and may schedule the help or
 * task popup through SetToInitialState. Each frame, Update levels the body's tilt and reads
 * keyboard, joystick axes, mouse clicks and touches to move, turn or jump the shark; it also
 * checks for level failure and fades the floating score text. Collisions with tagged objects add
 * to the "LevelScore" PlayerPrefs entry and retag scored objects to "ObjNoScore" so they score
 * only once. They also advance TaskHandler counters, which SetToTaskHandler turns into finished
 * tasks and level completion.
 */
using UnityEngine;
using System;

public class Controller : MonoBehaviour
{
	/// <summary>
	/// Cached singleton. The Instance getter fills it with a scene search on first use, and
	/// searches again after the object is destroyed, because Unity's == treats destroyed objects as
	/// null.
	/// </summary>
	private static Controller _instance = null;
	
	public static Controller Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(Controller)) as Controller;
			}
			return _instance;
		}
	}
	#region "Public Veriables"
	/// <summary>
	/// Set to 1 when the help OK closes the popup or the task panel closes after the tutorial, and
	/// to 0 when the panel closes during the tutorial.
	/// </summary>
	public int defaultTaskon;
	public int StartCountDown;
	public float MoveSpeed;
	public float RotateSpeed;	
	CharacterController  Player;
	/// <summary>
	/// Recomputed in Update only after the tutorial: the vertical axis times the facing direction
	/// times MoveSpeed. It also gives the push direction for bodies the shark hits.
	/// </summary>
	Vector3 MoveDir;
	/// <summary>
	/// Forward times 2 times MoveSpeed; Jump adds 30 to its y and ResetJump zeroes it.
	/// </summary>
	Vector3 JumpDir;
	public GUIText DebugText;
	public GUIText ScorePop;
	/// <summary>
	/// Starts at 100 in Start, loses 5 per bullet and is set to 0 by a motor boat hit. At 0 or
	/// below, Update loads "LevelFail" unless the level is already complete.
	/// </summary>
	public static int Health = 0;
	/// <summary>
	/// onGround and inWater are switched together in OnCollisionStay by the "Ground" and "Water"
	/// tags, so at most one of them is set there.
	/// </summary>
	public bool  onGround ;
 	public bool  inWater;
 	public bool  Jumping;
	public bool  isrunning;
	public bool MovingForward;
	public bool MovingBackward;
	public GUITexture  HealthBar;
	public GUITexture  HealthBarFrame;
 	public GUITexture  TimerIcon;
	
	
	public GUITexture HelpPop;
	public GUITexture HelpPopBG;
 	public GUITexture HelpOk;
	public GUITexture ClosePopUp;
	public GUITexture HelpClose;
 	
	public GUITexture TaskPatch;
	public GUITexture TaskClose;
	public GUITexture TaskTitle;
	public GUITexture AttackButtn;
	
	
	public static bool Attacking = false;
 	/// <summary>
 	/// True while the shark is inside the "WaterTop" surface trigger; MoveForward uses it to pick
 	/// its middle speed tier.
 	/// </summary>
 	public static bool StillInWater = false;
  	public static bool nearToShore = false;
	public GameObject SharkBody;
	public GameObject HelpObj;
	/// <summary>
	/// Its alpha drives the score text fade in Update and is reset to 1 on each new score.
	/// </summary>
	public static Color ScorePopColor;
	
	public GameObject SplashEffect ;
	public GameObject MoveEffect ;
	public bool isPopUpEnable = false;	
	GameObject TaskObjs;
	
	///////////////////////////////////
	public ParticleSystem EnemyBlood1;
 	 /// <summary>
 	 /// Reference layout size in pixels; GuiTextureSizer scales each size by the ratio of the real
 	 /// screen to these values.
 	 /// </summary>
 	 float  buildTexPageWidth =1280 ;
 	 float buildTexPageHeight=800 ;  
	
	#endregion
	
	void  Start ()
	{
	    // The water surface is retagged and given a trigger MeshCollider so the trigger callbacks
	    // below can recognise it by the "WaterTop" tag.
	    GameObject.Find("Daylight Water").tag ="WaterTop";
		GameObject.Find("Daylight Water").AddComponent<MeshCollider>().isTrigger = true;
		
		EnemyBlood1 = GameObject.Find("BloodParticle").particleSystem;
		SplashEffect=Resources.Load("CFX4 Splash Huge") as GameObject;
		MoveEffect=Resources.Load("MoveSplash") as GameObject;
		RotateSpeed = 40;
		isPopUpEnable =false;
		ScorePop = GameObject.Find("ScorePop").guiText;
 		ScorePopColor = Color.yellow ;
		TaskPatch = GameObject.Find("TaskPatch").guiTexture;
		TaskTitle = GameObject.Find("TaskTitle").guiTexture;
		TaskClose = GameObject.Find("TaskClose").guiTexture;
		ClosePopUp = GameObject.Find("ClosePopUp").guiTexture;
		SharkBody =GameObject.Find("Armature");
		HealthBar = GameObject.Find("HealthBarFill").guiTexture;
		HealthBarFrame =GameObject.Find("HealthBarFrame").guiTexture;
		TimerIcon = GameObject.Find("TimerIcon").guiTexture;
		
		
		// Sizes are pixels of the 1280x800 layout, scaled to the current screen.
		GuiTextureSizer(HealthBar, 225f , 26f);
		GuiTextureSizer(HealthBarFrame, 232f , 32f);
		GuiTextureSizer(TimerIcon, 232f , 72f);
		
		GuiTextureSizer(TaskClose, 130f , 62f);
		GuiTextureSizer(TaskPatch, 769f , 539f);
		GuiTextureSizer(TaskTitle, 685f , 271f);
		GuiTextureSizer(ClosePopUp, 51f , 50f);
		
		TaskObjs = GameObject.Find("TaskObjs").gameObject;
		TaskObjs.SetActive(false);
		// Font size is 3.5% of screen width; for example, a 1280 px screen gives 44.8, which
		// rounds to 45.
		ScorePop.fontSize = Mathf.RoundToInt(Screen.width*.035f);
		// In Level1 before the tutorial, the help popup parts are found and sized. HelpObj is
		// hidden in both Level1 branches and later shown by WaitForHelp.
		if (!IsTutorialComplete()  && Application.loadedLevelName =="Level1")
		{
			HelpPop = GameObject.Find("HelpPop").guiTexture;
			HelpOk = GameObject.Find("HelpOk").guiTexture;
			// A GUITexture's z sets its draw order, so z 25 places the OK button above the other
			// GUI elements.
			HelpOk.transform.localPosition= new Vector3(HelpOk.transform.localPosition.x ,HelpOk.transform.localPosition.y,25);
			
			HelpOk.GetComponent<Animation> ().enabled = true;
			
			HelpPopBG = GameObject.Find("HelpPopBG").guiTexture;
			HelpClose = GameObject.Find("HelpClose").guiTexture;
			GuiTextureSizer(HelpClose, 51f , 50f);
			GuiTextureSizer(HelpPopBG, 769f , 539f);
			GuiTextureSizer(HelpPop, 515f , 433f);
			
			GuiTextureSizer(HelpOk, 130f , 62f);
			HelpObj= GameObject.Find("HelpObjects");
			HelpObj.gameObject.SetActive(false);
		
		}else if(Application.loadedLevelName=="Level1")
		{
			HelpObj= GameObject.Find("HelpObjects");
			HelpObj.gameObject.SetActive(false);
		
		}
		// Per-level reset: full health, zero stored level score and all movement and jump flags
		// cleared.
		Health = 100;
		PlayerPrefs.SetInt("LevelScore",0);
		Jumping = false;
		isrunning = false;
		MovingForward = false;
		MovingBackward = false;
		Attacking = false;
		AttackButtn = GameObject.Find("AttackButn").guiTexture;
		GuiTextureSizer(AttackButtn, 190f , 178f);
		 
		 // Task progress is cleared before any collision can count toward a task.
		 TaskHandler.Instance.resetTask() ;
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		MoveSpeed = 8;
		// While GameHandler shows its loading page, the popup scheduling is skipped here.
		if(GameHandler.Instance && !GameHandler.Instance.isLoadingPageEnable)
		{
			print("Set to initial State");
			SetToInitialState();
         }
	
	}
	/// <summary>
	/// After 0.5 s, either the help popup (tutorial not done) or the task panel is shown. Invoke
	/// matches the method by its name string, so renaming either method breaks this without a
	/// compile error.
	/// </summary>
	public void SetToInitialState()
	{
		if (!IsTutorialComplete())
			{
				print("Wait For help");
				Invoke("WaitForHelp",.5f); 
			}
			else{
				Invoke("PauseforTask",.5f); 
			}
			Instantiate(MoveEffect, new Vector3(transform.position.x,transform.position.y , transform.position.z), Quaternion.Euler(0,180,0));
			// The effect is found by the "(Clone)" suffix Unity adds to instantiated copies;
			// parenting makes the splash follow the shark.
			GameObject.Find("MoveSplash(Clone)").transform.parent = transform;
		
	}
 	/// <summary>
 	/// PlayerPrefs returns 0 for a missing key, so a first run counts as incomplete. InputControll
 	/// stores 1 once the help popup is dismissed.
 	/// </summary>
 	public bool IsTutorialComplete()
	{
		if(PlayerPrefs.GetInt("tutorialIndex")==0)
			return false;
		else
			return true;
	}
	void ShowToturial(bool isEnable)
	{
		print("in showtutorial");
		if (isEnable)
		{
			GameManager.Instance.obmenoFade.gameObject.SetActive(true);
		}
		else
		{
			GameManager.Instance.obmenoFade.gameObject.SetActive(false);
		}
	}
	public void SetToAnimation(int aIndex)
	{
	}
	void  Update()
	{
		// eulerAngles are reported in 0..360, so z > 3 also catches a negative roll (-5 reads as
		// 355). The slerp factor is Time.time * 0.2, which reaches 1 after 5 s of play; from then
		// on, leveling happens in a single frame.
		if(transform.eulerAngles.z > 3)
		 {
		 transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,transform.eulerAngles.y,0),Time.time * 0.2f);
		 }
		 if(transform.eulerAngles.x > 1  || transform.eulerAngles.x < - 1 )
		 {
		 transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,transform.eulerAngles.y,0),Time.time * 0.2f);
		 }				
		 if (transform.rotation.z >= 2) {
         transform.localRotation=Quaternion.Euler(0,0,0);
		 }
			// While not jumping, the armature's pitch of 4 degrees or more is eased back toward
			// level at the shark's heading.
			if (!animation.IsPlaying("Jump")) {
				if (SharkBody.transform.eulerAngles.x >=4) {
	         		SharkBody.transform.rotation = Quaternion.Slerp(SharkBody.transform.rotation,Quaternion.Euler(0,transform.eulerAngles.y,0),Time.time * 0.02f);
				}	
			}
	// Before the tutorial is done, MoveDir and JumpDir are not updated and keyboard movement is
	// ignored.
	if(Instance.IsTutorialComplete())
	{
		#region "Accelerometer"
		 MoveDir = CrossPlatformInput.GetAxis("Vertical") * transform.TransformDirection(Vector3.forward)
									* MoveSpeed;
		 JumpDir = transform.TransformDirection(Vector3.forward) * 2 * MoveSpeed;		
		#endregion
	}
	if(Instance.IsTutorialComplete() )
	{
	#region "Keyboard Input"
		// The axis dead zone is 0.1 for forward and back. Both moves translate by MoveDir, which
		// already carries the axis sign.
		if (Input.GetKey (KeyCode.UpArrow) || CrossPlatformInput.GetAxis("Vertical")>0.1f) {
        
			MoveForward();
		}
		else
		{
			MovingForward = false;
		}
		if(Input.GetKey (KeyCode.DownArrow) || CrossPlatformInput.GetAxis("Vertical")<-0.1f)	
		{
			MoveBackward();
		}
		else
		{
			MovingBackward =false;
		}
		 // Turning needs an axis beyond 0.2 in either direction.
		 if (Input.GetKey(KeyCode.LeftArrow) || CrossPlatformInput.GetAxis("Horizontal") <-.2f) {
            MoveLeft();
        }
		 if (Input.GetKey(KeyCode.RightArrow) || CrossPlatformInput.GetAxis("Horizontal")>.2f) {
            MoveRight();
        }
 		  // A jump starts only when none is running. Jumping and Attacking stay true until
 		  // ResetJump runs 2 s later.
 		  if ((Input.GetKeyDown(KeyCode.Space)) && !Jumping) { 
			 Jumping = true;
			 Jump();
			 Attacking =true;
		 }
	#endregion			
	}
	 // The idle swim plays only with no key held and no jump in progress.
	 if (!Input.anyKey && !animation.IsPlaying("Jump")  && !Jumping) {
       
			 animation.CrossFade("Slow Swim",.2f);
		}
		 #region "Mouse Input"
			// Clicks go to InputControll, which hit-tests the popup and attack buttons.
			if (Input.GetMouseButtonDown(0)) { 
				InputControll(Input.mousePosition);
			}	 
		#endregion
		
		 #region "Touch Input"
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began) 
			{  
				// A touch on the attack button jumps. During the tutorial this is allowed only at
				// tutorial step 4.
				if(   AttackButtn.GetScreenRect().Contains(touch.position) && !Jumping)
				{
					if(Instance.IsTutorialComplete()||GameHandler.Instance.tCount ==4)
					{
						 Jumping = true;
						 Jump();
						 Attacking =true;
					}
				 }
				
			}
		}
		#endregion
 		 #region "Level Failed"
		 if(Health<=0 && !GameManager.LevelCompleted)
		 {
		 TimeManager.LevelFailed =true;
	        
 			Application.LoadLevel("LevelFail");
	  	 }			
		// Reaching the end of the death animation (past 90%) also fails the level.
		if (animation.IsPlaying("deathcrok") && animation["deathcrok"].normalizedTime >  0.9) {
       		Application.LoadLevel("LevelFail");
		}	 
		#endregion

		#region "Score UI Show"
			// While text is shown, iTween moves it toward viewport (0.4, 0.9) and alpha drops 0.6
			// per second. A full alpha fades in about 1.67 s, after which the text is cleared,
			// alpha restored and the position reset.
			if(ScorePop.text!= string.Empty)
			{
				 iTween.MoveTo(ScorePop.gameObject,iTween.Hash("x", 0.4, "y", 0.9,"time",1.5f,"delay",0.1,"easetype","spring"));
 				ScorePopColor.a-=Time.deltaTime*.6f;
				ScorePop.color =ScorePopColor;
			}
			if(ScorePopColor.a <= 0)
			{
				
				ScorePop.text = string.Empty;
				ScorePopColor.a = 1;
				  ScorePop.transform.position = new Vector2(.5f,.4f);
				  iTween.Stop(ScorePop.gameObject);
			}
		#endregion
	}
	#region "Shark Controll Methods (Move, Jump, Left., Right)"
	/// <summary>
	/// MoveDir already contains MoveSpeed, so the step grows with MoveSpeed squared: at 8 with a
	/// full axis, 8/5*8 = 12.8 units per second. Speed tiers: touching "Water" gives 8/40, inside
	/// the surface trigger 7/35, otherwise 6/30 with 1.5x animation. A new MoveSpeed reaches
	/// MoveDir only on the next frame's Update.
	/// </summary>
	void  MoveForward()
	{
					
	 
 	 	transform.Translate(MoveSpeed/5  *  MoveDir * Time.deltaTime, Space.World);
 		if (!Jumping) {
		 if(inWater && !animation.IsPlaying("Jump"))
					{
						animation.CrossFade("Quick Swim", .5f);
						MoveSpeed = 8;
						RotateSpeed = 40;
					}else if (!animation.IsPlaying("Jump") && StillInWater) {
						animation.CrossFade("Quick Swim",.2f);
						animation["Quick Swim"].speed = 1f;
						MoveSpeed = 7;
						RotateSpeed = 35;
					}else if (!animation.IsPlaying("Jump") && !StillInWater) {
						animation.CrossFade("Quick Swim",.2f);
						animation["Quick Swim"].speed = 1.5f;
						MoveSpeed = 6;
						RotateSpeed = 30;
					}
		}

		MovingForward =true;
	}
	 /// <summary>
	 /// Uses the same speed tiers as MoveForward, but the turn speed is fixed at 30 for every tier.
	 /// </summary>
	 void  MoveBackward()
	{
		RotateSpeed = 30;
 	 	transform.Translate(MoveSpeed/5  *  MoveDir * Time.deltaTime, Space.World);
			if (!Jumping) {
				if(inWater && !animation.IsPlaying("Jump"))
						{
							animation.CrossFade("Quick Swim",.5f);
							MoveSpeed = 8;
						}else if (!animation.IsPlaying("Jump") && StillInWater) {
							animation.CrossFade("Quick Swim",.2f);
							animation["Quick Swim"].speed = 1f;
							MoveSpeed = 7;
						}else if (!animation.IsPlaying("Jump") && !StillInWater) {
							animation.CrossFade("Quick Swim",.2f);
							animation["Quick Swim"].speed = 1.5f;
							MoveSpeed = 6;
						}
			}
		MovingBackward =true;
	}
	 /// <summary>
	 /// The one-frame push at MoveSpeed 8 with dt 0.02 uses JumpDir = (forward 16, up 30). That is
	 /// 4*16*0.02 = 1.28 forward and 4*30*0.02 = 2.4 up. The splash spawns 1 unit below the shark.
	 /// </summary>
	 void  Jump()
	{

		AudioSource.PlayClipAtPoint( Resources.Load("SHARK JUMP") as AudioClip ,GameObject.FindWithTag("MainCamera").transform.position);
		JumpDir.y +=30;
					animation.CrossFade("Jump",.5f);
					animation["Jump"].speed = .8f;
				transform.Translate(MoveSpeed/2 *  JumpDir * Time.deltaTime,Space.World);
					Instantiate(SplashEffect, new Vector3(transform.position.x, transform.position.y -1,transform.position.z) ,Quaternion.Euler(0,180,0));
				Invoke("ResetJump",2);
	}
	 void  MoveLeft()
	{
 		
		// Turn rate is RotateSpeed degrees per second about Y; the left and right calls differ
		// only in sign.
		transform.Rotate(new Vector3(0,-RotateSpeed * Time.deltaTime,0));
 	}
	 void  MoveRight()
	{
 		transform.Rotate(new Vector3(0,RotateSpeed *Time.deltaTime,0));
 	}
	void  InputControll (Vector2 Pos)
	{
		if (!IsTutorialComplete()  )
		{
			if(HelpClose.GetScreenRect().Contains(Pos)||HelpOk.GetScreenRect().Contains(Pos))
			{ 
				if(HelpPop.gameObject.activeInHierarchy)
				{
				    // Dismissing the help at step 0 stores tutorialIndex 1, which makes
				    // IsTutorialComplete true from then on. It also resets the timer and moves the
				    // tutorial to step 1.
				    if(IsTutorialComplete() || GameHandler.Instance.tCount ==0){
						HelpObj.gameObject.SetActive(false);
						if(IsTutorialComplete())
						{
						Time.timeScale =1f; 
						print ("in if okbtn");
						}
						else
						{
							 
							ShowToturial(false);
							PlayerPrefs.SetInt("tutorialIndex",1);
							TimeManager.ResetTimer();
							GameHandler.Instance.tCount = 1;
							SetToAnimation(GameHandler.Instance.tCount);
							StartCountDown = 1;
 							print ("else okbtn");
							
 							
						 
						}
						isPopUpEnable =false;
						defaultTaskon =1;
						
					}
		 		}
				
			}
		}
		// Pressing attack at tutorial step 4 advances the tutorial to step 5.
		if(AttackButtn.GetScreenRect().Contains(Pos)&& GameHandler.Instance  && GameHandler.Instance.tCount ==4 && !IsTutorialComplete() )
		{
 			GameHandler.Instance.tCount =5;
			SetToAnimation(GameHandler.Instance.tCount);
		}
		 // Closing the task panel during the tutorial only hides the help objects. Afterwards it
		 // hides the panel, restores time, starts the countdown and, in Level2, starts the motor
		 // boat. The Level3 animators start in both cases.
		 if(ClosePopUp.GetScreenRect().Contains(Pos)||TaskClose.GetScreenRect().Contains(Pos))
		{		 
			if(TaskObjs.activeInHierarchy)
			{
				print("close clicked");
				if (!IsTutorialComplete())
				{
					HelpObj.gameObject.SetActive(false);
					if(IsTutorialComplete())
					Time.timeScale =1f;
					isPopUpEnable =false;
					defaultTaskon = 0;
 					print("close if");
 				}
				else
				{
					TaskObjs.SetActive(false);
					if(IsTutorialComplete())
					Time.timeScale =1f;
					isPopUpEnable =false;
					defaultTaskon = 1;
					StartCountDown = 1;
	 					print("close else");
					 if (Application.loadedLevelName=="Level2")
					{
						GameObject.Find("MotorBoat").GetComponent<Animator>().enabled= true; 
  						GameObject.Find("MotorBoat").GetComponent<AudioSource>().Play();
					}
				
				}
				if (Application.loadedLevelName=="Level3")
				{
					GameObject.Find("para2").GetComponent<Animator>().enabled= true; 
					GameObject.Find("para1").GetComponent<Animator>().enabled= true; 
				}
			}
		 }
	}
/// <summary>
/// Invoked 2 s after each jump; it re-enables jumping and ends the attack state.
/// </summary>
void  ResetJump ()
	{
	Jumping = false;
	Attacking = false;
	 JumpDir = new Vector3(0,0,0);
	}
#endregion
	/// <summary>
	/// A task is marked "1" once its count reaches the target, and its ring fades in; index 2, for
	/// example, fades "GreenRing3". The level completes when all four TASK entries are "1".
	/// </summary>
	void  SetToTaskHandler (int tindex, int missionTask, int totalTask)
	{

		if( missionTask >= totalTask)
		{
			TaskHandler.Instance.TASK[tindex]= "1";
			iTween.FadeTo(GameObject.Find("GreenRing"+(tindex+1)).gameObject, iTween.Hash ("alpha",1f, "time",0.1f,"delay",0f,"easetype",iTween.EaseType.easeOutBack)); 
		}
		if (TaskHandler.Instance.TASK[0].Equals("1") && TaskHandler.Instance.TASK[1].Equals("1")  && TaskHandler.Instance.TASK[2].Equals("1") && TaskHandler.Instance.TASK[3].Equals("1"))
		{ 
			GameManager.Instance.SetToLevelCompleteState();
			Debug.Log("LevelComplete");
		}
		
	}
	/// <summary>
	/// Task 0 counts kills while it is unfinished.
	/// </summary>
	public	void EnemyKill()
	{
		if(TaskHandler.Instance.TASK[0].Equals("0"))
		{
			TaskHandler.Instance.mtFrist++;
			SetToTaskHandler(0,TaskHandler.Instance.mtFrist,TaskHandler.Instance.mFrist);
		}
		
	}
	/// <summary>
	/// Objects, Ball and EmptyBoat feed tasks 2, 3 and 1. Random.Range(1,4) with ints returns 1 to
	/// 3, so each hit scores 10, 20 or 30. Restarting ResetSCorePop clears the text 2.1 s after the
	/// latest hit.
	/// </summary>
	void  OnCollisionEnter( Collision ObjBody  )
	{
		switch (ObjBody.gameObject.tag)
		{
		case "Objects":
			
			if(TaskHandler.Instance.TASK[2].Equals("0"))
			{
				TaskHandler.Instance.mtThird++;
				SetToTaskHandler(2,TaskHandler.Instance.mtThird,TaskHandler.Instance.mThird);
			}
				iTween.Stop(ScorePop.gameObject);
				ScorePopColor.a = 1;
				ScorePop.text = string.Empty;
				  ScorePop.transform.position = new Vector2(.5f,.4f);
				int CalcScore = 10 *Mathf.RoundToInt(UnityEngine.Random.Range(1,4));
				  ScorePop.text="+" + CalcScore;
 				if(ObjBody.rigidbody)
				{
					ObjBody.rigidbody.AddForce (new Vector3(MoveDir.x, MoveDir.y+10 , MoveDir.z)*40);
				}
				PlayerPrefs.SetInt("LevelScore", PlayerPrefs.GetInt("LevelScore") + CalcScore);
				CancelInvoke("ResetSCorePop");
				Invoke("ResetSCorePop",2.1f);
				ObjBody.gameObject.tag = "ObjNoScore";
		 	 	AudioSource.PlayClipAtPoint( Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			break;
		case "Ball":
			
			if(TaskHandler.Instance.TASK[3].Equals("0") )
			{	
				TaskHandler.Instance.mtFourth++;
				SetToTaskHandler(3,TaskHandler.Instance.mtFourth, TaskHandler.Instance.mFourth);
			}
			AudioSource.PlayClipAtPoint( Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
				iTween.Stop(ScorePop.gameObject);
				ScorePopColor.a = 1;
				ScorePop.text = string.Empty;
				  ScorePop.transform.position = new Vector2(.5f,.4f);
				 CalcScore = 10 * Mathf.RoundToInt(UnityEngine.Random.Range(1,4));
				ScorePop.text = "+" + CalcScore ;
 				if(ObjBody.rigidbody)
				{
				ObjBody.rigidbody.AddForce (new Vector3(MoveDir.x, MoveDir.y+6 , MoveDir.z)*Mathf.Round(UnityEngine.Random.Range(50,70)));
				}
			PlayerPrefs.SetInt("LevelScore", PlayerPrefs.GetInt("LevelScore") + CalcScore);
				CancelInvoke("ResetSCorePop");
				Invoke("ResetSCorePop",2.1f);
				ObjBody.gameObject.tag = "ObjNoScore";
			break;
	 	case "EmptyBoat":
			
			if(TaskHandler.Instance.TASK[1].Equals("0"))
			{
				TaskHandler.Instance.mtSecond++;
				SetToTaskHandler(1,TaskHandler.Instance.mtSecond, TaskHandler.Instance.mSecond);
			}
			AudioSource.PlayClipAtPoint( Resources.Load("HitMuliple") as AudioClip ,GameObject.FindWithTag("MainCamera").transform.position);
	
				iTween.Stop(ScorePop.gameObject);
				ScorePopColor.a = 1;
				ScorePop.text = string.Empty;
				  ScorePop.transform.position = new Vector2(.5f,.4f);
				 CalcScore =10 * Mathf.RoundToInt(UnityEngine.Random.Range(1,4));
				ScorePop.text="+" + CalcScore;
				if(ObjBody.rigidbody)
				{
				ObjBody.rigidbody.AddForce (new Vector3(MoveDir.x , MoveDir.y + 20, MoveDir.z)*Mathf.Round(UnityEngine.Random.Range(10,30)));
				}
				PlayerPrefs.SetInt("LevelScore", PlayerPrefs.GetInt("LevelScore") + CalcScore);
				CancelInvoke("ResetSCorePop");
				Invoke("ResetSCorePop",2.1f);
				ObjBody.gameObject.tag = "ObjNoScore";
			break;
		case "Bullet":
				
			// The blood effect plays at the bullet, and the bullet is removed so it hits only
			// once.
			EnemyBlood1.startLifetime =.5f;
			EnemyBlood1.transform.position  = ObjBody.transform.position;
			EnemyBlood1.Play();
			Destroy(ObjBody.gameObject);
			Health -=5;
			// The bar width follows health: 100 gives the full 225 reference px, and 95 gives 213.75.
			GuiTextureSizer(HealthBar, 2.25f*(Health) , 26f);
			break;
		case "ObjNoScore":
			if(ObjBody.rigidbody)
			{
			ObjBody.rigidbody.AddForce (new Vector3(MoveDir.x, MoveDir.y+6 , MoveDir.z)*Mathf.Round(UnityEngine.Random.Range(50,70)));
			}
			AudioSource.PlayClipAtPoint( Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			break;
		case "MotorBoat":
			EnemyBlood1.transform.position = new Vector3(transform.position.x,transform.position.y + 2,transform.position.z);
 			EnemyBlood1.Play();
			// The boat loses its rigidbody and animation. UpdateHealth zeroes health 0.8 s later,
			// and Update then fails the level.
			Destroy(ObjBody.rigidbody);
			ObjBody.gameObject.GetComponent<Animator>().enabled = false;
			Invoke("UpdateHealth",.8f);
			break;
		}
		
	}
	void  UpdateHealth ()
	{
	Health =0;
 	GuiTextureSizer(HealthBar, 2.25f*(Health) , 26f);
	}
		void  OnCollisionStay (   Collision hit  )
	{
			if(!inWater && hit.gameObject.tag =="Water") {
 		 		inWater = true;
 		 		onGround = false;
		}
			if(!onGround && hit.gameObject.tag =="Ground")
			{
			inWater = false;
		  	onGround = true;
			}
		if(hit.gameObject.tag=="Objects")
		{
			// Bodies tagged "Objects" get a small upward push every physics step while touched.
			hit.rigidbody.AddForce ( new Vector3(MoveDir.x, MoveDir.y + (UnityEngine.Random.Range(10,15)), MoveDir.z));
			Debug.Log("Force added");
		}
	}
 	 void  OnTriggerStay (Collider other)
		 {
			if(other.gameObject.tag =="WaterTop" && !StillInWater )	     
			{
			   StillInWater = true;
 			}
		 }
	 void OnTriggerExit ( Collider other  )
	  {
	  	 if(other.gameObject.tag =="WaterTop"  && StillInWater)
	  	 {
		   StillInWater = false;
 		   Debug.Log ("Oncomplete Ground");
		  }
	   }
	 void  OnTriggerEnter ( Collider other  )
	 {
	 	 if(other.gameObject.tag =="WaterTop")
	  	 {
		  // The splash sound plays only when entering the surface falling faster than 0.9 units
		  // per second.
		  if( rigidbody.velocity.y < -.9f)
			{
			 AudioSource.PlayClipAtPoint( Resources.Load("SHARK BACK INTO WATER") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			 }
		 }
		 
	  }
	 void  WaitForHelp (  )
	{
		isPopUpEnable = true;
		HelpObj.gameObject.SetActive(true);
		if(IsTutorialComplete())
		{
		// Time is frozen only once the tutorial is complete; the help popup during the tutorial
		// leaves time running.
		Time.timeScale = 0;
		 print("timescale 0");
		}
		ShowToturial(true);
		GameManager.Instance.tutorialText.transform.localPosition =  new Vector3(.4f ,0,25);
	}
 	 void  PauseforTask ()
	{
		isPopUpEnable = true;
 		TaskObjs.SetActive(true);
 		  if(IsTutorialComplete()){
		// The closing branch in InputControll sets timeScale back to 1 after the tutorial.
		Time.timeScale = 0;}
		Debug.Log ("Pause for Task");
	}
	 void  ResetSCorePop (  )
	{
		ScorePop.text=string.Empty;
		ScorePop.transform.position = new Vector2(.5f,.4f);
	 }
	void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		// Each size is scaled by the screen-to-layout ratio. On 1920x1080, the health bar's 225x26
		// becomes 337.5 by 35.1 pixels.
		guitextureName.pixelInset = new Rect(0,0,(Screen.width)*(textureWidth/buildTexPageWidth),(Screen.height) * (textureHeight/buildTexPageHeight));
	}
	 
		
}
