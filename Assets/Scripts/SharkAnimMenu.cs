/*
 * Moves this object back and forth between two transforms forever with iTween: each leg turns it
 * to face its destination over 1.5 seconds, moves at _speed, and on completion calls the other
 * method, so IniPosi and EndPosi keep alternating as each other's callbacks.
 */
using UnityEngine;

public class SharkAnimMenu : MonoBehaviour {

public Transform _iniPosi;
public Transform _endPosi;
public float _speed;
public bool _zDepth;

	void Start () {
		IniPosi();
	}
	
	/// <summary>
	/// Leg toward _endPosi, first started by Start; when _zDepth is set the hash also passes the z
	/// target on its own key.
	/// </summary>
	void IniPosi(){
		if(!_zDepth){
			iTween.LookTo(gameObject,iTween.Hash("looktarget",_endPosi.position,"time",1.5,"easetype",iTween.EaseType.easeInOutSine));
			iTween.MoveTo(gameObject, iTween.Hash("name","IniPosi", "position",new Vector3(_endPosi.position.x, _endPosi.position.y, _endPosi.position.z), "speed", _speed,"delay",0, "easetype",iTween.EaseType.easeInOutSine, "OnComplete", "EndPosi", "OnCompleteTarget", gameObject));
		}else{
			iTween.LookTo(gameObject,iTween.Hash("looktarget",_endPosi.position,"time",1.5,"easetype",iTween.EaseType.easeInOutSine));
			iTween.MoveTo(gameObject, iTween.Hash("name","IniPosi", "position",new Vector3(_endPosi.position.x, _endPosi.position.y, _endPosi.position.z), "z", _endPosi.position.z, "speed", _speed,"delay",0, "easetype",iTween.EaseType.easeInOutSine, "OnComplete", "EndPosi", "OnCompleteTarget", gameObject));
		}
	}
	
	/// <summary>
	/// Return leg toward _iniPosi whose completion calls IniPosi again, closing the loop; both
	/// positions are read anew on every leg, so moving either transform changes the path.
	/// </summary>
	void EndPosi(){
		if(!_zDepth){
			iTween.LookTo(gameObject,iTween.Hash("looktarget",_iniPosi.position,"time",1.5,"easetype",iTween.EaseType.easeInOutSine));
			iTween.MoveTo(gameObject, iTween.Hash("name","EndPosi", "position",new Vector3(_iniPosi.position.x, _iniPosi.position.y, _iniPosi.position.z), "speed", _speed,"delay",0, "easetype",iTween.EaseType.easeInOutSine, "OnComplete", "IniPosi", "OnCompleteTarget", gameObject));
		}else{
			iTween.LookTo(gameObject,iTween.Hash("looktarget",_iniPosi.position,"time",1.5,"easetype",iTween.EaseType.easeInOutSine));
			iTween.MoveTo(gameObject, iTween.Hash("name","EndPosi", "position",new Vector3(_iniPosi.position.x, _iniPosi.position.y, _iniPosi.position.z), "speed", _speed,"delay",0, "easetype",iTween.EaseType.easeInOutSine, "OnComplete", "IniPosi", "OnCompleteTarget", gameObject));
		}
	}
}
