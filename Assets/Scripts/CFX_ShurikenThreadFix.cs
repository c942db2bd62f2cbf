using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {
	
	/*
	 *	Fixes an issue with ShurikenThread where particles do not behave correctly in the first frames
	 *  NOTE: CFX subsystems should work fine without this component, but in some cases they might not work, f.e. when the effect is scripted to be used more than once per second
	 */

	private ParticleSystem[] systems;
	
	void OnEnable() 
	{
		// Gathered on every enable, so children added since the last enable are included.
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems) 
		{
			// Emission stays off for one frame. WaitFrame then turns it back on and restarts each
			// system along with its children.
			ps.enableEmission=false;
		}
		
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame()
	{
		yield return null; //Wait a frame
		foreach(ParticleSystem ps in systems) 
		{
			ps.enableEmission=true;
			ps.Play(true);
		}
	}
}
