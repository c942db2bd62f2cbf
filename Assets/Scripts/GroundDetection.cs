/*
 * Relays trigger contacts with objects tagged Ground to the SharkController. Entering, and each
 * physics step while overlapping, call GroundCollision; leaving calls GroundCollisonExit.
 */
using UnityEngine;

public class GroundDetection : MonoBehaviour {

	public SharkController _sharkScript;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter(Collider _hitGround){

		if(_hitGround.gameObject.tag == "Ground"){
		
			print("hit ground");

			_sharkScript.GroundCollision();
		}

	}

	void OnTriggerStay(Collider _hitGround){
		
		if(_hitGround.gameObject.tag == "Ground"){
			
			print("hit ground");

		_sharkScript.GroundCollision();
		}
		
	}

	void OnTriggerExit(Collider _hitGroundExit){
		
		if(_hitGroundExit.gameObject.tag == "Ground"){
			
			print("exit ground");

			_sharkScript.GroundCollisonExit();
		}	
	}
}
