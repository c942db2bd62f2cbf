using UnityEngine;

/// <summary>
/// The script of "LoadingScene": it loads the level that the level select stored.
/// </summary>
public class LoadingPage : MonoBehaviour {

	public static bool intoGame;

	void Start () {
		Application.LoadLevel(StaticVariables._loadScene);
	}
}
