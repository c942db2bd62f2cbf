// Stand-in for the Unity engine: the built-in components that the scripts use. Each holds its state
// and does its small real part; nothing is drawn, and physics contacts come from the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// Viewport position and scale times the screen, plus the pixel inset.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y,
				s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }

		internal override Component CloneFor(GameObject g)
		{
			Renderer r = (Renderer)base.CloneFor(g);
			if (_material != null) r._material = new Material { mainTexture = _material.mainTexture, color = _material.color };
			return r;
		}
	}
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;

		public static Camera main
		{
			get { return EngineHost.ActiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = 2 * position.x / Screen.width - 1, y = 2 * position.y / Screen.height - 1;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(x * orthographicSize * aspect, y * orthographicSize, 0), transform.forward);
			float tan = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Ray(transform.position, transform.rotation * new Vector3(x * tan * aspect, y * tan, 1));
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// Casts against each active collider's box: its transform's position, sized by its scale.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in EngineHost.ActiveComponents().OfType<Collider>())
			{
				Vector3 centre = c.transform.position, half = c.transform.lossyScale / 2;
				float near = 0, far = distance;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = Pick(ray.origin, axis), d = Pick(ray.direction, axis);
					float min = Pick(centre, axis) - System.Math.Abs(Pick(half, axis)), max = Pick(centre, axis) + System.Math.Abs(Pick(half, axis));
					if (System.Math.Abs(d) < 1e-8f) { miss = o < min || o > max; continue; }
					float t1 = (min - o) / d, t2 = (max - o) / d;
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss || (found && near >= hitInfo.distance)) continue;
				found = true;
				hitInfo = new RaycastHit { transform = c.transform, distance = near, point = ray.origin + ray.direction * near };
			}
			return found;
		}
		static float Pick(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
	}

	public class Rigidbody : Component
	{
		const float fixedStep = 0.02f;
		public Vector3 velocity, angularVelocity;
		public float mass = 1;

		// A force acts for one fixed step of 0.02 s; off the body's position it also turns it (unit inertia).
		public void AddForce(Vector3 force) { velocity += force / mass * fixedStep; }
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force);
			angularVelocity += Vector3.Cross(position - transform.position, force) / mass * fixedStep;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}
	public class MeshCollider : Collider { }
	public class CharacterController : Collider { }

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f;
		// Set by the host: the wheel's contact with the ground, or null when the wheel is in the air.
		public WheelHit? contact;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = contact ?? default(WheelHit);
			return contact.HasValue;
		}
	}

	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public class Cloth : Component
	{
		public Vector3 externalAcceleration;
	}

	public class ParticleEmitter : Component
	{
		public Vector3 localVelocity;
	}

	public class ParticleSystem : Component
	{
		public float duration = 5, startLifetime = 5;
		public bool enableEmission = true;
		bool _playing;
		float _playedAt;

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
			{
				ps._playing = true;
				ps._playedAt = Time.time;
			}
		}
		/// <summary>
		/// Stops only this system. Unity's Stop() also stops the children by default.
		/// </summary>
		public void Stop() { _playing = false; }
		public bool isPlaying { get { return _playing && Time.time - _playedAt < duration + startLifetime; } }
		public bool IsAlive(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>().Any(ps => ps.isPlaying) : isPlaying;
		}
	}

	public class AnimationState
	{
		internal float time;
		internal bool playing;
		public float speed = 1, length = 1;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	// Plays one clip at a time; a clip runs with time at its speed and stops at its end.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// An unknown name makes and stores a new state here, whereas Unity gives null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		/// <summary>
		/// Returns true even for a name that has no clip. Unity returns false when there is no clip
		/// to play.
		/// </summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s.playing) return true;
			foreach (AnimationState other in states.Values) other.playing = false;
			s.time = 0;
			s.playing = true;
			return true;
		}
		/// <summary>
		/// fadeLength is ignored and the clip switches at once. Unity blends over fadeLength
		/// seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].playing; }

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states.Values.Where(s => s.playing))
			{
				s.time += deltaTime * s.speed;
				if (s.time >= s.length) s.playing = false;
			}
		}
		internal override Component CloneFor(GameObject g)
		{
			Animation a = (Animation)base.CloneFor(g);
			a.states = states.ToDictionary(p => p.Key, p => new AnimationState { speed = p.Value.speed, length = p.Value.length });
			return a;
		}
	}

	public class Animator : Behaviour { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float _playedAt = float.NegativeInfinity;

		public void Play()
		{
			if (clip == null) return;
			_playedAt = Time.time;
			EngineHost.Sounds.Add(clip.name);
		}
		public bool isPlaying { get { return clip != null && Time.time - _playedAt < clip.length; } }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip == null) throw new System.ArgumentNullException("clip");
			EngineHost.Sounds.Add(clip.name);
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}
}
