/*
 * Makes the camera follow the object tagged PlayerBody, found at Start, smoothing x every frame
 * and y only while the target is at or above _groundLimit; NoPlayer clears the target so following
 * stops.
 */
using System;
using UnityEngine;

[Serializable]
public class SideScrollCam : MonoBehaviour
{
	public Transform target;

	public float smoothTime = 0.3f;

	public Transform _surfaceLimit;

	public Transform _groundLimit;

	private Transform thisTransform;

	/// <summary>
	/// Per-axis SmoothDamp velocity, carried between frames.
	/// </summary>
	private Vector2 velocity;

	public virtual void Start()
	{
		target = GameObject.FindGameObjectWithTag("PlayerBody").transform;
		thisTransform = transform;
	}
	public virtual void Update()
	{
		if (target != null)
		{
			Vector3 position = thisTransform.position;
			position.x = Mathf.SmoothDamp(position.x, target.position.x, ref velocity.x, smoothTime);
			thisTransform.position = position;
			if (target.position.y >= _groundLimit.position.y)
			{
				position = thisTransform.position;
				position.y = Mathf.SmoothDamp(position.y, target.position.y, ref velocity.y, smoothTime);
				thisTransform.position = position;
			}

		}

		// Runs even without a target: any camera height above -0.03 is reset to a fixed y.
		if (transform.position.y > -0.03f)
			transform.position = new Vector3(transform.position.x, 0.007565975f, transform.position.z);

	}
	public virtual void NoPlayer()
	{
		target = null;
	}
	public virtual void Main()
	{
	}
}
