// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): Unity is not on this machine and is
// not rebuilt. It holds only the members that the scripts in src/ call, plus Engine, the host's part:
// loading a scene, the frame loop, Invoke, messages, and PlayerPrefs kept in memory for the run.
// Sounds, animator values and opened addresses are printed to standard output, as are print and Debug.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's part. Load builds a scene through Build, then calls Awake and OnEnable of its scripts,
	/// then Start. Frame runs Update and fires each Invoke whose delay has passed in scaled time; the
	/// last scene asked for by Application.LoadLevel is loaded at the end of the frame.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		public static readonly Dictionary<string, int> Prefs = new Dictionary<string, int> ();
		public static string[] Scenes = new string[0];
		public static string Scene, Asked;
		public static Action<string> Build;
		static readonly List<(MonoBehaviour script, string method, double time)> invokes = new List<(MonoBehaviour, string, double)> ();
		/// <summary>Scaled seconds since the start, in double so that 50 frames of 0.02 make 1 s.</summary>
		static double clock;

		public static void Load (string scene)
		{
			Objects.Clear ();
			invokes.Clear ();
			Scene = scene;
			Asked = null;
			Build (scene);
			var scripts = Scripts ();
			foreach (var script in scripts) {
				Send (script, "Awake");
				Send (script, "OnEnable");
			}
			foreach (var script in scripts)
				Send (script, "Start");
		}

		public static void Frame (float seconds, Action physics = null)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			if (physics != null)
				physics ();
			foreach (var script in Scripts ())
				Send (script, "Update");
			foreach (var due in invokes.Where (i => i.time <= clock + 1e-6).ToList ()) {
				invokes.Remove (due);
				Send (due.script, due.method);
			}
			LoadAsked ();
		}

		public static void LoadAsked ()
		{
			if (Asked != null)
				Load (Asked);
		}

		internal static void Invoke (MonoBehaviour script, string method, float delay)
		{
			invokes.Add ((script, method, clock + delay));
		}

		static List<MonoBehaviour> Scripts ()
		{
			return Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		/// <summary>
		/// Calls a script's method by name, private ones too, as Unity sends its messages. An exception
		/// in the script is printed, as Unity's console shows it, and the frame goes on.
		/// </summary>
		public static bool Send (MonoBehaviour script, string message, params object[] args)
		{
			var method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			try {
				method.Invoke (script, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + " in " + script.GetType ().Name + "." + message + ": " + e.InnerException.Message);
			}
			return true;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public override string ToString ()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public class GameObject
	{
		public string name, tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SendMessage (string methodName, object value)
		{
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Send (script, methodName, value);
		}

		public static GameObject Find (string name)
		{
			return Engine.Objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.Objects.FirstOrDefault (o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public bool IsChildOf (Transform ancestor)
		{
			return this == ancestor || (parent != null && parent.IsChildOf (ancestor));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Debug.Log (message);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.Invoke (this, methodName, time);
		}

		public static T FindObjectOfType<T> ()
		{
			return Engine.Objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}

		/// <summary>Removes the object with its children from the scene.</summary>
		public static void Destroy (GameObject obj)
		{
			Engine.Objects.RemoveAll (o => o.transform.IsChildOf (obj.transform));
			obj.transform.parent = null;
		}
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class AudioSource : Behaviour
	{
		public void Play ()
		{
			Debug.Log (gameObject.name + " plays");
		}
	}

	public class Animator : Behaviour
	{
		public void SetBool (string name, bool value)
		{
			Debug.Log (gameObject.name + " animator " + name + " = " + value);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				var found = GameObject.FindGameObjectWithTag ("MainCamera");
				return found == null ? null : found.GetComponent<Camera> ();
			}
		}
	}

	public static class PlayerPrefs
	{
		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return Engine.Prefs.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Engine.Prefs [key] = value;
		}

		public static void DeleteAll ()
		{
			Engine.Prefs.Clear ();
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class Application
	{
		public static int loadedLevel { get { return Array.IndexOf (Engine.Scenes, Engine.Scene); } }

		public static void LoadLevel (string name)
		{
			Engine.Asked = name;
		}

		public static void LoadLevel (int index)
		{
			Engine.Asked = Engine.Scenes [index];
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("opens " + url);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("error: " + message);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill;

		/// <summary>Clamped to 0..1, as in Unity.</summary>
		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0f, 1f); }
		}
	}
}
