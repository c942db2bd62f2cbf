/*
 * Eases this object's position each frame toward _targetPosi, covering a fraction of the remaining
 * distance equal to the frame time. The GoTo methods only swap the target among the menu, store
 * and theme anchors, so moves blend smoothly even when retargeted mid-way.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour {

	public static CameraEffect _camPathControl;

	public Transform _initialPosi,_storePosi,_themePosi, _targetPosi;


	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		_targetPosi = _initialPosi;
		_camPathControl = this;
	}
	
	// Update is called once per frame
	void Update () {

		transform.position = Vector3.Lerp(transform.position,_targetPosi.position, Time.deltaTime * 1);

		}

	public void GoToStore(){
		_targetPosi = _storePosi;
	}

	public void GoToTheme(){
		_targetPosi = _themePosi;
	}

	public void GoToMenuFromTheme(){
		_targetPosi = _initialPosi;
	}

	public void GoToMenuFromStore(){
		_targetPosi = _initialPosi;
	}
}
