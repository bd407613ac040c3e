// Plays input lines through the example's own scenes, as its start does, from a clean state, and keeps
// what they print.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play
{
	readonly StringWriter output = new StringWriter ();

	protected Play ()
	{
		PlayerPrefs.DeleteAll ();
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		CrossPlatformInputManager.SetButtonUp ("Fire3");
		Console.SetOut (output);
	}

	/// <summary>Plays the lines and returns what they printed.</summary>
	protected string Lines (params string[] lines)
	{
		var start = output.GetStringBuilder ().Length;
		foreach (var line in lines)
			Program.Do (line);
		return output.ToString ().Substring (start);
	}

	protected static T Find<T> ()
	{
		return MonoBehaviour.FindObjectOfType<T> ();
	}

	protected static GameObject Named (string name)
	{
		return Engine.Objects.First (o => o.name == name);
	}
}
