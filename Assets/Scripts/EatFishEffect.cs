/*
 * Handles fish contacts. Touching a visible SmallFish restores 30 health through GameManagerUW and
 * starts the shark's kill effect, and leaving any SmallFish calls StopKillFish two seconds later.
 */
using UnityEngine;

public class EatFishEffect : MonoBehaviour {


	public SharkController _sharkCall;

	private GameObject _fishEat;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void OnTriggerEnter(Collider _eatFish){

		// Fish whose SkinnedMeshRenderer is disabled, as GameManagerUW.ScoreCount leaves them, are
		// ignored.
		if(_eatFish.gameObject.tag == "SmallFish" && _eatFish.gameObject.GetComponent<SkinnedMeshRenderer>().enabled == true){

			GameManagerUW._gameMgrUW.FishEaten(30);
			_sharkCall.KillFishEffect (_eatFish.gameObject);
			
		}

	}


	void OnTriggerExit(Collider _eatFish){

		if (_eatFish.gameObject.tag == "SmallFish") {

			_fishEat = _eatFish.gameObject;
			Invoke("Bleeding",2.0f);
		}

	}

	
	void Bleeding(){
		print ("IN BLEEDING");
		_sharkCall.StopKillFish ();
	}

	void EatingFish(){

	}

}
