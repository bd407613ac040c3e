// A small working replacement for the Standard Assets' cross-platform input: ButtonHandler presses and
// releases a named virtual button, and CrossPlatformInputManager.GetButton reads its state back.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly HashSet<string> pressed = new HashSet<string> ();

		public static void SetButtonDown (string name)
		{
			pressed.Add (name);
		}

		public static void SetButtonUp (string name)
		{
			pressed.Remove (name);
		}

		public static bool GetButton (string name)
		{
			return pressed.Contains (name);
		}
	}

	public class ButtonHandler : MonoBehaviour
	{
		public void SetDownState122 (string name)
		{
			CrossPlatformInputManager.SetButtonDown (name);
		}

		public void SetUpState122 (string name)
		{
			CrossPlatformInputManager.SetButtonUp (name);
		}
	}
}
