/*
 * Moves a group of small fish back and forth between two points, using iTween completion
 * callbacks. When a collider tagged Player enters the group's trigger, the tweens stop and each
 * fish is scattered by a random offset. Every frame, the group checks whether all of its fish have
 * their renderers disabled. If so, it shows them again once the shark is at least 15 units away,
 * and restarts the patrol. _fishes, _iniPosiVector and _visibleFish share one index per child, in
 * transform order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;




public class FishGroupMovement : MonoBehaviour {
	
	public Transform _iniPosi, _endPosi ,_presentPosi;
    private Transform[] _children;
    
    public float _speed;
    /// <summary>
    /// Blocks new trigger reactions while RandomDirection is running.
    /// </summary>
    public bool _sharkAttack;
    public bool _zDepth;
	
	private Vector2 _rdmPosi;
	
	public SkinnedMeshRenderer[] _visibleFish;
	
	private List<GameObject>_fishes = new List<GameObject>();
	
	public Vector3[] _iniPosiVector ;
	public GameObject _playShark;
	
	
	// Use this for initialization
	void Start () 
    {
		int totalChild = transform.childCount;
		// Sized from childCount before SmallFishCount fills it, so each child needs a
		// SkinnedMeshRenderer somewhere in its hierarchy; CheckFishes reads every entry.
		_visibleFish = new SkinnedMeshRenderer[totalChild];
		SmallFishCount(); 	
		IniPosi ();
	}
	
	// Update is called once per frame
	void Update () 
    {
		CheckFishes();
    }
		    
    /// <summary>
    /// One leg of the patrol. The fish turn to face _endPosi over 1.5 s while the group moves there
    /// at _speed. When it arrives, EndPosi is called, which sends the group back. The two legs call
    /// each other forever.
    /// </summary>
    void IniPosi()
	{
	   	foreach (Transform child in transform ) 
		{
			iTween.LookTo (child.gameObject, iTween.Hash ("looktarget", _endPosi.position, "time", 1.5, "easetype", iTween.EaseType.easeInOutSine));  
		}
		
		if(!_zDepth)
		{		
			iTween.MoveTo (gameObject, iTween.Hash ("name", "IniPosi", "position", new Vector3( _endPosi.position.x, _endPosi.position.y, _endPosi.position.z), "speed", _speed, "delay", 0,  "easetype", iTween.EaseType.easeInOutSine, "OnComplete", "EndPosi", "OnCompleteTarget", gameObject));      
		}
		else
		{
			iTween.MoveTo (gameObject, iTween.Hash ("name", "IniPosi", "position", new Vector3( _endPosi.position.x, _endPosi.position.y, _endPosi.position.z), "speed", _speed, "delay", 0,  "easetype", iTween.EaseType.easeInOutSine, "OnComplete", "EndPosi", "OnCompleteTarget", gameObject));      
		}
		
	}
	
		
	/// <summary>
	/// The return leg, which faces and moves toward _iniPosi, then calls IniPosi.
	/// </summary>
	void EndPosi()
	{
	  foreach (Transform child in transform ) 
		{
			iTween.LookTo(child.gameObject, iTween.Hash("looktarget", _iniPosi.position, "time", 1.5,  "easetype", iTween.EaseType.easeInOutSine));  
		}
		
		if(!_zDepth)
		{	
			iTween.MoveTo (gameObject, iTween.Hash ("name", "EndPosi", "position", new Vector3( _iniPosi.position.x, _iniPosi.position.y, _iniPosi.position.z), "speed", _speed, "delay", 0,  "easetype", iTween.EaseType.easeInOutSine, "OnComplete", "IniPosi", "OnCompleteTarget", gameObject));      
		}
		else
		{
			iTween.MoveTo (gameObject, iTween.Hash ("name", "EndPosi", "position", new Vector3( _iniPosi.position.x, _iniPosi.position.y, _iniPosi.position.z), "speed", _speed, "delay", 0,  "easetype", iTween.EaseType.easeInOutSine, "OnComplete", "IniPosi", "OnCompleteTarget", gameObject));      
		}
		
	}
	
	void RandomDirection()
	{
		_sharkAttack = true;
	  	foreach (Transform child in transform ) 
		{
			_rdmPosi = new Vector2(UnityEngine.Random.Range(-5f, 5f),UnityEngine.Random.Range(-5f, 5f)); // random position each side
			print("Random: " + _rdmPosi);
			// For example, with _rdmPosi (3, -2) the fish turns toward a point 3 units right of
			// and 2 units below its world position.
			Vector3 _directionPos = new Vector3(child.gameObject.transform.position.x  + _rdmPosi.x, child.gameObject.transform.position.y  + _rdmPosi.y, child.gameObject.transform.position.z);
			
			iTween.LookTo (child.gameObject, iTween.Hash ("looktarget", _directionPos , "time", 0.5,  "easetype", iTween.EaseType.easeInOutSine));  
						
			// The offset is applied in local space: the random x value goes on local z, and y goes
			// on local y.
			iTween.MoveAdd(child.gameObject, iTween.Hash("z", _rdmPosi.x, "y", _rdmPosi.y, "speed", _speed, "delay", 0,  "easetype", iTween.EaseType.easeInOutSine, "islocal", true));      
		}
		
		// This speed applies to every later patrol leg.
		_speed = 4;	// slow speed
		_sharkAttack = false;
	}
	
	void SmallFishCount() // count small fish and record their initial position
	{
		foreach (Transform child in transform ) 
		{
			_fishes.Add(child.gameObject);
		}
		_iniPosiVector = new Vector3[_fishes.Count];
		for(int i=0; i < _fishes.Count; i++)
		{
			_iniPosiVector[i] = new Vector3(_fishes[i].gameObject.transform.localPosition.x,_fishes[i].gameObject.transform.localPosition.y,_fishes[i].gameObject.transform.localPosition.z);
			_visibleFish[i] = _fishes[i].gameObject.GetComponentInChildren(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		}
	}
	
	void CheckFishes()	// check if all fishes are inside shark (not displayed), if so, bring them back. 
	{
		int _invisible = 0;
		
		// The group counts as hidden only when every fish's renderer is disabled.
		for(int i = 0; i < _fishes.Count; i++)
		{
			if(_visibleFish[i].enabled == false)
			{
				_invisible +=1;
			}
		}
		
		if(_invisible == _fishes.Count)
		{
			// While all fish stay hidden, this runs every frame, and each call restarts IniPosi.
			BackInGame();
		}
	
	}
	
	void GatherBack() // small fish set back to its init. position
	{
		int _fishCount=0;
		foreach ( Transform child in transform) 
			{
				// This is a single Lerp step. At 60 fps the factor is about 0.033, so each fish
				// moves roughly 3% of the way back to its recorded local position.
				child.transform.localPosition = Vector3.Lerp(child.transform.localPosition, new Vector3(_iniPosiVector[_fishCount].x, _iniPosiVector[_fishCount].y, _iniPosiVector[_fishCount].z), Time.deltaTime * 2);	
				_fishCount +=1;
			}
		
		Invoke("IniPosi", 2);
	}
	
	void BackInGame() // The small fishes will be back on the map if the distance from shark to fish group is at least 15 units.
	{
		float _dist = (_playShark.transform.position - gameObject.transform.position).magnitude;
		
		// If the shark is closer than 15 units, the fish stay hidden, but the patrol still
		// restarts below.
		if(_dist >= 15f)
		{
			for(int i = 0; i < _fishes.Count; i++)
			{
				_visibleFish[i].enabled = true;
			}
		}
		
		IniPosi();
	}
	
	void OnTriggerEnter(Collider sharkAttack)
	{
		// Only the Player tag triggers a scatter, and not while a scatter is running.
		if(sharkAttack.gameObject.tag == "Player" && !_sharkAttack)
		{
			iTween.Stop(gameObject);
			iTween.Stop(gameObject);
			RandomDirection();
		}
	}
}
