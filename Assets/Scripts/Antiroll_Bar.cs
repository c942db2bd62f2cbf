using System;
using UnityEngine;
using Boo.Lang.Runtime;

/// <summary>
/// Resists body roll on one axle by pushing the compressed side's wheel position up and the
/// extended side's wheel position down. The Rigidbody is expected on this same object.
/// </summary>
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
		wheelHit = default(WheelHit);
		float num = 1f;
		float num2 = 1f;
		// The travel ratio is 0 at full compression and 1 at full extension. A wheel in the air
		// keeps the default of 1, which is treated as fully extended.
		bool groundHit = WheelL.GetGroundHit(out wheelHit);
		if (groundHit)
			num = (-WheelL.transform.InverseTransformPoint(wheelHit.point).y - WheelL.radius) / WheelL.suspensionDistance;

		bool groundHit2 = WheelR.GetGroundHit(out wheelHit);
		if (groundHit2)
			num2 = (-WheelR.transform.InverseTransformPoint(wheelHit.point).y - WheelR.radius) / WheelR.suspensionDistance;

		// For example, if the left wheel is at 0.2 and the right at 0.8, with AntiRoll 5000 this
		// gives -3000. The left wheel is pushed up and the right pushed down.
		float num3 = (num - num2) * AntiRoll;
		if (groundHit)
			rigidbody.AddForceAtPosition(WheelL.transform.up * -num3, WheelL.transform.position);

		if (groundHit2)
			rigidbody.AddForceAtPosition(WheelR.transform.up * num3, WheelR.transform.position);

	}
	public virtual void Main()
	{
	}
}
