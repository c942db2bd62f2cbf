/*
 * Plays a flip-book animation. A coroutine puts each texture in _texture on the target renderer's
 * material in turn, waits _delay seconds between frames, and restarts after the last frame when
 * loopAnim is set.
 */
using UnityEngine;
using System.Collections;

public class ParticleTexture : MonoBehaviour {
	
	public Texture[] _texture ;
	public GameObject _target;
	
	
	Renderer _rend;
	
	public float _delay;
	public bool loopAnim;
	
	// Use this for initialization
	void Start () {
		
		// _target must carry a Renderer, or the coroutine fails on its first assignment.
		_rend = _target.GetComponent<Renderer> ();
		StartCoroutine (ChangeTexture());
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	IEnumerator ChangeTexture(){
		
		for (int i = 0; i < _texture.Length; i++) {
			_rend.material.mainTexture  = _texture[i];
			yield return new WaitForSeconds(_delay);
		}
		
		
		if (loopAnim == true) {
			StartCoroutine("ChangeTexture");
		}
		
		
	}
}
