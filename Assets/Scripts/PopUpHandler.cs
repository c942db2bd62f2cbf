/*
 * On the home menu page, shows at most one of two randomly chosen popups when the PlayerPrefs
 * SceneLoadCount is a nonzero even number, and records the choice in PlayerPrefs and the static
 * popupON.
 */
using UnityEngine;

public class PopUpHandler : MonoBehaviour
{
	
	public GameObject RateUsPopUp;
	public GameObject UnlockSharksPopUp;
	
	public static int popupON = 0;
	
	// Use this for initialization
	void Start ()
	{
		RateUsPopUp.gameObject.SetActive(false);
		UnlockSharksPopUp.gameObject.SetActive(false);
		
		if (MenuHandler.Instance.mCurrentPage == MenuHandler.MenuPages.MenuPage_Home)
		{
			int sCount = PlayerPrefs.GetInt("SceneLoadCount");
			
			// Example: a count of 2 or 4 triggers a popup and resets the count to 0, while a count
			// of 0 does nothing.
			if(sCount%2 == 0 && sCount != 0)
			{
				print("Scene count" + sCount);
				RanndomisePopUps();
				
				PlayerPrefs.SetInt("SceneLoadCount", 0);
			}
			else if(sCount%2 != 0)
			{
				popupON = 0;
			}
		}
	}	
	
	void RanndomisePopUps()
	{	
		// Integer Range excludes the upper bound, so this yields 1 or 2.
		int ranIndex = UnityEngine.Random.Range(1,3);
		
		switch(ranIndex)
		{
		case 1:
			
			if(PlayerPrefs.GetInt("RateUsDone") == 1)
			{
				return;
			}
			RateUsPopUp.gameObject.SetActive(true);
			PlayerPrefs.SetInt("RatePopup", 1);				
			
			popupON = 1;
			break;
			
		case 2:
			
			if (PlayerPrefs.GetInt("CrocUStatus5") == 1)
			{
				return;
			}
			UnlockSharksPopUp.gameObject.SetActive(true);
			PlayerPrefs.SetInt("SharkLevelPopup", 1);
			
			popupON = 1;			
			break;		
		}
	}
}
