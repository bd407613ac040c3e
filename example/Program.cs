// The start: plays the engine's and the player's part. It loads the scene named by its argument, else
// BusSelection (Scenes.cs builds them), then reads one action a line from standard input until it ends,
// and prints after each line what changed on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
	const float FrameLength = 0.02f;

	static Program ()
	{
		Engine.Scenes = Scenes.Names;
		Engine.Build = Scenes.Build;
	}

	public static void Main (string[] args)
	{
		Do ("load " + (args.Length > 0 ? args [0] : "BusSelection"));
		string line;
		while ((line = Console.ReadLine ()) != null)
			Do (line);
	}

	/// <summary>Plays one input line, loads the scene a script asked for, and prints what changed.</summary>
	public static void Do (string line)
	{
		var before = Screen ();
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			if (words.Length > 0 && !Act (words))
				Console.WriteLine ("cannot read: " + line);
		} catch (Exception e) {
			Console.WriteLine ("cannot read: " + line + " (" + e.Message + ")");
		}
		Engine.LoadAsked ();
		var after = Screen ();
		foreach (var pair in after.Where (p => !before.ContainsKey (p.Key) || before [p.Key] != p.Value))
			Console.WriteLine (pair.Key + ": " + pair.Value);
		foreach (var key in before.Keys.Except (after.Keys))
			Console.WriteLine (key + ": gone");
	}

	static bool Act (string[] words)
	{
		switch (words [0]) {
		case "load":
			Engine.Load (words [1]);
			return true;
		case "pref":
			PlayerPrefs.SetInt (words [1], int.Parse (words [2]));
			return true;
		case "click":
			return Click (words [1], words.Skip (2).Select (Argument).ToArray ());
		case "wait":
			Run (Seconds (words [1]), null);
			return true;
		case "enter":
			return Meet ("OnTriggerEnter", words [1], words.ElementAtOrDefault (2), 0);
		case "stay":
			return Meet ("OnTriggerStay", words [1], words.ElementAtOrDefault (3), Seconds (words [2]));
		case "exit":
			return Meet ("OnTriggerExit", words [1], words.ElementAtOrDefault (2), 0);
		case "hit":
			return Meet ("OnCollisionEnter", words [1], words.ElementAtOrDefault (2), 0);
		}
		return false;
	}

	static float Seconds (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static object Argument (string word)
	{
		int number;
		return int.TryParse (word, out number) ? number : bool.Parse (word);
	}

	/// <summary>Presses the button wired to a public method of a script in the loaded scene.</summary>
	static bool Click (string target, object[] args)
	{
		var name = target.Split ('.');
		var type = typeof (GamePlayScript).Assembly.GetType (name [0]);
		var script = type == null ? null : (MonoBehaviour) typeof (MonoBehaviour).GetMethod ("FindObjectOfType").MakeGenericMethod (type).Invoke (null, null);
		return script != null && type.GetMethod (name [1]) != null && Engine.Send (script, name [1], args);
	}

	static void Run (float seconds, Action physics)
	{
		for (int frame = 0; frame < Math.Round (seconds / FrameLength); frame++)
			Engine.Frame (FrameLength, physics);
	}

	/// <summary>
	/// The object named who (the player when left out) meets the active object tagged tag: once, or
	/// each frame for seconds. A collider that is off meets nothing.
	/// </summary>
	static bool Meet (string message, string tag, string who, float seconds)
	{
		var other = GameObject.FindGameObjectWithTag (tag);
		var self = GameObject.Find (who ?? "Player");
		if (other == null || self == null)
			return false;
		var collider = other.GetComponent<Collider> ();
		if (!collider.enabled) {
			Console.WriteLine (other.name + " has its collider off");
			return true;
		}
		object arg = message == "OnCollisionEnter" ? new Collision { gameObject = other } : collider;
		if (seconds > 0)
			Run (seconds, () => self.SendMessage (message, arg));
		else
			self.SendMessage (message, arg);
		return true;
	}

	/// <summary>What the screen shows: one line an object, then the scene, the time scale, PlayerPrefs and the virtual button.</summary>
	static Dictionary<string, string> Screen ()
	{
		var screen = new Dictionary<string, string> ();
		foreach (var o in Engine.Objects) {
			var parts = new List<string> { o.activeSelf ? "shown" : "hidden" };
			var text = o.GetComponent<Text> ();
			if (text != null)
				parts.Add (text.enabled ? "text \"" + text.text + "\"" : "text off");
			var image = o.GetComponent<Image> ();
			if (image != null)
				parts.Add ("fill " + image.fillAmount.ToString ("0.###", CultureInfo.InvariantCulture));
			var body = o.GetComponent<Rigidbody> ();
			if (body != null && body.isKinematic)
				parts.Add ("kinematic");
			var collider = o.GetComponent<Collider> ();
			if (collider != null && !collider.enabled)
				parts.Add ("collider off");
			if (o.GetComponent<Camera> () != null)
				parts.Add ("at " + o.transform.position);
			screen [o.name] = string.Join (", ", parts);
		}
		screen ["scene"] = Engine.Scene;
		screen ["Time.timeScale"] = Time.timeScale.ToString (CultureInfo.InvariantCulture);
		foreach (var pref in Engine.Prefs)
			screen ["PlayerPrefs " + pref.Key] = pref.Value.ToString ();
		screen ["Fire3"] = CrossPlatformInputManager.GetButton ("Fire3") ? "pressed" : "released";
		return screen;
	}
}
