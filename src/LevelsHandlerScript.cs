using UnityEngine;

/// <summary>
/// Holds the level's checkpoints in order. point counts the checkpoints passed (pointScript adds one
/// each), so the next one to show is Points[point].
/// </summary>
public class LevelsHandlerScript : MonoBehaviour {

	public GameObject[] Points;
	public static int point;

	void Awake () {
		point = 0;
		for (int x = 0; x < Points.Length; x++)
		{
			Points [x].SetActive (x == 0);
		}
	}

	public void EnableNextPoint () {
		if (point < Points.Length) {
			Points [point].SetActive (true);
		}
	}
}
