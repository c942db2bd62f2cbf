// Stand-in for the Unity engine: time, application, saved prefs, resources, downloads, input, screen,
// logging, gizmos, and the attributes and enums that the scripts name.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
		internal static float unscaledDeltaTime;
		internal static int frameCount;

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			frameCount++;
		}
		internal static void Reset()
		{
			time = deltaTime = timeSinceLevelLoad = unscaledDeltaTime = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// Fixed at false, where Unity gives true when running in the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		// The folder that holds Resources/: the build output.
		public static string dataPath { get { return System.AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		public static NetworkReachability internetReachability
		{
			get
			{
				if (EngineHost.Reachability.HasValue) return EngineHost.Reachability.Value;
				return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
					? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}

		// Carried out at the end of the frame.
		public static void LoadLevel(string name) { EngineHost.levelToLoad = name; }
		public static void LoadLevel(int index) { LoadLevel(EngineHost.SceneName(index)); }
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
			EngineHost.OpenedUrls.Add(url);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Holds ints only, and only in memory for the process; Unity also stores floats and
		/// strings and keeps prefs on the device between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Resources
	{
		// A prefab the host registered, else the file Resources/<path>.* under dataPath.
		public static Object Load(string path)
		{
			Object found;
			if (EngineHost.resources.TryGetValue(path, out found)) return found;
			System.Func<Object> build;
			if (EngineHost.resourceBuilders.TryGetValue(path, out build))
				return EngineHost.resources[path] = BuildAsset(build);
			string full = Path.Combine(Application.dataPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			string name = Path.GetFileName(path);
			switch (Path.GetExtension(file))
			{
				case ".xml": case ".txt": return new TextAsset(File.ReadAllText(file)) { name = name };
				case ".wav": return new AudioClip { name = name };
				// Gives an empty GameObject named after the last part of the path, where Unity
				// would load the prefab's saved contents.
				case ".prefab": return BuildAsset(() => new GameObject(name));
				default: return null;
			}
		}
		static Object BuildAsset(System.Func<Object> build)
		{
			EngineHost.buildingAsset = true;
			try { return build(); }
			finally { EngineHost.buildingAsset = false; }
		}
	}

	// A download of an http(s) or file:// URL; a coroutine that yields it waits until it is done.
	public class WWW
	{
		readonly System.Threading.Tasks.Task<byte[]> task;
		string _error;

		public WWW(string url)
		{
			task = System.Threading.Tasks.Task.Run(() => Fetch(url));
		}
		byte[] Fetch(string url)
		{
			try
			{
				System.Uri uri = new System.Uri(url);
				if (uri.IsFile) return File.ReadAllBytes(uri.LocalPath);
				using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = System.TimeSpan.FromSeconds(10) })
				using (System.Net.Http.HttpResponseMessage response = client.GetAsync(uri).Result)
				{
					if (!response.IsSuccessStatusCode) { _error = (int)response.StatusCode + " " + response.ReasonPhrase; return null; }
					return response.Content.ReadAsByteArrayAsync().Result;
				}
			}
			catch (System.Exception e)
			{
				_error = (e.InnerException ?? e).Message;
				return null;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { task.Wait(); return _error; } }
		byte[] bytes { get { return task.Result ?? new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		// A texture of the downloaded bytes, sized from a PNG header when there is one.
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				// Only width and height are read from the header and no pixels are decoded, unlike
				// Unity.
				return png ? new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) : new Texture2D(8, 8);
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float resumeAt;
		internal bool done;
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		static HashSet<KeyCode> previousKeys = new HashSet<KeyCode>();
		static bool[] previousMouse = new bool[3];

		public static bool GetKey(KeyCode key) { return EngineHost.KeysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !previousKeys.Contains(key); }
		public static bool anyKey { get { return EngineHost.KeysHeld.Count > 0 || EngineHost.MouseHeld.Any(b => b); } }
		public static bool GetMouseButton(int button) { return EngineHost.MouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return EngineHost.MouseHeld[button] && !previousMouse[button]; }
		public static bool GetMouseButtonUp(int button) { return !EngineHost.MouseHeld[button] && previousMouse[button]; }
		public static Vector3 mousePosition { get { return EngineHost.MousePosition; } }
		public static int touchCount { get { return EngineHost.Touches.Count; } }
		public static Touch GetTouch(int index) { return EngineHost.Touches[index]; }

		// "Vertical" and "Horizontal" come from the arrow keys unless the host sets a value.
		public static float GetAxis(string axisName)
		{
			float value;
			if (EngineHost.Axes.TryGetValue(axisName, out value)) return value;
			// Gives a raw -1, 0 or 1 from the keys with no smoothing, whereas Unity eases a
			// keyboard axis toward its target over time.
			if (axisName == "Vertical") return Key(KeyCode.UpArrow) - Key(KeyCode.DownArrow);
			if (axisName == "Horizontal") return Key(KeyCode.RightArrow) - Key(KeyCode.LeftArrow);
			return 0;
		}
		static float Key(KeyCode key) { return GetKey(key) ? 1 : 0; }

		internal static void EndFrame()
		{
			previousKeys = new HashSet<KeyCode>(EngineHost.KeysHeld);
			previousMouse = (bool[])EngineHost.MouseHeld.Clone();
			EngineHost.Touches.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
		public static ScreenOrientation orientation;
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message)
		{
			System.Console.WriteLine("Error: " + message);
			EngineHost.Errors.Add(message == null ? "Null" : message.ToString());
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius)
		{
			EngineHost.WireSpheres.Add((color, center, radius));
		}
	}

	public class SerializeField : System.Attribute { }
	public class HideInInspector : System.Attribute { }
	public class TooltipAttribute : System.Attribute { public TooltipAttribute(string tooltip) { } }
	public class ContextMenu : System.Attribute
	{
		public readonly string menuItem;
		public ContextMenu(string itemName) { menuItem = itemName; }
	}
	/// <summary>
	/// The type is dropped and AddComponent never looks for it, so the required component is not
	/// added as it is in Unity.
	/// </summary>
	public class RequireComponent : System.Attribute { public RequireComponent(System.Type requiredComponent) { } }
	public class AddComponentMenu : System.Attribute { public AddComponentMenu(string menuName) { } }

	public enum KeyCode { Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }
	public enum TouchPhase { Began }
	public enum Space { World, Self }
	public enum ScreenOrientation { LandscapeLeft = 3 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}
