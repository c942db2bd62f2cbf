/*
 * Makes an enemy react when the player enters its trigger. It plays a scream chosen by its tag
 * plus a blood sound, shows "+100", reports the kill to Controller and plays blood particles. It
 * then removes itself 0.1 s later.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
public ParticleSystem  EnemyBlood1;
	public ParticleSystem  EnemyBlood2;
 	 GUIText ScorePop;

	void  Start ()
	{
		EnemyBlood1 = GameObject.Find("BloodParticle").particleSystem;
		 
		ScorePop = GameObject.Find("ScorePop").guiText;
 		 
		}

	void  Update ()
	{
 		if(transform.rotation.z >= 20 )
        {
         transform.localRotation=Quaternion.Euler(0,0,0);
		}
 	}
	void  OnTriggerEnter ( Collider ColObj  )
	{
		if(ColObj.gameObject.tag =="Player")
		{
		switch(gameObject.tag)
		{
			case "EnemyMale":
				AudioSource.PlayClipAtPoint(Resources.Load("GuyScream") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			break;
			case "EnemyFeMale":
				AudioSource.PlayClipAtPoint(Resources.Load("GirlScream") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			break;
		}
		AudioSource.PlayClipAtPoint(Resources.Load("BLOOD SPLASH") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
		ScorePop.text="+100";
		Controller.Instance.EnemyKill();
		// The 100 points and the finished-target count are added in DestroyMe, when the object is
		// removed.
		Invoke("DestroyMe",.1f);
		EnemyBlood1.Play();	
		}
	}
	void  DestroyMe ()
	{
		Destroy( gameObject);
		PlayerPrefs.SetInt("LevelScore", PlayerPrefs.GetInt("LevelScore") + 100);
		GameManager.TargetsFinished ++;
 	}
}
