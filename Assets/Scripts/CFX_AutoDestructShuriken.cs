using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {

	public bool OnlyDeactivate;
	
	void OnEnable() 
	{
		StartCoroutine("CheckIfAlive");
		
	}

    IEnumerator CheckIfAlive ()
    {   
		while(true) {
        yield return new WaitForSeconds(0.5f);
        if(!particleSystem.IsAlive(true)) 
        {
			if(OnlyDeactivate)
            #if UNITY_3_5
            	this.gameObject.SetActiveRecursively(false);
			else
				GameObject.Destroy(this.gameObject);
			#else
				gameObject.SetActive(false);
			else
				GameObject.Destroy(this.gameObject);
			#endif
			break;
        }
		}
    }
}
