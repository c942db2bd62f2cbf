/*
 * Acts as an anti-roll bar: each physics step it measures each wheel's suspension extension and
 * pushes the two wheel points on this object's rigidbody in opposite directions by the difference
 * times AntiRoll.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Antiroll_Bar : MonoBehaviour
{

	public WheelCollider WheelL;

	public WheelCollider WheelR;

	public float AntiRoll = 5000f;

	public virtual void Update()
	{
	}
	public virtual void FixedUpdate()
	{
		WheelHit wheelHit;
		float travelL = 1f;
		float travelR = 1f;
		bool groundedL = WheelL.GetGroundHit(out wheelHit);
		if (groundedL)
			travelL = (-WheelL.transform.InverseTransformPoint(wheelHit.point).y - WheelL.radius) / WheelL.suspensionDistance;

		bool groundedR = WheelR.GetGroundHit(out wheelHit);
		if (groundedR)
			travelR = (-WheelR.transform.InverseTransformPoint(wheelHit.point).y - WheelR.radius) / WheelR.suspensionDistance;

		// Example: travelL 0.2 and travelR 0.6 give -2000, pushing the left wheel up and the right
		// wheel down by 2000.
		float antiRollForce = (travelL - travelR) * AntiRoll;
		if (groundedL)
			rigidbody.AddForceAtPosition(WheelL.transform.up * -antiRollForce, WheelL.transform.position);

		if (groundedR)
			rigidbody.AddForceAtPosition(WheelR.transform.up * antiRollForce, WheelR.transform.position);

	}
	public virtual void Main()
	{
	}
}
