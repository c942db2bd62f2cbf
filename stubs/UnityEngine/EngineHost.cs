// Stand-in for the Unity engine: the host side. It plays the part of Unity's player loop for the
// game's scripts: scenes are registered as builders (code standing in for scene files), frames are
// stepped by hand, and input is set for the frames to come.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		internal static readonly Dictionary<string, System.Func<Object>> resourceBuilders = new Dictionary<string, System.Func<Object>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		internal static string levelToLoad;
		internal static bool inFrame, buildingAsset;

		// What the scripts leave for the host to read.
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> Sounds = new List<string>();
		public static readonly List<(Color color, Vector3 center, float radius)> WireSpheres = new List<(Color, Vector3, float)>();
		public static event System.Action OnReset;

		// The player's input for the frames to come; touches last one frame.
		public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
		public static readonly bool[] MouseHeld = new bool[3];
		public static Vector3 MousePosition;
		public static readonly List<Touch> Touches = new List<Touch>();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static NetworkReachability? Reachability;

		public static void RegisterScene(string name, System.Action build)
		{
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}
		// A prefab built in code, standing in for an asset file; it is built on its first load.
		public static void RegisterResource(string path, System.Func<Object> build) { resourceBuilders[path] = build; }
		internal static string SceneName(int index) { return sceneOrder[index]; }

		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
			LoadPending();
		}

		public static void Seed(int seed) { Random.rng = new System.Random(seed); }

		public static void Reset()
		{
			foreach (GameObject g in scene) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			foreach (List<string> list in new[] { Errors, OpenedUrls, Sounds }) list.Clear();
			scene.Clear(); pending.Clear(); doomed.Clear(); invokes.Clear(); coroutines.Clear();
			sceneOrder.Clear(); scenes.Clear(); resourceBuilders.Clear(); resources.Clear(); WireSpheres.Clear();
			KeysHeld.Clear(); Touches.Clear(); Axes.Clear(); System.Array.Clear(MouseHeld, 0, 3);
			MousePosition = Vector3.zero;
			Reachability = null;
			levelToLoad = null;
			Input.EndFrame();
			Time.Reset();
			PlayerPrefs.DeleteAll();
			Screen.width = 1280; Screen.height = 800;
			Application.loadedLevelName = "";
			Application.loadedLevel = 0;
			Seed(0);
			if (OnReset != null) OnReset();
		}

		/// <summary>
		/// FixedUpdate runs exactly once per frame here, whatever deltaTime is. Unity runs it zero
		/// or more times per frame to keep pace with its fixed timestep.
		/// </summary>
		public static void Frame(float deltaTime = 1f / 60)
		{
			Time.Advance(deltaTime);
			inFrame = true;
			foreach (MonoBehaviour mb in pending.ToArray()) { mb.pending = false; Refresh(mb); }
			pending.Clear();
			// A behaviour destroyed before its first frame (say, in Awake) never starts.
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.live && !mb.started && !mb.dying && !mb.gameObject.dying) { mb.started = true; Send(mb, "Start", null); }
			Broadcast("FixedUpdate");
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			foreach (Animation a in ActiveComponents().OfType<Animation>().ToArray()) a.Advance(Time.deltaTime);
			Input.EndFrame();
			foreach (Object o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			inFrame = false;
			if (levelToLoad != null) LoadPending();
		}

		public static void RunFor(float seconds, float deltaTime = 1f / 60)
		{
			for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
		}

		static void LoadPending()
		{
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject g in scene.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.kept) DestroyNow(g);
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneOrder.IndexOf(name);
			Time.timeSinceLevelLoad = 0;
			System.Action build;
			if (scenes.TryGetValue(name, out build)) build();
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			return scene.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
		}
		internal static IEnumerable<Component> ActiveComponents()
		{
			return ActiveObjects().SelectMany(g => g.components.ToArray()).Where(c => !c.destroyed);
		}
		static MonoBehaviour[] Behaviours() { return ActiveComponents().OfType<MonoBehaviour>().ToArray(); }

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.live && mb.started) Send(mb, message, null);
		}

		// Awake when the object is first active, then OnEnable / OnDisable as it goes live or not.
		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.gameObject.isAsset) return;
			// Outside a frame, Awake and OnEnable wait for the next Frame call. Unity calls Awake
			// at once, during Instantiate or AddComponent.
			if (inFrame) Refresh(mb);
			else { mb.pending = true; pending.Add(mb); }
		}
		internal static void Refresh(GameObject g)
		{
			foreach (GameObject o in g.SelfAndChildren(false).ToArray())
				foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToArray()) Refresh(mb);
		}
		internal static void Refresh(MonoBehaviour mb)
		{
			if (mb.pending || mb.destroyed || mb.gameObject.isAsset) return;
			bool active = mb.gameObject.activeInHierarchy;
			if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake", null); }
			bool live = active && mb.enabled && !mb.destroyed;
			if (live && !mb.live) { mb.live = true; Send(mb, "OnEnable", null); }
			else if (!live && mb.live) { mb.live = false; Send(mb, "OnDisable", null); }
		}

		internal static MethodInfo Method(System.Type type, string name, int preferredParameters)
		{
			MethodInfo[] found;
			string key = type.FullName + ":" + name;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[key] = found = list.ToArray();
			}
			return found.FirstOrDefault(m => m.GetParameters().Length == preferredParameters) ?? found.FirstOrDefault();
		}

		// Calls a message by reflection; an exception is logged and ends that call only.
		internal static void Send(MonoBehaviour mb, string message, object value)
		{
			MethodInfo m = Method(mb.GetType(), message, value == null ? 0 : 1);
			if (m == null) return;
			try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}
		static void LogException(System.Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		class Invocation { public MonoBehaviour target; public string method; public float due, rate; }

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => i.target == target && i.method == method);
		}
		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				while (invokes.Contains(i) && i.due <= Time.time)
				{
					if (!i.target || i.rate <= 0) invokes.Remove(i);
					else i.due += i.rate;
					if (i.target) Send(i.target, i.method, null);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}
		static void Step(Coroutine co)
		{
			try
			{
				if (co.routine.MoveNext())
				{
					co.wait = co.routine.Current;
					co.frame = Time.frameCount;
					WaitForSeconds w = co.wait as WaitForSeconds;
					if (w != null) co.resumeAt = Time.time + w.seconds;
				}
				else co.done = true;
			}
			catch (System.Exception e) { LogException(e); co.done = true; }
		}
		static bool Ready(Coroutine co)
		{
			if (Time.frameCount <= co.frame) return false;
			if (co.wait is WaitForSeconds) return Time.time >= co.resumeAt;
			if (co.wait is WWW) return ((WWW)co.wait).isDone;
			// Any other yielded value, such as a nested Coroutine or WaitForEndOfFrame, resumes on
			// the next frame. Unity waits for a yielded Coroutine to finish before resuming.
			return true;
		}
		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				// Coroutines end with their object, or when it is deactivated, as in Unity.
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (Ready(co)) Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		internal static void Destroy(Object o)
		{
			if (!o) return;
			// Outside a frame the object is removed at once. Unity always puts off Destroy until
			// the end of the current frame.
			if (inFrame) { o.dying = true; doomed.Add(o); }
			else DestroyNow(o);
		}
		/// <summary>
		/// Sends OnDisable to live behaviours but never OnDestroy. Unity sends OnDestroy to each
		/// destroyed behaviour that has awoken.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(m => m.live).ToArray())
				{
					mb.live = false;
					Send(mb, "OnDisable", null);
				}
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				g.transform.SetParentRaw(null);
				scene.Remove(g);
				return;
			}
			Component c = o as Component;
			if (c is MonoBehaviour && ((MonoBehaviour)c).live)
			{
				((MonoBehaviour)c).live = false;
				Send((MonoBehaviour)c, "OnDisable", null);
			}
			o.destroyed = true;
			if (c != null) c.gameObject.components.Remove(c);
		}

		// Instantiate: copies the object with its children and components; references inside the copied
		// tree are pointed at the copies, as in Unity.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, null, map);
			clone.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
				foreach (FieldInfo f in Fields(c.GetType()))
				{
					Object value = f.GetValue(c) as Object, copy;
					if (!ReferenceEquals(value, null) && map.TryGetValue(value, out copy)) f.SetValue(c, copy);
				}
			foreach (Component c in map.Values.OfType<Component>().ToArray()) Added(c);
			return clone;
		}
		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag };
			if (!source.activeSelf) g.SetActive(false);
			g.transform.SetParentRaw(parent);
			g.transform.CopyLocal(source.transform);
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = c.CloneFor(g);
				g.Attach(copy, false);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, g.transform, map);
			return g;
		}
		static IEnumerable<FieldInfo> Fields(System.Type type)
		{
			for (System.Type t = type; t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Object).IsAssignableFrom(f.FieldType)) yield return f;
		}
	}
}
