/*
 * Plays a frame-by-frame bubble animation on _target's GUITexture. Looping instances start by
 * themselves. Each touch that begins moves _target to the touch point and starts its animation
 * once.
 */
using UnityEngine;
using System.Collections;

public class GuiTextureAnimation : MonoBehaviour {
	
	public GameObject	_target;
	
	public Texture[] bubbleBlast;
	public float delay = .1f;
	
	public bool isLoopAnimation;
	
	// Use this for initialization
	void Start () {
		
		if (isLoopAnimation)
			SplashNow();
		
	
	}
	
	public void SplashNow()
	{
		if(!isLoopAnimation)
		{
			Rect pixelInset = guiTexture.pixelInset;
			// Centres the inset on the object's position, so the splash appears around the touch
			// point.
			pixelInset.x = -(pixelInset.width/2);
			pixelInset.y = -(pixelInset.height/2);
			guiTexture.pixelInset = pixelInset;
		}
		
		StartCoroutine(ChangeTexture());		
	}
	
	void Update()
	{
	 	int i = 0;
		while (i < Input.touchCount) 
		{
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Began) {
			
	            Vector2 v = (Vector2)Camera.main.ScreenToViewportPoint(t.position);
	            // GUITexture positions are in viewport space (0 to 1), so the touch is converted
	            // to viewport coordinates first.
	            _target.transform.position = new Vector3(v.x,v.y,20);
	            _target.GetComponent<GuiTextureAnimation>().SplashNow();
		    }   
		    i++; 
		}
	}
	
	IEnumerator ChangeTexture()
	{
		int i=0;
		while (i < bubbleBlast.Length)
		{
			// Each frame stays for delay seconds; for example, 8 frames at 0.1 s last 0.8 s. Every
			// touch starts another coroutine, so several can run at once.
			_target.guiTexture.texture = bubbleBlast[i];
			yield return new WaitForSeconds(delay);
			i++;
		}
		
		if (isLoopAnimation)
			StartCoroutine(ChangeTexture());
	}
}
