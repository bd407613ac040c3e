/*
 * Reacts to what this object touches. A trigger tagged "checkpointlight" plays a sound and is
 * switched off. A collision with a "Hurdle" ends the run: the selected car's rigidbody becomes
 * kinematic, its fourth child is enabled, the controls are hidden and GamePlayScript.GameStart is
 * cleared. One second later GamePlayScript shows the game-over sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPointsScript : MonoBehaviour {

    Text cashText ;
	public static float cashPrice ;
	bool checkpointPassed;

	GameObject Controls; 
	AudioSource loseSound;
	AudioSource checkpointSound;

	bool gameEnd;

	// Use this for initialization
	void Start () {
		gameEnd = false;
		loseSound = GameObject.Find ("LoseAudioEffect").GetComponent<AudioSource> ();
		checkpointSound = GameObject.Find ("checkPointSoundEffect").GetComponent<AudioSource> ();
		Controls = GameObject.Find ("Controls");
		checkpointPassed = false;
		 cashPrice = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "checkpointlight") {
			// The light is disabled so each checkpoint fires once. checkpointPassed then stays true for
			// one second.
			other.gameObject.SetActive (false);

			checkpointPassed = true;
			checkpointSound.Play ();
			Invoke ("ResetCheckpointPassed", 1f);
	   }
	}

	void ResetCheckpointPassed()
	{
		checkpointPassed = false;
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Hurdle" )
	   {
			// gameEnd makes the fail sequence run once, even if the car keeps touching hurdles.
			if (!gameEnd) {
				VehicleManager.SelectedCar.transform.GetChild (3).gameObject.SetActive (true);
				VehicleManager.SelectedCar.GetComponent<Rigidbody> ().isKinematic = true;
				loseSound.Play ();
				Controls.SetActive (false);

				gameEnd = true;
				GamePlayScript.GameStart = false;
				Invoke ("GameFail", 1f);
			}
		}
	}
	void GameFail()
	{
		print ("Failllll");
		FindObjectOfType<GamePlayScript> ().ShowGameOver ();
	}
}
