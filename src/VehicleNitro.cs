using UnityEngine;

public class VehicleNitro : MonoBehaviour {
	/// <summary>
	/// Set while the nitro button is held, through GamePlayScript.NitroClicked.
	/// </summary>
	public static bool isNitro;
}
