/*
 * Runs a level's countdown, control scheme and end-of-level flow, sharing state through statics
 * that other scripts set. Awake caches interstitials and picks the on-screen controls; Start sets
 * the level label and time budget. Update counts down and, at zero, hands off to pointScript's
 * stunt dialog. ShowGameOver and ShowGameComplete hide the controls, schedule an ad after 2 s and
 * a dialog 1 s after that, and the dialog pauses play with Time.timeScale 0.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class GamePlayScript : MonoBehaviour {

    public static bool GameStart ;
    public static bool GameComplete ;

    public GameObject Controls;

    public Text TimeText;
    public Text levelText ;
    public float LevelTime;
    public static  float currentTime;

    public GameObject PauseDialouge;
	public GameObject RateDialouge;
	public GameObject CompleteDialog;
	public GameObject FailDialog;

	public Text completeImg;
	public Text failedImg;

	GameObject environment;
	
	public Text CashText;

	VehicleNitro nitroObj;

	public GameObject FailedPOS;

	GoogleMobileAdsDemoScript google_ads;

	public void SetSteerValue(int i)
	{
		SterrValue = i;
	}

	public void SetForward_Intt(int i)
	{
		Forward_valueintt = i;
	}

	public static int SterrValue;
	public static int Forward_valueintt;

	public GameObject stick,buttons,tilt;



	void Awake()
	{
		Time.timeScale = 1;
		Chartboost.cacheInterstitial (CBLocation.GameOver);
		Chartboost.cacheInterstitial (CBLocation.Pause);
		SetControls ();


	}

	void SetControls()
	{
		// A missing key defaults to 2, the stick. 1 selects buttons and 3 selects tilt; any other
		// value leaves all three as set in the scene.
		var controlMode = PlayerPrefs.GetInt ("Controls", 2);
		if (controlMode == 1) {
			buttons.SetActive (true);
			stick.SetActive (false);
			tilt.SetActive (false);
		} else if (controlMode == 2) {
			stick.SetActive (true);
			tilt.SetActive (false);
			buttons.SetActive (false);
		} else if (controlMode == 3) {
			tilt.SetActive (true);
			stick.SetActive (false);
			buttons.SetActive (false);
		}
	}

	// Use this for initialization
	void Start () {
		google_ads = FindObjectOfType<GoogleMobileAdsDemoScript> ();

		GameStart = true;
        GameComplete = false;
        var lvl = PlayerPrefs.GetInt("C_Level");

        levelText.text = "Level" + lvl;

        // Levels 5 to 20 get 100 more seconds. Each level matches only one range, so the bonus is
        // added once; e.g. level 12 with a LevelTime of 120 gets 220.
        if (lvl == 5 || lvl == 6 || lvl == 7 || lvl == 8 || lvl == 9 || lvl == 10)
        {
            LevelTime += 100;
        }
        if (lvl == 11 || lvl == 12 || lvl == 13)
        {
            LevelTime += 100;
        }
        if (lvl == 14 || lvl == 15 || lvl == 16 || lvl == 17 || lvl == 18 || lvl == 19 || lvl == 20)
        {
            LevelTime += 100;
        }

        currentTime = LevelTime;



    }
	public void LikeClicked()
	{
		Application.OpenURL("market://details?id=com.example.horse.racing.stunts");
		PlayerPrefs.SetInt ("AlreadyRated", 1);
		RateDialouge.SetActive (false);
	}
	public void LaterClicked()
	{
		RateDialouge.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {



		// Ticks and displays the timer while the level runs. On the first frame at or below 0, it
		// opens the stunt dialog and sets GameComplete, so this branch runs only once.
		if (GameStart && !GameComplete &&  currentTime >0 ) {

            
            currentTime -= Time.deltaTime;
            TimeText.text = ToMinuteSeconds(currentTime);
		}    
		else if (GameStart && !GameComplete && currentTime <= 0)
            {
			FindObjectOfType<pointScript> ().ShowStuntDialouge ();
			pointScript.timeLimit = true;
                print("CALLLLL");
                GameComplete = true;
            }

	}
	public void OK_Click()
	{
		pointScript.over = true;
	}
    public void ShowGameOver()
    {   
       failedImg.enabled = true;
		Debug.Log ("ShowGameOver Called");
        GameComplete = true;
		Controls.SetActive (false);
		Invoke ("ShowAdGameOver", 2f);

    }

	void ShowAdGameOver()
	{    
		Invoke ("GameOverFun", 1f);
		Debug.Log ("ShowAD _ Game OVer");
		// Even "AdInter" shows a Google interstitial and odd shows Chartboost, e.g. 0 Google, 1
		// Chartboost. The counter is saved, so the alternation carries across sessions.
		var adCount = PlayerPrefs.GetInt ("AdInter");
		if (adCount % 2 == 0) {
			google_ads.ShowInterstitial ();
		}else{
			Chartboost.showInterstitial (CBLocation.GameOver);
			Debug.Log ("Show Chartboost ad Game Over");
		}
		adCount++;
		PlayerPrefs.SetInt ("AdInter", adCount);
	}
	void GameOverFun()
	{
		FailDialog.SetActive (true);
		Time.timeScale = 0;
	}

    /// <summary>
    /// Adds 500 to the saved cash, while CashText shows only the reward. The next level unlocks
    /// only when the current level equals "T_Levels"; e.g. finishing level 3 with T_Levels 3 stores
    /// 4.
    /// </summary>
    public void ShowGameComplete()
    {
		Invoke ("ShowAdGameComplete", 2f);
        GameComplete = true;
		Debug.Log ("Show Game Complete fun Call ");
        completeImg.enabled = true;
		Controls.SetActive (false);
        var levels = PlayerPrefs.GetInt("T_Levels",1);
        var clevel = PlayerPrefs.GetInt("C_Level");
        var cash = PlayerPrefs.GetInt("Cash");
		print ("CASHE before Complete : "+cash);
		cash += 500;
		CashText.text = 500+"";
        PlayerPrefs.SetInt("Cash", cash);
		print ("CASHE After Complete : "+cash);
		if (clevel==levels)
        {
            levels++;
			print ("NEXT LEVEL");
            PlayerPrefs.SetInt("T_Levels", levels);
        }
    }
	void ShowAdGameComplete()
	{
		Debug.Log ("ShowAD _ Game Complete");
		Invoke ("GameCompleteFun", 1f);
		google_ads.ShowInterstitial ();

	}

	void GameCompleteFun()
	{
		CompleteDialog.SetActive (true);
		var already = PlayerPrefs.GetInt ("AlreadyRated", 0);
		var code = PlayerPrefs.GetInt ("RateCont", 0);

		// Shows the rating prompt on every other completion until the player rates; e.g. RateCont
		// 0 shows it, 1 skips it, 2 shows it.
		if (code % 2 == 0 && already == 0) {
			RateDialouge.SetActive (true);
		} else {
			RateDialouge.SetActive (false);
		}       
		code++;
		PlayerPrefs.SetInt ("RateCont", code);
		Time.timeScale = 0;
	}
	/// <summary>
	/// Truncates to whole seconds and pads the seconds to two digits; e.g. 125.7 gives "2 : 05".
	/// </summary>
	string ToMinuteSeconds(float time)
    {
        int minutes = (int)time / 60;
        int seconds = (int)time % 60;

        if (seconds < 10)
        {
            return minutes + " : 0" + seconds;
        }else
        {
            return minutes + " : " + seconds;
        }
    }


    public void pausebuttonclicked()
    {
		GameObject.Find ("PauseMenuSound").GetComponent<AudioSource> ().Play ();
		Time.timeScale = 0;
		var adCount = PlayerPrefs.GetInt ("Adcall1");
		PauseDialouge.SetActive (true);
		// Even "Adcall1" shows a Unity ad if one is ready, or else a Google interstitial; odd
		// shows Chartboost.
		if (adCount % 2 == 0) {

			if (Advertisement.IsReady ()) {

				print ("Show unity Ad");
				Advertisement.Show ();

			} else {

				print ("Show Google Inter");
				google_ads.ShowInterstitial ();

			}

		} else {
			print ("Show Chartboost on Pause");
			Chartboost.showInterstitial (CBLocation.Pause);
		}
		adCount++;
		PlayerPrefs.SetInt ("Adcall1", adCount);
    }

	public void NitroClicked(bool status)
	{
		VehicleNitro.isNitro = status;
		print ("NitrO" + status);
	}
}
