/*
 * Exercises three engine scripts in scenes built in code: an anti-roll bar on a two-wheel body, a
 * side-scrolling camera following a tagged player, and a spherical pull acting on bodies, cloths
 * and a particle emitter. Each test sets up objects and fields, advances time with Frame or Run or
 * sends contact messages, and then checks velocities and positions against expected numbers.
 */
using UnityEngine;
using Xunit;

// The scripts made from UnityScript: the anti-roll bar, the side-scroll camera and the spherical force.
public class UnityScriptTests : SceneTest
{
	static WheelCollider Wheel(GameObject body, float x)
	{
		// Each wheel is a child of the body, offset along x only, so the left and right wheels sit
		// either side of the body's roll axis.
		WheelCollider wheel = new GameObject("Wheel").AddComponent<WheelCollider>();
		wheel.transform.parent = body.transform;
		wheel.transform.localPosition = new Vector3(x, 0, 0);
		return wheel;
	}
	// The ground contact at a travel of 0 (compressed) to 1 (extended).
	static void Ground(WheelCollider wheel, float travel)
	{
		// The hit point lies below the wheel centre by the radius plus that fraction of the
		// suspension distance, so a travel of .2 reads as more compressed than .8.
		wheel.contact = new WheelHit { point = wheel.transform.position - wheel.transform.up * (wheel.radius + travel * wheel.suspensionDistance) };
	}

	[Fact]
	public void TheAntiRollBarPushesTheCompressedWheelUpAndTheExtendedOneDown()
	{
		GameObject car = new GameObject("Car");
		Rigidbody body = car.AddComponent<Rigidbody>();
		Antiroll_Bar bar = car.AddComponent<Antiroll_Bar>();
		bar.WheelL = Wheel(car, -1);
		bar.WheelR = Wheel(car, 1);
		// The left wheel is more compressed than the right by .6 of the suspension distance.
		Ground(bar.WheelL, .2f);
		Ground(bar.WheelR, .8f);
		EngineHost.Frame();
		// With both wheels grounded, the pushes cancel in the linear velocity and only add roll
		// about z.
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.Equal(-2 * 3000 * .02f, body.angularVelocity.z, 2);

		body.angularVelocity = Vector3.zero;
		// A null contact leaves the right wheel airborne, so only the left wheel is pushed: the
		// body gains upward velocity as well as roll.
		bar.WheelR.contact = null;
		EngineHost.Frame();
		Assert.Equal(4000 * .02f, body.velocity.y, 2);
		Assert.Equal(-4000 * .02f, body.angularVelocity.z, 2);
	}

	[Fact]
	public void TheSideScrollCameraFollowsAlongXAndAlongYOnlyAboveTheGroundLimit()
	{
		Transform player = new GameObject("Player") { tag = "PlayerBody" }.transform;
		SideScrollCam cam = new GameObject("Camera").AddComponent<SideScrollCam>();
		cam._groundLimit = new GameObject("GroundLimit").transform;
		cam._groundLimit.position = new Vector3(0, -5, 0);
		cam.transform.position = new Vector3(0, -1, 0);
		player.position = new Vector3(10, -2, 0);
		// After a tenth of a second the camera is only part of the way to x 10, so it eases rather
		// than snapping.
		Run(.1f);
		Assert.InRange(cam.transform.position.x, .5f, 9);
		Run(3);
		Assert.Equal(10, cam.transform.position.x, 1);
		Assert.Equal(-2, cam.transform.position.y, 1);
		// A y of -8 is below the ground limit at -5, so the camera keeps its last height of -2
		// while still following x.
		player.position = new Vector3(20, -8, 0);
		Run(3);
		Assert.Equal(20, cam.transform.position.x, 1);
		Assert.Equal(-2, cam.transform.position.y, 1);
		player.position = new Vector3(20, 3, 0);
		Run(3);
		Assert.Equal(0.007565975f, cam.transform.position.y);
		cam.NoPlayer();
		player.position = new Vector3(40, 3, 0);
		// After NoPlayer, the camera stays at x 20 while the player moves on.
		Run(1);
		Assert.Equal(20, cam.transform.position.x, 1);
	}

	// A pull centre at the origin: bodies at 3, 5 (the range) and 8; a cloth in range and one out;
	// an emitter 3 below the centre in the world, whose parent sits 10 away.
	static SphericalForce Sphere(out Rigidbody[] bodies, out Cloth[] cloths, out ParticleEmitter emitter)
	{
		SphericalForce force = new GameObject("Centre").AddComponent<SphericalForce>();
		force.ObjectsTagName = "Pulled";
		force.ForceRange = 5;
		force.ForceSpeed = 10;
		bodies = new Rigidbody[3];
		float[] at = { 3, 5, 8 };
		for (int i = 0; i < 3; i++)
		{
			bodies[i] = new GameObject("Body") { tag = "Pulled" }.AddComponent<Rigidbody>();
			bodies[i].transform.position = new Vector3(at[i], 0, 0);
		}
		cloths = new[] { new GameObject("Flag").AddComponent<Cloth>(), new GameObject("Sail").AddComponent<Cloth>() };
		cloths[0].transform.position = new Vector3(0, -2, 0);
		cloths[1].transform.position = new Vector3(0, -9, 0);
		emitter = new GameObject("Bubbles").AddComponent<ParticleEmitter>();
		emitter.transform.parent = new GameObject("Vent").transform;
		emitter.transform.parent.position = new Vector3(0, 0, 10);
		// The emitter's world position is the parent's plus this offset, (0, 0, 3) with no
		// rotation or scale, a distance of 3 inside the range of 5.
		emitter.transform.localPosition = new Vector3(0, 0, -7);
		force.Cloths = cloths;
		force.ParticleSystems = new[] { emitter };
		return force;
	}

	static void AssertPulled(Rigidbody[] bodies, Cloth[] cloths, ParticleEmitter emitter, int times)
	{
		// Velocities add up over pulls, so times counts every pull since setup, by frames or
		// contact messages.
		Assert.Equal(-.2f * times, bodies[0].velocity.x, 4);
		Assert.Equal(-.2f * times, bodies[1].velocity.x, 4);
		Assert.Equal(Vector3.zero, bodies[2].velocity);
		Assert.Equal(10.981f, cloths[0].externalAcceleration.y, 3);
		Assert.Equal(Vector3.zero, cloths[1].externalAcceleration);
		// From (0, 0, 3) the centre lies along -z, and 10 is the ForceSpeed.
		Assert.Equal(new Vector3(0, 0, -10), emitter.localVelocity);
	}
	static void AssertCleared(Cloth[] cloths, ParticleEmitter emitter)
	{
		// Only the cloth and emitter are reset; body velocities are not checked here.
		Assert.Equal(Vector3.zero, cloths[0].externalAcceleration);
		Assert.Equal(Vector3.zero, emitter.localVelocity);
	}

	[Fact]
	public void ActivePullsEveryFrameBeforeTheMouseModeAndDrawsItsRange()
	{
		Rigidbody[] bodies; Cloth[] cloths; ParticleEmitter emitter;
		SphericalForce force = Sphere(out bodies, out cloths, out emitter);
		// Active is left as the component sets it, and the pull still happens with no button held.
		force.OnMouseEvent = true;
		// Two sixtieths of a second give two pulls, matching times 2.
		Run(2f / 60);
		AssertPulled(bodies, cloths, emitter, 2);
		// The expected sphere radius of 5 is the ForceRange, centred on the force object at the
		// origin.
		force.gameObject.SendMessage("OnDrawGizmosSelected");
		Assert.Equal((Color.red, Vector3.zero, 5f), EngineHost.WireSpheres[0]);
	}

	[Fact]
	public void TheMouseModePullsWhileTheRightButtonIsHeldAndClearsOnRelease()
	{
		Rigidbody[] bodies; Cloth[] cloths; ParticleEmitter emitter;
		SphericalForce force = Sphere(out bodies, out cloths, out emitter);
		force.Active = false;
		force.OnMouseEvent = true;
		EngineHost.Frame();
		Assert.Equal(Vector3.zero, bodies[0].velocity);
		EngineHost.MouseHeld[1] = true;
		EngineHost.Frame();
		AssertPulled(bodies, cloths, emitter, 1);
		EngineHost.MouseHeld[1] = false;
		EngineHost.Frame();
		AssertCleared(cloths, emitter);
	}

	[Fact]
	public void TheContactModesPullOnCollisionAndTriggerAndClearWhenTheyEnd()
	{
		Rigidbody[] bodies; Cloth[] cloths; ParticleEmitter emitter;
		SphericalForce force = Sphere(out bodies, out cloths, out emitter);
		force.Active = false;
		GameObject visitor = new GameObject("Visitor");
		visitor.AddComponent<Collider>();
		force.OnCollision = true;
		Scenes.Contact(force.gameObject, "OnCollisionEnter", visitor);
		AssertPulled(bodies, cloths, emitter, 1);
		// In collision mode this trigger message must not pull: the later check for times 2 counts
		// only the enter and the trigger-mode stay.
		Scenes.Contact(force.gameObject, "OnTriggerStay", visitor);
		Scenes.Contact(force.gameObject, "OnCollisionExit", visitor);
		AssertCleared(cloths, emitter);

		force.OnCollision = false;
		force.OnTrigger = true;
		Scenes.Contact(force.gameObject, "OnTriggerStay", visitor);
		AssertPulled(bodies, cloths, emitter, 2);
		Scenes.Contact(force.gameObject, "OnTriggerExit", visitor);
		AssertCleared(cloths, emitter);
	}
}
