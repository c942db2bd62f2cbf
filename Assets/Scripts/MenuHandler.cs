using UnityEngine;

/// <summary>
/// Home menu. It counts each load of the menu in "SceneLoadCount", which PopUpHandler reads.
/// </summary>
public class MenuHandler : MonoBehaviour {

	public enum MenuPages { MenuPage_Home }

	private static MenuHandler _instance;
	public static MenuHandler Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<MenuHandler>();
			}
			return _instance;
		}
	}

	public MenuPages mCurrentPage = MenuPages.MenuPage_Home;

	void Awake () {
		PlayerPrefs.SetInt("SceneLoadCount", PlayerPrefs.GetInt("SceneLoadCount") + 1);
	}
}
