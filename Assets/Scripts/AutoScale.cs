using UnityEngine;

/// <summary>
/// Applies the screen-based scale once at startup; later screen size changes are not followed.
/// </summary>
public class AutoScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.localScale =	ScaleController.setGameObjectScale(transform);
	}
}
