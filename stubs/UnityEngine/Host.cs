// The engine's own part, not Unity API: the object registry, the frame loop (Start, Update,
// coroutines, LateUpdate, destroys, scene loads), message dispatch by reflection, Instantiate's
// deep copy, scene builders and prefabs. The host program and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives a fixed-step frame loop in place of the engine's real-time one. Each Frame advances
	/// time by 1/60 s times timeScale rather than by measured frame time, then runs Start, Update,
	/// the coroutine pass, LateUpdate, queued after-frame actions, due destroys and any requested
	/// scene load, in that order. Unlike Unity, no FixedUpdate or physics step runs, and nothing is
	/// rendered.
	/// </summary>
	public static class Host
	{
		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<Behaviour> sBehaviours = new List<Behaviour>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> sPendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> sAfterFrame = new List<Action>();
		static readonly Dictionary<string, MethodInfo> sMethodCache = new Dictionary<string, MethodInfo>();
		static string sPendingLevel;

		/// <summary>Builders of the scenes' root objects, by scene name.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Prefabs served by Resources.Load; a registered object leaves the scene and becomes an asset.</summary>
		public static readonly PrefabTable Prefabs = new PrefabTable();
		/// <summary>Exceptions thrown by the game's messages and coroutines (logged, the frame goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Raised by Reset so that the other stand-ins clear their state.</summary>
		public static event Action Resetting;
		/// <summary>File that PlayerPrefs reads and saves; null keeps them in memory only.</summary>
		public static string PrefsFile;
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public class PrefabTable : Dictionary<string, GameObject>
		{
			public new GameObject this[string key]
			{
				get { return base[key]; }
				set { MarkAsset(value); base[key] = value; }
			}
		}


		public static void Reset()
		{
			sObjects.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sPendingDestroys.Clear();
			sAfterFrame.Clear();
			sPendingLevel = null;
			Scenes.Clear();
			Prefabs.Clear();
			Exceptions.Clear();
			PlayerPrefs.Clear();
			Input.Clear();
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Application.loadedLevelName = "";
			Application.openedURLs.Clear();
			Application.quitRequested = false;
			Debug.lines.Clear();
			AndroidJavaObject.calls.Clear();
			Resetting?.Invoke();
		}

		// ---- registry -------------------------------------------------------------------

		internal static void Register(GameObject go) { sObjects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return sObjects.Where(g => !g.destroyed && !g.isAsset).ToList(); }
		internal static IEnumerable<GameObject> Subtree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject go in Subtree(child.gameObject)) yield return go;
		}
		internal static void MarkAsset(GameObject go)
		{
			foreach (GameObject g in Subtree(go)) g.isAsset = true;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(req.type) == null) AddComponent(go, req.type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if (c is Behaviour b)
			{
				sBehaviours.Add(b);
				if (go.activeInHierarchy) Activate(b);
			}
			return c;
		}

		static void Activate(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void HierarchyActivation(GameObject go, bool active)
		{
			foreach (GameObject g in Subtree(go).ToList())
			{
				if (g.activeInHierarchy != active) continue;
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
				{
					if (active) Activate(b);
					else if (b.awoken && b.enabled) Call(b, "OnDisable");
				}
			}
		}

		/// <summary>Makes a GameObject with T, fills T's null serialized fields with blank placeholders, then wakes it.</summary>
		public static T Create<T>(string name) where T : Component
		{
			var go = new GameObject(name);
			go.activeSelfValue = false;
			T c = go.AddComponent<T>();
			FillPlaceholders(c);
			go.SetActive(true);
			return c;
		}

		/// <summary>Adds T to an object the way a scene holds it: placeholders filled before Awake.</summary>
		public static T Add<T>(GameObject go) where T : Component
		{
			bool active = go.activeSelfValue;
			go.activeSelfValue = false;
			T c = go.AddComponent<T>();
			FillPlaceholders(c);
			go.activeSelfValue = active;
			if (c is Behaviour b && go.activeInHierarchy) Activate(b);
			return c;
		}

		/// <summary>Makes a prefab (an asset: no lifecycle) with T and registers it for Resources.Load.</summary>
		public static T CreatePrefab<T>(string name) where T : Component
		{
			var go = new GameObject(name);
			MarkAsset(go);
			T c = go.AddComponent<T>();
			FillPlaceholders(c);
			Prefabs[name] = go;
			return c;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly
						&& !f.IsDefined(typeof(HideInInspector)) && !f.Name.Contains("<"))
						yield return f;
		}

		/// <summary>
		/// Unity's serializer leaves an unassigned object reference null. Here, a null GameObject
		/// or concrete Component field instead gets a new child object named after the field. A
		/// null Object asset field with a parameterless constructor gets a fresh instance, where
		/// Unity would also leave it null. A null string becomes empty, and a null array or List
		/// becomes an empty one.
		/// </summary>
		static void FillPlaceholders(Component c)
		{
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				if (f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				object value = null;
				if (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract))
				{
					var child = new GameObject(f.Name);
					child.transform.SetParent(c.transform, false);
					if (ft == typeof(GameObject)) value = child;
					else if (ft == typeof(Transform)) value = child.transform;
					else
					{
						// A game script stands inert: it is a blank, not a second copy of the scene's logic.
						if (ft.Assembly != typeof(Object).Assembly && !IsStandIn(ft)) child.activeSelfValue = false;
						value = child.AddComponent(ft);
					}
				}
				else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
				else if (ft == typeof(string)) value = "";
				else if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && !typeof(Component).IsAssignableFrom(ft)
					&& ft.GetConstructor(Type.EmptyTypes) != null)
				{
					var asset = (Object)Activator.CreateInstance(ft);
					asset.name = f.Name;
					value = asset;
				}
				if (value != null) f.SetValue(c, value);
			}
		}
		static bool IsStandIn(Type t) { return t.Assembly == typeof(Host).Assembly; }

		// ---- messages -------------------------------------------------------------------

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			string key = type.FullName + "|" + name + "|" + (arg == null ? "-" : arg.GetType().FullName);
			if (sMethodCache.TryGetValue(key, out MethodInfo cached)) return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { found = m; break; }
					if (ps.Length == 0 && found == null) found = m;
				}
			}
			sMethodCache[key] = found;
			return found;
		}

		/// <summary>Calls a message on one component, as the engine does; returns whether it has the method.</summary>
		internal static bool Call(Component target, string name, object arg = null)
		{
			MethodInfo m = FindMethod(target.GetType(), name, arg);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			return true;
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.OfType<MonoBehaviour>().ToList())
				if (!c.destroyed) received |= Call(c, name, arg);
			return received;
		}

		// ---- coroutines -------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, methodName = name };
			co.stack.Push(routine);
			sCoroutines.Add(co);
			Advance(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waitingOn)
			{
				case null: return true;
				case int frame: return Time.frameCount > frame;
				case WaitForSeconds w: return Time.time >= w.until;
				case Coroutine other: return other.done;
				default: return true;
			}
		}

		static void Advance(Coroutine co)
		{
			while (!co.done && Ready(co))
			{
				co.waitingOn = null;
				if (co.stack.Count == 0) { co.done = true; break; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.done = true; break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				// Any yielded value other than a nested IEnumerator, a WaitForSeconds or a
				// Coroutine, including null, resumes in the next frame's coroutine pass. In Unity,
				// WaitForEndOfFrame resumes later in the same frame, but there is no such case
				// here.
				if (y is WaitForSeconds w) { w.until = Time.time + w.seconds; co.waitingOn = w; }
				else if (y is Coroutine other) co.waitingOn = other;
				else co.waitingOn = Time.frameCount;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in sCoroutines)
				if (co.owner == (object)owner && (name == null || co.methodName == name)) co.done = true;
		}

		// ---- destroy, copy ----------------------------------------------------------------

		internal static void ScheduleDestroy(Object obj, float at) { sPendingDestroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go)
			{
				List<GameObject> tree = Subtree(go).ToList();
				foreach (GameObject g in tree)
					if (g.activeInHierarchy)
						foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
							if (b.awoken && b.enabled) Call(b, "OnDisable");
				// OnDestroy runs on the whole hierarchy before any of it is gone.
				foreach (GameObject g in tree)
					foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
						if (b.awoken) Call(b, "OnDestroy");
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToList()) RemoveComponent(c, false, false);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (GameObject g in tree) { g.destroyed = true; sObjects.Remove(g); }
			}
			else if (obj is Transform) DestroyNow(((Transform)obj).gameObject);
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				RemoveComponent(c, true);
			}
			else obj.destroyed = true;
		}

		static void RemoveComponent(Component c, bool detach, bool callOnDestroy = true)
		{
			if (c is Behaviour b)
			{
				if (b.awoken && callOnDestroy) Call(b, "OnDestroy");
				sBehaviours.Remove(b);
			}
			if (detach) c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				var copy = (Object)original.ShallowCopy();
				copy.destroyed = false;
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (GameObject g in Subtree(root))
				foreach (Component c in g.components)
					if (!(c is Transform)) RemapFields(c, map);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			if (root.activeInHierarchy) HierarchyActivation(root, true);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name);
			go.tag = source.tag;
			go.activeSelfValue = false;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) { go.transform.mParent = parent; parent.children.Add(go.transform); }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				CopyFields(c, copy);
				copy.gameObject = go;
				go.components.Add(copy);
				if (copy is Behaviour b)
				{
					b.SetEnabledSilently(((Behaviour)c).enabled);
					sBehaviours.Add(b);
				}
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			go.activeSelfValue = source.activeSelfValue;
			return go;
		}

		static IEnumerable<FieldInfo> CopiedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && f.FieldType.IsValueType) continue;
					// The stand-ins' own state is all serialized; game scripts keep what Unity serializes.
					if (IsStandIn(t) || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized))
						yield return f;
				}
		}

		static void CopyFields(Component from, Component to)
		{
			foreach (FieldInfo f in CopiedFields(from.GetType()))
			{
				if (f.IsInitOnly) continue;
				f.SetValue(to, CloneValue(f.GetValue(from)));
			}
		}

		static object CloneValue(object v)
		{
			if (v is Array a && !(v is byte[]))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CloneValue(copy.GetValue(i)), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CloneValue(item));
				return copy;
			}
			if (v != null && !(v is Object) && !(v is string) && v.GetType().IsClass && v.GetType().IsSerializable && !(v is Delegate))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
				foreach (FieldInfo f in AllFields(v.GetType())) f.SetValue(copy, CloneValue(f.GetValue(v)));
				return copy;
			}
			return v;
		}

		static IEnumerable<FieldInfo> AllFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void RemapFields(Component c, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in CopiedFields(c.GetType()))
			{
				if (f.IsInitOnly) continue;
				f.SetValue(c, Remap(f.GetValue(c), map, 0));
			}
		}

		static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || depth > 4) return v;
			if (v is Object && map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Array a)
			{
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
				return v;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				for (int i = 0; i < list.Count; i++) list[i] = Remap(list[i], map, depth + 1);
				return v;
			}
			if (!(v is Object) && !(v is string) && v.GetType().IsClass && v.GetType().IsSerializable && !(v is Delegate))
				foreach (FieldInfo f in AllFields(v.GetType())) f.SetValue(v, Remap(f.GetValue(v), map, depth + 1));
			return v;
		}

		// ---- scenes ---------------------------------------------------------------------

		internal static void RequestLevel(string name) { sPendingLevel = name; }

		internal static void BuildScene(string name)
		{
			if (Scenes.TryGetValue(name, out Action build)) build();
			else Debug.LogError("Scene '" + name + "' has no builder");
		}

		static void LoadPendingLevel()
		{
			string name = sPendingLevel;
			sPendingLevel = null;
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList())
				DestroyNow(go);
			Application.loadedLevelName = name;
			SceneLoaded?.Invoke(name);
			BuildScene(name);
		}

		/// <summary>Raised when a scene load is carried out (the host prints it).</summary>
		public static event Action<string> SceneLoaded;

		// ---- the frame ------------------------------------------------------------------

		internal static void AfterFrame(Action action) { sAfterFrame.Add(action); }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Steps frames until the given seconds of game time have passed.</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds;
			int guard = 0;
			while (Time.time < end && guard++ < 1000000) Frame();
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject != null && b.gameObject.activeInHierarchy; }

		static void Frame()
		{
			Time.frameCount++;
			// Example: at timeScale 0.5 each frame adds 1/120 s, so Run(1f) steps about 120 frames
			// however long each takes in real time.
			Time.deltaTime = (1f / 60f) * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour mb in sBehaviours.OfType<MonoBehaviour>().ToList())
				if (!mb.started && mb.awoken && Live(mb)) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in sBehaviours.OfType<MonoBehaviour>().ToList())
				if (mb.started && Live(mb)) Call(mb, "Update");

			foreach (Coroutine co in sCoroutines.ToList())
			{
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
				Advance(co);
			}
			sCoroutines.RemoveAll(c => c.done);

			foreach (MonoBehaviour mb in sBehaviours.OfType<MonoBehaviour>().ToList())
				if (mb.started && Live(mb)) Call(mb, "LateUpdate");

			Input.EndFrame();
			List<Action> after = sAfterFrame.ToList();
			sAfterFrame.Clear();
			foreach (Action a in after) a();

			foreach (var pending in sPendingDestroys.Where(p => p.Value <= Time.time).ToList())
			{
				sPendingDestroys.Remove(pending);
				DestroyNow(pending.Key);
			}
			if (sPendingLevel != null) LoadPendingLevel();
		}

		/// <summary>Sends OnApplicationPause(paused) to every behaviour, as the engine does when the app goes to the background.</summary>
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		/// <summary>Sends OnApplicationQuit to every behaviour and saves PlayerPrefs.</summary>
		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour mb in sBehaviours.OfType<MonoBehaviour>().ToList())
				if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message, arg);
		}
	}
}
