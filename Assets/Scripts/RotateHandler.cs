using UnityEngine;

public class RotateHandler : MonoBehaviour
{
	
	int cIndex;
	bool isChange;
	public float rSpeed;
	
	// Use this for initialization
	void Start ()
	{
		// 250 calls at 0.01 s flip direction about every 2.5 s. Rotation is per frame, so speed
		// follows frame rate.
		InvokeRepeating("ChangeToBool", 0.1f, 0.01f);
	}
	
	void ChangeToBool()
	{
		cIndex ++;
		
		if(cIndex%250 == 0)
		{
			cIndex = 0;
			isChange = !isChange;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isChange)
		{
			transform.Rotate(0, 1*rSpeed, 0);
		}
		else
		{
			transform.Rotate(0, -1*rSpeed, 0);
		}
	}
}
