// Stand-in for Unity's built-in components and assets (Camera, Renderer, Collider, Rigidbody,
// CharacterController, Animation, AudioSource, AudioClip, Texture, TextAsset, ScriptableObject),
// the yield instructions of coroutines, WWW, the Android bridge and the script attributes.
// They keep state only: nothing is drawn, simulated or played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Calls change that state at once and never take time: a clip never ends, a move never
	/// collides and a force ignores mass.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		// No projection: world, screen and viewport coordinates are the same.
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112, FreezePosition = 14, FreezeAll = 126 }
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		/// <summary>
		/// Adds the force to velocity as it is, in both overloads, unlike Unity, where only
		/// ForceMode.VelocityChange does that and the other modes divide by mass.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force; }
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
	}

	public enum CollisionFlags { None = 0 }

	public class CharacterController : Collider
	{
		/// <summary>
		/// Moves the whole way and reports no contact, unlike Unity, where the controller stops at
		/// colliders and returns the sides it touched.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
	}

	public class Animation : Behaviour
	{
		public string playing;
		public readonly List<string> played = new List<string>();
		/// <summary>
		/// Any name plays and gives true, and isPlaying stays true until Stop, unlike Unity, which
		/// gives false for a missing clip and ends a clip when it finishes.
		/// </summary>
		public bool Play(string animation)
		{
			playing = animation;
			played.Add(animation);
			return true;
		}
		public bool Play() { return Play(name); }
		public bool isPlaying { get { return playing != null; } }
		public void Stop() { playing = null; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		bool mPlaying;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public bool isPlaying { get { return mPlaying; } }
		public void Play() { mPlaying = clip != null; }
		public void Stop() { mPlaying = false; }
		public void Pause() { mPlaying = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object
	{
		readonly string mText;
		public TextAsset() : this("") { }
		public TextAsset(string text) { mText = text; }
		public string text { get { return mText; } }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
		internal MonoBehaviour owner;
		internal string methodName;
		internal object waitingOn;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until = float.NaN;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
	}

	// No network: a file URL reads the file, any other URL finishes with an error.
	public class WWW
	{
		readonly byte[] mBytes;
		public readonly string url;
		public readonly string error;

		public WWW(string url)
		{
			this.url = url;
			if (url != null && url.StartsWith("file://") && File.Exists(url.Substring(7))) mBytes = File.ReadAllBytes(url.Substring(7));
			else error = "Could not resolve host: no network";
		}
		public byte[] bytes { get { return mBytes ?? new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public string data { get { return text; } }
		public Texture2D texture { get { var t = new Texture2D(); t.name = url; return t; } }
	}

	// The device stand-in: a Java object records every call made on it.
	public class AndroidJavaObject
	{
		public static readonly List<string> calls = new List<string>();
		public readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Record("new", args); }
		void Record(string method, object[] args)
		{
			calls.Add(className + "." + method + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => Convert.ToString(a))) + ")");
		}
		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName)
		{
			Record(fieldName, null);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
		}
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
