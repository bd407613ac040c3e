/*
 * Holds one static flag, init, which starts false and is shared across scenes.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {
	public static bool init = false;
}
