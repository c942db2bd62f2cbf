/*
 * Shows and hides a pause overlay and the on-screen controls by checking taps every frame. Start
 * looks up the HUD textures by scene object name, scales each texture to the screen from a
 * 1280x800 layout, and hides the overlay. Update opens the pause screen once when
 * Controller.Instance.defaultTaskon is 4, then skips input while GameHandler's loading page is on.
 * InputActions tests the mouse-down position against each texture's screen rect. During the
 * tutorial, pausing and resuming advance GameHandler.Instance.tCount instead of changing
 * Time.timeScale, and Home and Restart are ignored.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
	#region PAUSE SCREEN VARIABLES
	
	/// <summary>
	/// Filled by the Instance getter on first access; nothing else assigns it.
	/// </summary>
	private static PauseGame _instance;
	
	public GUITexture Title;
	public GUITexture PauseHUD, Resume, Restart, HomePause, PauseBoard;
	public GUITexture JoyStic, JoyStickBG;
	public GUITexture JumpButton;
	
	GameObject AllHUDObjs;
	
	// Texture Builded width & height;
	
	float buildTexPageWidth = 1280;
	/// <summary>
	/// Each pixel height given to GuiTextureSizer is divided by this and then multiplied by
	/// Screen.height.
	/// </summary>
	float buildTexPageHeight = 800;
	
	#endregion
	
	public static PauseGame Instance
	{
		get
		{
			// The scene is searched only while nothing is cached; FindObjectOfType returns null if
			// no PauseGame exists.
			if(_instance == null)
			{
				// Find the Singleton instance
				_instance = FindObjectOfType<PauseGame>();
			}
			return _instance;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// These four lookups by name replace any Inspector assignment, while Title, Resume,
		// Restart, HomePause and PauseBoard must be set in the Inspector.
		PauseHUD = GameObject.Find("PauseHUD").guiTexture;
		
		JoyStic = GameObject.Find("Navigation").guiTexture;
		JoyStickBG = GameObject.Find("NavigationBG").guiTexture;
		JumpButton = GameObject.Find("AttackButn").guiTexture;
		
		AllHUDObjs = GameObject.Find ("HealthBarObjs");
		
		GuiTextureSizer(Title, 151, 40);
		
		GuiTextureSizer(JoyStic, 187, 187);
		GuiTextureSizer(JoyStickBG, 187, 187);
		
		GuiTextureSizer(PauseHUD, 72, 72);
		GuiTextureSizer(Resume, 105, 106);
		GuiTextureSizer(Restart, 105, 106);
		GuiTextureSizer(HomePause, 105, 106);
		GuiTextureSizer(PauseBoard, 769, 539);
		
		// The overlay starts hidden and only reappears through defaultTaskon 4 or a PauseHUD tap.
		HidePauseScreen();
	}
	
	void Update () 
	{
		// Setting the state to 5 right after opening makes this run once, and Resume later turns 5
		// back into 1.
		if(Controller.Instance.defaultTaskon == 4)
		{
			ShowPauseScreen();
			HideHUD();
			
			if(Controller.Instance.IsTutorialComplete())
			{
				Time.timeScale = 0;
			}
			else
			{
				GameHandler.Instance.tCount = 2;
				Controller.Instance.SetToAnimation(GameHandler.Instance.tCount);
			}
			Controller.Instance.defaultTaskon = 5;
		}
		
		// The null check lets input run when no GameHandler exists.
		if(GameHandler.Instance && GameHandler.Instance.isLoadingPageEnable) return;
		
		InputActions();
	}
	
	void InputActions()
	{
		// Taps are ignored while Controller reports a popup.
		if(Controller.Instance.isPopUpEnable)
			return;
		
		if(Input.GetMouseButtonDown(0))
		{
			// Invoked when the PAUSE Paused button is pressed
			
			if(PauseHUD.GetScreenRect().Contains(Input.mousePosition) && !GameManager.LevelCompleted)
			{
				// During the tutorial, pausing works only at step 1.
				if(Controller.Instance.IsTutorialComplete() || GameHandler.Instance.tCount == 1)
				{
					print("paused Clicked");
					
					// State 100 becomes 101 instead of pausing, and while the state is 101 a pause
					// tap does nothing.
					if(Controller.Instance.defaultTaskon == 100)
					{
						Controller.Instance.defaultTaskon = 101;
					}
					else if(Controller.Instance.defaultTaskon != 101)
					{
						ShowPauseScreen();
						HideHUD();
						
						if(Controller.Instance.IsTutorialComplete())
						{
							Time.timeScale = 0;
						}
						else
						{
							// Time keeps running in the tutorial; step 1 moves to 2 and
							// SetToAnimation is told the new step.
							GameHandler.Instance.tCount = 2;
							Controller.Instance.SetToAnimation(GameHandler.Instance.tCount);
						}						
					}
				}	
			}
			
			if(JoyStic.GetScreenRect().Contains(Input.mousePosition))
			{
				// Touching the joystick at tutorial step 5 advances to step 6.
				if (GameHandler.Instance.tCount == 5 && !Controller.Instance.IsTutorialComplete())
				{
					GameHandler.Instance.tCount = 6;
					Controller.Instance.SetToAnimation(GameHandler.Instance.tCount);
				}
			}
			
			// Resume button is pressed
			if(Resume.GetScreenRect().Contains(Input.mousePosition) && Resume.gameObject.activeInHierarchy)
			{
				// During the tutorial, resume is accepted only at step 2, the step set by the
				// tutorial pause.
				if(Controller.Instance.IsTutorialComplete() || GameHandler.Instance.tCount == 2)
				{
					HidePauseScreen();
					ShowHUD();
					
					// Only the auto-pause state 5 is reset to 1; other states are kept.
					if(Controller.Instance.defaultTaskon == 5)
					{
						Controller.Instance.defaultTaskon = 1;
					}	
					
					if(Controller.Instance.IsTutorialComplete())
					{
						Time.timeScale = 1;
					}
					else
					{
						GameHandler.Instance.tCount = 3;
						Controller.Instance.SetToAnimation(GameHandler.Instance.tCount);
					}				
				}	
			}
			
			// Home button in Paused Screen
			if(HomePause.GetScreenRect().Contains(Input.mousePosition) && HomePause.gameObject.activeInHierarchy)
			{
				// Home and Restart act only after the tutorial; timeScale is reset to 1 first,
				// because a paused scale of 0 would carry into the loaded scene.
				if(Controller.Instance.IsTutorialComplete())
				{
					Time.timeScale = 1;
					Application.LoadLevel("MenuPage");
				}
			}
			
			//  restart button is pressed
			if(Restart.GetScreenRect().Contains(Input.mousePosition) && Restart.gameObject.activeInHierarchy)
			{
				if(Controller.Instance.IsTutorialComplete())
				{
					Time.timeScale = 1;
					HidePauseScreen();
					Application.LoadLevel (Application.loadedLevel);
				}
			}
		}
	}
	
	// make false to Pause Screen gui objects
	void HidePauseScreen()
	{
		Title.gameObject.SetActive(false);
		Resume.gameObject.SetActive(false);
		Restart.gameObject.SetActive(false);
		HomePause.gameObject.SetActive(false);
		PauseBoard.gameObject.SetActive(false);
	}
	
	// make true to Pause Screen gui objects
	void ShowPauseScreen()
	{
		Title.gameObject.SetActive(true);
		Resume.gameObject.SetActive(true);
		Restart.gameObject.SetActive(true);
		HomePause.gameObject.SetActive(true);
		PauseBoard.gameObject.SetActive(true);
	}
	
	// False for the HUD gui objects.
	void HideHUD()
	{
		JoyStickBG.enabled = false;
		JoyStic.enabled = false;
		JumpButton.enabled = false;
	}
	
	// True for the HUD gui objects.
	void ShowHUD()
	{
		JoyStickBG.enabled = true;
		JoyStic.enabled = true;
		JumpButton.enabled = true;
	}
	
	// For texture resizing
	void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{	
		// Example: a 72x72 texture on a 1920x1080 screen gets 1920*72/1280 = 108 by 1080*72/800 =
		// 97.2 pixels, starting at zero offset from the transform position.
		guitextureName.pixelInset = new Rect(0f,
		                                     0f,
		                                     Screen.width * (textureWidth / buildTexPageWidth),
		                                     Screen.height * (textureHeight / buildTexPageHeight));
	}
}
