// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): a plain C# rebuild of the semantics the game's scripts rely on.
// Nothing is drawn; the frame loop lives in Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Rebuilds Unity's object model in plain C#. A destroyed Object compares equal to null and
	/// converts to false, each new GameObject registers itself with Host, and lifecycle and
	/// SendMessage calls go through Host's reflection dispatch.
	/// </summary>
	public class Object
	{
		string mName;
		internal bool destroyed;

		public Object() { }

		public virtual string name
		{
			get { return mName ?? ""; }
			set { mName = value; }
		}

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		internal object ShallowCopy() { return MemberwiseClone(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		/// <summary>
		/// The object is only queued until Time.time + t. Host removes it after LateUpdate in the
		/// first frame whose time has reached that moment. So Destroy(obj) called from Update goes
		/// at the end of that frame, and when called between frames it goes at the end of the next
		/// Step.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Host.ScheduleDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Host.Copy(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Copy(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Copy(original, null, null); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) { found.Add(go); continue; }
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		internal int suspend;
		Transform mTransform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.gameObject = this;
			components.Add(mTransform);
			Host.Register(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		internal GameObject(bool noRegister) { }
		internal void SetTransform(Transform t) { mTransform = t; }

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset || !activeSelfValue) return false;
				Transform p = mTransform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			bool after = activeInHierarchy;
			if (before != after) Host.HierarchyActivation(this, after);
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in mTransform.children.ToArray()) t.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public Component AddComponent(Type type) { return Host.AddComponent(this, type); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
		}
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var result = new List<Component>();
			Collect(this, type, includeInactive, result);
			return result.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> result)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) result.Add(c);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, type, includeInactive, result);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Host.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string trimmed = name.TrimStart('/');
			string[] parts = trimmed.Split('/');
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--)
				{
					t = t.parent;
					match = t != null && t.name == parts[i];
				}
				if (match && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
		}
	}

	public class Component : Object
	{
		GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } internal set { mGameObject = value; } }
		public Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public override string name { get { return mGameObject == null ? base.name : mGameObject.name; } set { if (mGameObject != null) mGameObject.name = value; else base.name = value; } }

		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return mGameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return mGameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		internal bool awoken;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (awoken && gameObject != null && gameObject.activeInHierarchy)
					Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal void SetEnabledSilently(bool value) { mEnabled = value; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Host.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, methodName); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { Host.StopCoroutines(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}
}
