/*
 * Task dialog that closes itself when its OK button is clicked; while the tutorial is unfinished,
 * each enable also starts the button's animation and shows the press-OK prompt.
 */
using UnityEngine;

public class TaskPage : MonoBehaviour {

	[SerializeField]
private GameObject g_Btn_ok, g_pressOk;


void OnEnable(){
	if(!IsTutorialComplete()){
	
	g_Btn_ok.GetComponent<Animation>().enabled=true;
		g_pressOk.SetActive(true);
	}
}
void Update(){
    if(Input.GetMouseButtonDown(0)) {
			InputHandler(Input.mousePosition);
		}	
}
void InputHandler(Vector2 position) 
	{
		if(g_Btn_ok.guiTexture.GetScreenRect().Contains(position))
		{
			
			OnButtonClick(g_Btn_ok);
			pressOk();
			
		}
	}
	
	bool IsTutorialComplete(){
		// A missing tutorialIndex key reads as 0, so the tutorial counts as unfinished.
		if(PlayerPrefs.GetInt("tutorialIndex")==0){
			return false;
		}else{
			return true;
		}
	}
	void pressOk(){
		transform.gameObject.SetActive(false);
	}
	void OnButtonClick(GameObject btnClick) {
		if(!btnClick.GetComponent<ButtonScalingAnimation>())
			btnClick.AddComponent<ButtonScalingAnimation>();
		btnClick.GetComponent<ButtonScalingAnimation>().OnButtonClick();
	}
}
