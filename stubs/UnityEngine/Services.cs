// Stand-in for Unity's static services (Time, Screen, Input, Application, Debug, PlayerPrefs,
// Resources, Physics): state kept in memory, set by the Host or a test.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Time's values are plain writable fields here, set by the host or a test; in Unity time,
		/// deltaTime and frameCount are read-only properties that the engine advances.
		/// </summary>
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
		public static int frameCount;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 600 until something sets them, whatever the display; Unity reports the
		/// real window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 600;
	}

	public enum KeyCode { None = 0, Space = 32, A = 97, B = 98, C = 99, H = 104, Q = 113, Escape = 27 }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		static readonly HashSet<int> buttonsHeld = new HashSet<int>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>();
		static readonly HashSet<int> buttonsUp = new HashSet<int>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		// The host or a test presses for one frame: down now, up on the next frame.
		public static void PressKey(KeyCode key) { keysDown.Add(key); Host.AfterFrame(() => keysUp.Add(key)); }
		public static void Tap(Vector3 position, bool release = true)
		{
			mousePosition = position;
			buttonsDown.Add(0);
			buttonsHeld.Add(0);
			if (release) Host.AfterFrame(Release);
		}
		public static void Release()
		{
			buttonsHeld.Remove(0);
			buttonsUp.Add(0);
		}
		internal static void EndFrame()
		{
			buttonsDown.Clear();
			buttonsUp.Clear();
			keysDown.Clear();
			keysUp.Clear();
		}
		internal static void Clear()
		{
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			buttonsHeld.Clear(); buttonsDown.Clear(); buttonsUp.Clear(); keysDown.Clear(); keysUp.Clear();
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		public static void LoadLevel(string name) { Host.RequestLevel(name); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			Host.BuildScene(name);
			return new AsyncOperation();
		}
		/// <summary>
		/// OpenURL only records and logs the address here; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Quit only sets quitRequested and logs; Unity's player closes the application.
		/// </summary>
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		public static readonly List<string> lines = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			lines.Add(line);
			Output?.Invoke(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		/// <summary>
		/// The line gets an "Error: " or "Exception: " prefix here; Unity logs the message as it is
		/// and marks it by its log type.
		/// </summary>
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
		static bool sLoaded;

		static void Load()
		{
			if (sLoaded) return;
			sLoaded = true;
			if (Host.PrefsFile == null || !File.Exists(Host.PrefsFile)) return;
			foreach (string line in File.ReadAllLines(Host.PrefsFile))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") sValues[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") sValues[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else sValues[key] = v;
			}
		}
		internal static void Clear() { sValues.Clear(); sLoaded = false; }

		public static void Save()
		{
			if (Host.PrefsFile == null) return;
			File.WriteAllLines(Host.PrefsFile, sValues.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
		static void Set(string key, object value) { Load(); sValues[key] = value; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { Load(); return sValues.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { Load(); return sValues.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { Load(); return sValues.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { Load(); return sValues.ContainsKey(key); }
		public static void DeleteKey(string key) { Load(); sValues.Remove(key); }
		public static void DeleteAll() { Load(); sValues.Clear(); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (Host.Prefabs.TryGetValue(path, out GameObject prefab) && prefab) return prefab;
			string baseName = Path.Combine(Host.ResourcesFolder, path);
			foreach (string ext in new[] { ".txt", ".xml", ".bytes" })
				if (File.Exists(baseName + ext))
				{
					var asset = new TextAsset(File.ReadAllText(baseName + ext));
					asset.name = Path.GetFileName(path);
					return asset;
				}
			if (File.Exists(baseName + ".json"))
			{
				Type type = systemTypeInstance;
				if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type))
					type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(Path.GetFileName(path))).FirstOrDefault(t => t != null);
				if (type == null) return null;
				string json = File.ReadAllText(baseName + ".json");
				var asset = (Object)LitJson.JsonMapper.ToObject(json, type);
				FillPrivateSerializedFields(asset, LitJson.JsonMapper.ToObject(json));
				asset.name = Path.GetFileName(path);
				return asset;
			}
			// A texture or audio clip with no file still yields a blank, named object here, where
			// Unity's Resources.Load returns null for a path with no asset.
			if (systemTypeInstance != null && IsArt(systemTypeInstance))
			{
				var blank = (Object)Activator.CreateInstance(systemTypeInstance);
				blank.name = Path.GetFileName(path);
				return blank;
			}
			return null;
		}
		// Unity's serializer also fills private [SerializeField] fields (of plain values), which
		// LitJson leaves alone.
		static void FillPrivateSerializedFields(object target, LitJson.JsonData data)
		{
			if (target == null || data == null) return;
			if (data.IsArray && target is System.Collections.IList list)
				for (int i = 0; i < data.Count && i < list.Count; i++) FillPrivateSerializedFields(list[i], data[i]);
			if (!data.IsObject) return;
			foreach (string key in data.Keys)
				for (Type t = target.GetType(); t != null; t = t.BaseType)
				{
					var f = t.GetField(key, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
					if (f == null) continue;
					if (!f.IsPublic && f.IsDefined(typeof(SerializeField), false) && !data[key].IsObject && !data[key].IsArray)
						f.SetValue(target, Convert.ChangeType(data[key].ToString(), f.FieldType, CultureInfo.InvariantCulture));
					else FillPrivateSerializedFields(f.GetValue(target), data[key]);
					break;
				}
		}

		static bool IsArt(Type t)
		{
			return typeof(Texture).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		// No physics engine: a ray hits nothing.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
	}
}
