/*
 * Slides the in-game task panel between a shown and a hidden position and keeps its counters
 * current. Update polls Controller.Instance.defaultTaskon as a signal: 1 opens the panel and
 * becomes 100, 101 closes it and becomes 3, which OnAnimationComplete then turns into 4. Clicks on
 * the arrow button toggle the panel, but only while no tween is running and once the tutorial is
 * done or at tutorial step 3.
 */
using UnityEngine;

public class TaskInGamePage : MonoBehaviour {

	private static TaskInGamePage _instance ;
	public static TaskInGamePage Instance{
		get{
			if(_instance==null) {
				_instance=  FindObjectOfType<TaskInGamePage>();
			}
			return _instance;
		}
	}

	public GameObject g_Btn_Arrow;
	[SerializeField]
	private Texture2D[] g_Arrow;
	
	private int taskCount;
	private bool isRunning;

	// Update is called once per frame
	void Update () {
		if(Controller.Instance.defaultTaskon==1)
		{
			ShowTask();		
			Controller.Instance.defaultTaskon=100;
		}
		if(Controller.Instance.defaultTaskon==101)
		{
			HideTask();			
			Controller.Instance.defaultTaskon=3;
		}
		if(Input.GetMouseButtonDown(0)) {
			InputHandler(Input.mousePosition);
		}	
		// While the panel is shown, writes progress and goal text for each category whose goal is
		// not zero.
		if(taskCount==1){
			if(TaskHandler.Instance.mFrist!=0){
			GameManager.Instance.UIGUIText[0].text=TaskHandler.Instance.mtFrist + " / " + TaskHandler.Instance.mFrist;
			}
			if(TaskHandler.Instance.mSecond!=0){
			GameManager.Instance.UIGUIText[1].text=TaskHandler.Instance.mtSecond + " / " + TaskHandler.Instance.mSecond;
			}
			if(TaskHandler.Instance.mThird!=0){
			GameManager.Instance.UIGUIText[2].text=TaskHandler.Instance.mtThird + " / " + TaskHandler.Instance.mThird;
			}
			if(TaskHandler.Instance.mFourth!=0){
			GameManager.Instance.UIGUIText[3].text=TaskHandler.Instance.mtFourth + " / " + TaskHandler.Instance.mFourth;
			}
		}
	}

	void InputHandler(Vector2 position) 
	{
		if(!isRunning){
			if(g_Btn_Arrow.guiTexture.GetScreenRect().Contains(position))
			{
				if(Controller.Instance.IsTutorialComplete() || GameHandler.Instance.tCount==3){
				OnButtonClick(g_Btn_Arrow);
				if(taskCount == 0) { 
					ShowTask();
				} else { 
					HideTask();
				}			
				}
			}
		}
	}


	void ShowTask() 
	{
		Controller.Instance.defaultTaskon=100;
		// isRunning blocks further clicks until the tween's OnAnimationComplete callback clears
		// it.
		isRunning = true;
		taskCount = 1;
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(.3f,.77f,0f), "time",.5f, "delay",.1f, "easetype",iTween.EaseType.easeOutBack,"oncomplete","OnAnimationComplete", "oncompletetarget",this.gameObject));
	}

	void HideTask() 
	{	
		isRunning = true;
		taskCount = 0;	
		Controller.Instance.defaultTaskon=0;		
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(.3f,.99f,0f), "time",.5f, "delay",.1f, "easetype",iTween.EaseType.easeOutBack,"oncomplete","OnAnimationComplete", "oncompletetarget",this.gameObject));
		// While the tutorial is unfinished, closing the panel moves the tutorial on to step 4.
		if(!Controller.Instance.IsTutorialComplete()){
		GameHandler.Instance.tCount=4;
		Controller.Instance.SetToAnimation(GameHandler.Instance.tCount);
		}	
	}

	void OnAnimationComplete() 
	{
		// taskCount indexes the arrow sprites, so g_Arrow needs entry 0 for the hidden state and 1
		// for the shown state.
		g_Btn_Arrow.guiTexture.texture = g_Arrow[taskCount];
		isRunning = false;	
		if(Controller.Instance.defaultTaskon==3)
		Controller.Instance.defaultTaskon=4;
	}

	/// <summary>
	/// Adds the scaling component on the first click and reuses it afterwards.
	/// </summary>
	void OnButtonClick(GameObject btnClick) {
		if(!btnClick.GetComponent<ButtonScalingAnimation>())
			btnClick.AddComponent<ButtonScalingAnimation>();
		btnClick.GetComponent<ButtonScalingAnimation>().OnButtonClick();
	}
}
