using UnityEngine;

/// <summary>
/// Shows the car chosen on the selection screen and hides the others. PlayerPrefs "SelectedCar" is
/// 1-based, as BusSelectionScript saves it, so car n is Cars[n-1]. SelectedCar is the car shown.
/// </summary>
public class VehicleManager : MonoBehaviour {

	public GameObject[] Cars;
	public static GameObject SelectedCar;

	void Awake () {
		var selected = PlayerPrefs.GetInt ("SelectedCar", 1);
		for (int x = 0; x < Cars.Length; x++)
		{
			Cars [x].SetActive (x == selected - 1);
		}
		SelectedCar = Cars [selected - 1];
	}
}
