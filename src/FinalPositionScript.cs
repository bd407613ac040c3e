/*
 * Drives the "FillBar" image as parking progress through three trigger zones tagged
 * FinalPosFirstPoint, FinalPos2Point and FinalPos3Point. Staying in a zone raises the fill and
 * disables the previous zone's box collider. Leaving a zone re-enables that collider and lets
 * Update drain the bar. A fill past 0.6 in the third zone freezes the selected car, enables its
 * third and fifth children, swaps the main camera for the winner audio, and after 0.3 s reports
 * completion to GamePlayScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalPositionScript : MonoBehaviour
{

	Image filledImage;

	bool isInParkingPos = false;

	bool first;
	bool second ;
	bool third;
    GameObject firstGOB;
	GameObject secondGOB;
	GameObject MainCam;

	GameObject Controls;
	GameObject winnerAudio;
	bool gameEnd;
	// Use this for initialization
	void Start () {

		gameEnd = false;
		winnerAudio = GameObject.Find ("WinnerAudioEffect");
		winnerAudio.SetActive (false);
		Controls = GameObject.Find ("Controls");
		MainCam = GameObject.Find ("MainCamera");
		first = true;
		second = false;
		third = false;
		filledImage = GameObject.Find ("FillBar").GetComponent<Image> ();
		isInParkingPos = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// isInParkingPos is set on leaving zone 1 or 2 and cleared only while staying in zone 1,
		// so the bar drains at 0.7 per second; Image keeps fillAmount within 0 to 1.
		if (isInParkingPos) {
			filledImage.fillAmount -= Time.deltaTime*0.7f;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "FinalPosFirstPoint")
		{
			
			isInParkingPos = false;
			filledImage.fillAmount += Time.deltaTime;
			if (filledImage.fillAmount >= 0.3f) {
				filledImage.fillAmount = 0.3f;
			}
			firstGOB = other.gameObject;
		}

		if (other.gameObject.tag == "FinalPos2Point") {
			filledImage.fillAmount += Time.deltaTime * 0.5f;
			// The first zone leaves the bar at 0.3, so the first frame here already passes the
			// check and jumps the fill to 0.6.
			if (filledImage.fillAmount >= 0.3f) {
				filledImage.fillAmount = 0.6f;
			}

			firstGOB.GetComponent<BoxCollider> ().enabled = false;
			secondGOB = other.gameObject;
		}

		if (other.gameObject.tag == "FinalPos3Point" && !gameEnd) {
			secondGOB.GetComponent<BoxCollider> ().enabled = false;
			filledImage.fillAmount += Time.deltaTime * 0.5f;

			// Coming from 0.6, this check passes on the first frame in the zone.
			if (filledImage.fillAmount >= 0.6f) {
				filledImage.fillAmount = 1f;

				VehicleManager.SelectedCar.GetComponent<Rigidbody> ().isKinematic = true;

				VehicleManager.SelectedCar.transform.GetChild (2).gameObject.SetActive (true);
				VehicleManager.SelectedCar.transform.GetChild (4).gameObject.SetActive (true);
				MainCam.SetActive (false);
				winnerAudio.SetActive (true);
				gameEnd = true;
				GamePlayScript.GameStart = false;

				Invoke ("ShowGameFun", 0.3f);
			}
		}
	}

	void ShowGameFun()
	{
		Controls.SetActive (false);
		FindObjectOfType<GamePlayScript> ().ShowGameComplete ();
	}

	void GameComplete()
	{
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "FinalPosFirstPoint")
		{
			firstGOB.GetComponent<BoxCollider> ().enabled = true;
			isInParkingPos = true;
		}
		if (other.gameObject.tag == "FinalPos2Point")
		{
			secondGOB.GetComponent<BoxCollider> ().enabled = true;
			isInParkingPos = true;
		}
	}
}
