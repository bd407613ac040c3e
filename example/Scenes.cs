// The two scenes that the scripts expect, built afresh at each load with the engine stand-in's own API,
// as the editor would set them up. Any other scene (MainMenu, LevelSelection) holds no script of this
// project.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
	public static readonly string[] Names = { "MainMenu", "BusSelection", "LevelSelection", "Level1" };

	/// <summary>Dialogs, the video buttons, Loading and BuyButton start hidden.</summary>
	static readonly Regex StartsHidden = new Regex ("Dialo|^Btn|^Video|^Loading$|^BuyButton$");

	public static void Build (string scene)
	{
		if (scene == "BusSelection")
			BusSelection ();
		else if (scene == "Level1")
			Level1 ();
		else
			Debug.Log ("scene " + scene + " is loaded; it holds no script of this project");
	}

	static void BusSelection ()
	{
		var selection = new GameObject ("BusSelection").AddComponent<BusSelectionScript> ();
		selection.Cars = Cars (false);
		selection.busPrices = new[] { 800, 1200, 1500 };
		Fill (selection);
		var camera = new GameObject ("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraMove> ();
	}

	static void Level1 ()
	{
		var game = new GameObject ("GamePlay");
		var play = game.AddComponent<GamePlayScript> ();
		play.LevelTime = 120;
		play.Controls = new GameObject ("Controls");
		play.stick = Child (play.Controls, "stick", true);
		play.buttons = Child (play.Controls, "buttons", true);
		play.tilt = Child (play.Controls, "tilt", true);
		Fill (play);
		game.AddComponent<GameCompleteScript> ();
		Fill (game.AddComponent<GameFailedScript> ());
		new GameObject ("VehicleManager").AddComponent<VehicleManager> ().Cars = Cars (true);
		new GameObject ("LevelsHandler").AddComponent<LevelsHandlerScript> ().Points = Enumerable.Range (1, 3).Select (n => Tagged ("CheckPoint", "CheckPoint" + n)).ToArray ();
		var player = Tagged ("Player", "Player");
		player.AddComponent<Animator> ();
		player.AddComponent<CheckPointsScript> ();
		player.AddComponent<FinalPositionScript> ();
		Fill (player.AddComponent<pointScript> ());
		new GameObject ("MainCamera");
		new GameObject ("FillBar").AddComponent<Image> ();
		foreach (var sound in new[] { "LoseAudioEffect", "checkPointSoundEffect", "winerSoundEffect", "PauseMenuSound" })
			new GameObject (sound).AddComponent<AudioSource> ();
		new GameObject ("WinnerAudioEffect");
		new GameObject ("GoogleMobileAds").AddComponent<GoogleMobileAdsDemoScript> ();
		new GameObject ("ButtonHandler").AddComponent<ButtonHandler> ();
		foreach (var tag in new[] { "checkpointlight", "Hurdle", "FinalPosFirstPoint", "FinalPos2Point", "FinalPos3Point", "Finish", "hurdle" })
			Tagged (tag, tag);
		Child (Tagged ("finalPos", "finalPos"), "finalPos child", false);
		Tagged ("JHAZ", "JHAZ").transform.parent = new GameObject ("JHAZ parent").transform;
		new GameObject ("Destroyer").AddComponent<DestroyerScript> ();
	}

	/// <summary>Four cars; in a level each has a Rigidbody and five hidden children, and stays hidden until VehicleManager shows it.</summary>
	static GameObject[] Cars (bool inLevel)
	{
		return Enumerable.Range (1, 4).Select (n => {
			var car = new GameObject ("Car" + n);
			if (inLevel) {
				car.SetActive (false);
				car.AddComponent<Rigidbody> ();
				for (int child = 0; child < 5; child++)
					Child (car, "Car" + n + " child" + child, false);
			}
			return car;
		}).ToArray ();
	}

	static GameObject Child (GameObject parent, string name, bool shown)
	{
		var child = new GameObject (name);
		child.transform.parent = parent.transform;
		child.SetActive (shown);
		return child;
	}

	static GameObject Tagged (string tag, string name)
	{
		var tagged = new GameObject (name) { tag = tag };
		tagged.AddComponent<BoxCollider> ();
		return tagged;
	}

	/// <summary>
	/// Fills each unset GameObject, Text and Image field with a new object named after the field. A text
	/// named ...Img starts off.
	/// </summary>
	static void Fill (MonoBehaviour script)
	{
		var kinds = new[] { typeof (GameObject), typeof (Text), typeof (Image) };
		foreach (var field in script.GetType ().GetFields ().Where (f => kinds.Contains (f.FieldType) && f.GetValue (script) == null)) {
			var o = new GameObject (field.Name);
			o.SetActive (!StartsHidden.IsMatch (field.Name));
			object value = o;
			if (field.FieldType == typeof (Text)) {
				var text = o.AddComponent<Text> ();
				text.enabled = !field.Name.EndsWith ("Img");
				value = text;
			}
			if (field.FieldType == typeof (Image))
				value = o.AddComponent<Image> ();
			field.SetValue (script, value);
		}
	}
}
