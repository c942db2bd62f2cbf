// Stand-in for the Unity engine: objects, game objects, components and behaviours.
// Unity does not run here; this plays its part in memory, on one thread, for the game's scripts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed, dying;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		// As in Unity, a destroyed object compares equal to null and converts to false.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return !aLive && !bLive;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other == null ? !this : ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { EngineHost.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component).gameObject;
			g.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original)
		{
			if (!original) throw new System.ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject can be copied here, and a Component throws InvalidCastException.
			// Unity instead copies the component's whole object and returns the copied component.
			return EngineHost.Clone((GameObject)original);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = (GameObject)Instantiate(original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static Object FindObjectOfType(System.Type type)
		{
			return EngineHost.ActiveComponents().FirstOrDefault(type.IsInstanceOfType);
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset, kept;
		bool _active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			isAsset = EngineHost.buildingAsset;
			Attach(new Transform(), false);
			if (!isAsset) EngineHost.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy
		{
			get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			EngineHost.Refresh(this);
		}

		internal void Attach(Component c, bool wake)
		{
			c.owner = this;
			components.Add(c);
			if (wake) EngineHost.Added(c);
		}
		public Component AddComponent(System.Type type)
		{
			Component c = (Component)System.Activator.CreateInstance(type, true);
			Attach(c, true);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(System.Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		internal IEnumerable<GameObject> SelfAndChildren(bool activeOnly)
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				if (!activeOnly || child.gameObject.activeInHierarchy)
					foreach (GameObject g in child.gameObject.SelfAndChildren(activeOnly)) yield return g;
		}
		public Component GetComponentInChildren(System.Type type)
		{
			return SelfAndChildren(true).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
		}
		public T[] GetComponentsInChildren<T>() { return SelfAndChildren(true).SelectMany(g => g.components.OfType<T>()).ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				EngineHost.Send(mb, methodName, value);
		}

		// Unity 4 shortcuts to the object's components.
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>
		/// Compares the whole name only; Unity also reads a '/' in the name as a path from parent
		/// to child.
		/// </summary>
		public static GameObject Find(string name) { return EngineHost.ActiveObjects().FirstOrDefault(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		/// <summary>
		/// A tag that was never defined just matches nothing here and gives an empty array, whereas
		/// Unity throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.ActiveObjects().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public GUIText guiText { get { return owner.guiText; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
		public Animation animation { get { return owner.animation; } }

		// A copy for Instantiate; components that hold references to their own state copy it here.
		internal virtual Component CloneFor(GameObject g)
		{
			Component c = (Component)MemberwiseClone();
			c.owner = g;
			c.destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; if (this is MonoBehaviour) EngineHost.Refresh((MonoBehaviour)this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool pending, awoken, live, started;

		internal override Component CloneFor(GameObject g)
		{
			MonoBehaviour mb = (MonoBehaviour)base.CloneFor(g);
			mb.pending = mb.awoken = mb.live = mb.started = false;
			return mb;
		}

		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, 0); }
		public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.AddInvoke(this, methodName, time, repeatRate);
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)EngineHost.Method(GetType(), methodName, 0).Invoke(this, null));
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		internal Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		internal Transform root { get { return _parent == null ? this : _parent.root; } }

		// Reparenting keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				_localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				EngineHost.Refresh(gameObject);
			}
		}
		internal void SetParentRaw(Transform value)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}
		public void Rotate(Vector3 eulerAngles) { _localRotation = _localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		internal override Component CloneFor(GameObject g) { throw new System.InvalidOperationException("Transforms are copied with their object."); }
		internal void CopyLocal(Transform from)
		{
			_localPosition = from._localPosition;
			_localRotation = from._localRotation;
			_localScale = from._localScale;
		}
	}
}
