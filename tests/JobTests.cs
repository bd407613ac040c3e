// One test for each job of ../shared/jobs.md, in its order.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>
/// Each fact feeds Program's input lines ("load", "pref", "click", "wait", "enter", "stay", "hit")
/// and then checks the scene objects, PlayerPrefs and printed lines the scripts left behind.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void OpenTheSelectionScreen ()
	{
		// The single "wait 0.02" runs exactly one frame, since Run rounds 0.02 / 0.02 to 1, so
		// every loaded script has had one Update.
		var said = Lines ("pref Cash 700", "load BusSelection", "wait 0.02");
		var selection = Find<BusSelectionScript> ();
		Assert.Equal (new[] { true, false, false, false }, selection.Cars.Select (c => c.activeSelf));
		Assert.Equal (" 700", selection.cashText.text);
		Assert.Equal (new[] { 2, 3, 4, 1 }, new[] { "Video2", "Video3", "Video4", "First" }.Select (k => PlayerPrefs.GetInt (k)));
		Assert.True (!selection.left.activeSelf && selection.right.activeSelf);
		Assert.Contains ("Chartboost caches an interstitial at LevelStart", said);
		Assert.DoesNotContain ("Chartboost shows", said);
		// The LevelStart interstitial is expected only after time passes: one more second is 50
		// frames of 0.02.
		Assert.Contains ("Chartboost shows an interstitial at LevelStart", Lines ("wait 1"));
		// Reloading BusSelection with a spent Video2 counter and a chosen car expects the screen
		// to set both back.
		Lines ("pref Video2 1", "pref SelectedCar 3", "load BusSelection");
		Assert.Equal (1, PlayerPrefs.GetInt ("Video2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedCar"));
	}

	[Fact]
	public void BrowseVehicles ()
	{
		// With only Bus3Status set, one step right lands on car 2 (Cars[1]), which is still locked
		// and shows its price.
		Lines ("pref Bus3Status 1", "load BusSelection", "click BusSelectionScript.RightClicked", "click BusSelectionScript.MoveRight", "click CameraMove.MoveRight");
		var selection = Find<BusSelectionScript> ();
		Assert.Equal (new[] { false, true, false, false }, selection.Cars.Select (c => c.activeSelf));
		Assert.True (selection.Locked.activeSelf && selection.BuyButton.activeSelf && !selection.SelectButton.activeSelf);
		Assert.Equal ("800$", selection.BusPriceText.text);
		Assert.True (selection.Btn1.activeSelf);
		Assert.Equal ("2", selection.vidText2.text);
		Assert.Equal (10, Camera.main.transform.position.x);
		// Two more steps right reach the fourth and last car, so the right arrow is expected to
		// hide; one step left then shows car 3, unlocked by Bus3Status.
		Lines ("click BusSelectionScript.RightClicked", "click BusSelectionScript.RightClicked", "wait 0.02");
		Assert.False (selection.right.activeSelf);
		Lines ("click BusSelectionScript.LeftClicked", "click CameraMove.MoveLeft");
		Assert.True (selection.Cars [2].activeSelf && selection.SelectButton.activeSelf && !selection.Locked.activeSelf);
		Assert.True (selection.Btn2.activeSelf && !selection.Btn1.activeSelf && !selection.Btn3.activeSelf);
		Assert.Equal (5, Camera.main.transform.position.x);
	}

	[Fact]
	public void BuyAVehicleWithCash ()
	{
		// Car 2 costs busPrices[0] = 800, so buying it with 1000 is expected to leave 1000 - 800 =
		// 200.
		Lines ("pref Cash 1000", "load BusSelection", "click BusSelectionScript.RightClicked", "click BusSelectionScript.BuyButtonClicked");
		var selection = Find<BusSelectionScript> ();
		Assert.True (selection.BuyDialog.activeSelf);
		Lines ("click BusSelectionScript.NoButtonClickedBuyDialog");
		Assert.True (!selection.BuyDialog.activeSelf && selection.BuyButton.activeSelf && selection.Locked.activeSelf);
		Lines ("click BusSelectionScript.BuyButtonClicked", "click BusSelectionScript.YesButtonClickedBuyDialog");
		Assert.Equal (1, PlayerPrefs.GetInt ("Bus2Status"));
		Assert.Equal (200, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal ("200", selection.cashText.text);
		Assert.True (selection.SelectButton.activeSelf && !selection.BuyDialog.activeSelf);
	}

	[Fact]
	public void SelectAVehicle ()
	{
		Lines ("pref Bus2Status 1", "load BusSelection", "click BusSelectionScript.RightClicked");
		var loading = Find<BusSelectionScript> ().Loading;
		Lines ("click BusSelectionScript.SelectButtonClicked");
		Assert.Equal (2, PlayerPrefs.GetInt ("SelectedCar"));
		Assert.True (loading.activeSelf);
		Assert.Equal ("LevelSelection", Engine.Scene);
		// Selecting the still-locked third car is expected to open the buy dialog instead of
		// loading LevelSelection, keeping SelectedCar at 1.
		Lines ("pref Cash 2000", "load BusSelection", "click BusSelectionScript.RightClicked", "click BusSelectionScript.RightClicked", "click BusSelectionScript.SelectButtonClicked");
		Assert.Equal ("BusSelection", Engine.Scene);
		Assert.True (Find<BusSelectionScript> ().BuyDialog.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedCar"));
	}

	[Fact]
	public void UnlockAVehicleByRewardedVideos ()
	{
		// The first load set Video2 to 2, and Advertisement reports Finished by default, so each
		// video counts one down; the car unlocks at 0.
		Lines ("load BusSelection", "click BusSelectionScript.RightClicked", "click BusSelectionScript.ShowRewardedVideoVehicle");
		var selection = Find<BusSelectionScript> ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Video2"));
		Assert.Equal ("1", selection.vidText2.text);
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus2Status"));
		Lines ("click BusSelectionScript.ShowRewardedVideoVehicle", "click BusSelectionScript.ShowRewardedVideoVehicle");
		Assert.Equal (0, PlayerPrefs.GetInt ("Video2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Bus2Status"));
		Assert.True (selection.SelectButton.activeSelf && !selection.Locked.activeSelf && !selection.BuyButton.activeSelf);
	}

	[Fact]
	public void TheOtherSelectionButtons ()
	{
		// UnlockAll_Vehicles is expected to set every BusNStatus to 1 at once and refresh the car
		// on screen.
		Lines ("load BusSelection", "click BusSelectionScript.RightClicked", "click BusSelectionScript.UnlockAll_Vehicles");
		var selection = Find<BusSelectionScript> ();
		Assert.All (new[] { 1, 2, 3, 4 }, n => Assert.Equal (1, PlayerPrefs.GetInt ("Bus" + n + "Status")));
		Assert.True (selection.SelectButton.activeSelf && !selection.Locked.activeSelf && !selection.BuyButton.activeSelf);
		Lines ("click BusSelectionScript.UnlockBTN_Fun", "click BusSelectionScript.showPurchseDialouge");
		Assert.True (!selection.UnlockBtn.activeSelf && selection.PurchaseDialouge.activeSelf);
		Lines ("click BusSelectionScript.HidePurchseDialouge");
		Assert.False (selection.PurchaseDialouge.activeSelf);
		Lines ("click BusSelectionScript.BackButtonClicked");
		Assert.Equal ("MainMenu", Engine.Scene);
	}

	[Fact]
	public void StartALevel ()
	{
		// SelectedCar 3 is 1-based, so VehicleManager shows Cars[2]; C_Level 2 is expected to name
		// the level "Level2".
		var said = Lines ("pref SelectedCar 3", "pref C_Level 2", "load Level1");
		var play = Find<GamePlayScript> ();
		Assert.True (play.stick.activeSelf && !play.buttons.activeSelf && !play.tilt.activeSelf);
		Assert.Equal ("Level2", play.levelText.text);
		Assert.Equal (120, GamePlayScript.currentTime);
		var cars = Find<VehicleManager> ().Cars;
		Assert.Equal (new[] { false, false, true, false }, cars.Select (c => c.activeSelf));
		Assert.Same (cars [2], VehicleManager.SelectedCar);
		Assert.Equal (new[] { true, false, false }, Find<LevelsHandlerScript> ().Points.Select (p => p.activeSelf));
		Assert.Contains ("Chartboost caches an interstitial at GameOver", said);
		Assert.Contains ("Chartboost caches an interstitial at Pause", said);
		Assert.False (Named ("WinnerAudioEffect").activeSelf);
	}

	[Fact]
	public void LevelClock ()
	{
		// A 1.5 s wait is 75 frames at timeScale 1, which the clock is expected to show as "1 :
		// 58" from LevelTime 120.
		Lines ("load Level1", "wait 1.5");
		var play = Find<GamePlayScript> ();
		var point = Find<pointScript> ();
		Assert.Equal ("1 : 58", play.TimeText.text);
		Lines ("wait 120");
		Assert.True (point.StuntFailedDialouge.activeSelf);
		Assert.InRange (point.videoBar.fillAmount, 0.1f, 0.2f);
		Lines ("click pointScript.FillTimeAgain");
		Assert.Equal (0, point.videoBar.fillAmount);
		Lines ("click GamePlayScript.OK_Click", "wait 13.5");
		Assert.True (play.FailDialog.activeSelf);
	}

	[Fact]
	public void PassCheckpoints ()
	{
		// FindGameObjectWithTag takes the first active tagged object; LevelsHandlerScript.Awake
		// hid all but CheckPoint1, so that is the one the player enters.
		var said = Lines ("load Level1", "enter CheckPoint");
		Assert.Equal (new[] { false, true, false }, Find<LevelsHandlerScript> ().Points.Select (p => p.activeSelf));
		Assert.Equal (1, LevelsHandlerScript.point);
		Assert.Contains ("checkPointSoundEffect plays", said);
		said = Lines ("enter checkpointlight");
		Assert.False (Named ("checkpointlight").activeSelf);
		Assert.Contains ("checkPointSoundEffect plays", said);
	}

	[Fact]
	public void Crash ()
	{
		// "hit" sends OnCollisionEnter to the Player's scripts with a Collision whose gameObject
		// is the object tagged "Hurdle", not the one tagged "hurdle".
		var said = Lines ("load Level1", "hit Hurdle");
		var car = VehicleManager.SelectedCar;
		var play = Find<GamePlayScript> ();
		// Cars are built with five hidden children, so GetChild(3) is "CarN child3"; SelectedCar
		// was set when VehicleManager woke.
		Assert.True (car.transform.GetChild (3).gameObject.activeSelf && car.GetComponent<Rigidbody> ().isKinematic);
		Assert.Contains ("LoseAudioEffect plays", said);
		Assert.False (play.Controls.activeSelf);
		// A second hit is expected to play no lose sound.
		Assert.DoesNotContain ("LoseAudioEffect plays", Lines ("hit Hurdle"));
		Lines ("wait 1");
		Assert.True (play.failedImg.enabled);
		Assert.Contains ("Google shows an interstitial", Lines ("wait 2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("AdInter"));
		Lines ("wait 1");
		Assert.True (play.FailDialog.activeSelf);
		// Once timeScale is 0, Engine.Frame adds 0 to the clock, so no further Invoke falls due
		// until it is set back.
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void ParkInTheFinalPosition ()
	{
		// "stay ... 1" sends OnTriggerStay before Update in each of 50 frames; the bar is expected
		// at 0.3 after the first point.
		Lines ("pref Cash 100", "pref C_Level 1", "load Level1", "stay FinalPosFirstPoint 1");
		var bar = Named ("FillBar").GetComponent<Image> ();
		Assert.Equal (0.3f, bar.fillAmount);
		Lines ("stay FinalPos2Point 0.1");
		Assert.Equal (0.6f, bar.fillAmount);
		Lines ("stay FinalPos3Point 0.1");
		var car = VehicleManager.SelectedCar;
		// Image clamps fillAmount to 0..1, so 1 is the full bar after the third point.
		Assert.Equal (1, bar.fillAmount);
		Assert.True (car.GetComponent<Rigidbody> ().isKinematic && car.transform.GetChild (2).gameObject.activeSelf && car.transform.GetChild (4).gameObject.activeSelf);
		Assert.True (!Named ("MainCamera").activeSelf && Named ("WinnerAudioEffect").activeSelf);
		var said = Lines ("wait 4");
		var play = Find<GamePlayScript> ();
		Assert.False (play.Controls.activeSelf);
		// Cash starts at 100 and ends at 600, while CashText expects the 500 won; C_Level 1
		// expects T_Levels 2.
		Assert.Equal (600, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal ("500", play.CashText.text);
		Assert.Equal (2, PlayerPrefs.GetInt ("T_Levels"));
		Assert.True (play.completeImg.enabled);
		Assert.Contains ("Google shows an interstitial", said);
		Assert.True (play.CompleteDialog.activeSelf && play.RateDialouge.activeSelf);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void StuntFinishAndHazards ()
	{
		// The tagged finalPos object has one hidden child, "finalPos child", which the finish is
		// expected to show.
		var said = Lines ("load Level1", "enter finalPos");
		var play = Find<GamePlayScript> ();
		Assert.True (play.completeImg.enabled);
		Assert.Contains ("winerSoundEffect plays", said);
		Assert.True (Named ("finalPos child").activeSelf);
		Assert.True (CrossPlatformInputManager.GetButton ("Fire3"));
		Lines ("wait 2");
		Assert.False (CrossPlatformInputManager.GetButton ("Fire3"));
		Lines ("wait 1");
		Assert.True (play.CompleteDialog.activeSelf);
		foreach (var tag in new[] { "Finish", "JHAZ", "hurdle" }) {
			// Each hazard tag gets a freshly loaded scene, so the checks do not see the previous
			// hazard's dialogs; after the loop the last scene stays loaded.
			said = Lines ("load Level1", "enter " + tag, "wait 0.02");
			Assert.Contains ("Player animator Death = True", said);
			Assert.Contains ("LoseAudioEffect plays", said);
			Assert.True (Find<pointScript> ().StuntFailedDialouge.activeSelf);
		}
		Lines ("wait 10.5");
		Assert.False (Find<pointScript> ().StuntFailedDialouge.activeSelf);
		Assert.True (Find<pointScript> ().VideoBTN.activeSelf);
		Lines ("wait 3.5");
		Assert.True (Find<GamePlayScript> ().FailDialog.activeSelf);
	}

	[Fact]
	public void Pause ()
	{
		var said = Lines ("load Level1", "click GamePlayScript.pausebuttonclicked");
		Assert.Contains ("PauseMenuSound plays", said);
		Assert.True (Find<GamePlayScript> ().PauseDialouge.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("Unity Ads shows a video", said);
		Assert.Equal (1, PlayerPrefs.GetInt ("Adcall1"));
	}

	[Fact]
	public void RatePrompt ()
	{
		// A 3.1 s wait is about 155 frames, past the time the rate prompt is expected to appear
		// after the stunt finish.
		Lines ("load Level1", "enter finalPos", "wait 3.1");
		var play = Find<GamePlayScript> ();
		Assert.True (play.RateDialouge.activeSelf);
		Assert.Contains ("opens market://details?id=", Lines ("click GamePlayScript.LikeClicked"));
		Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
		Assert.False (play.RateDialouge.activeSelf);
		// Resetting AlreadyRated and RateCont lets the prompt show again on a new finish.
		Lines ("pref AlreadyRated 0", "pref RateCont 0", "load Level1", "enter finalPos", "wait 3.1");
		play = Find<GamePlayScript> ();
		Assert.True (play.RateDialouge.activeSelf);
		Lines ("click GamePlayScript.LaterClicked");
		Assert.False (play.RateDialouge.activeSelf);
	}

	[Fact]
	public void CompleteDialog ()
	{
		Lines ("pref C_Level 3", "load Level1");
		var first = Find<GamePlayScript> ();
		// Load clears Engine.Objects and builds new scripts, so NotSame confirms a real reload
		// with C_Level moved from 3 to 4.
		Lines ("click GameCompleteScript.NextClicked");
		var second = Find<GamePlayScript> ();
		Assert.Equal (4, PlayerPrefs.GetInt ("C_Level"));
		Assert.NotSame (first, second);
		Assert.Equal ("Level4", second.levelText.text);
		Lines ("click GameCompleteScript.RestartClicked");
		Assert.NotSame (second, Find<GamePlayScript> ());
		// Pausing first sets timeScale to 0, so going home is expected to set it back to 1.
		Lines ("click GamePlayScript.pausebuttonclicked", "click GameCompleteScript.HomeClicked");
		Assert.Equal ("MainMenu", Engine.Scene);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void FailDialog ()
	{
		Lines ("load Level1");
		var first = Find<GamePlayScript> ();
		Lines ("click GameFailedScript.RestartClicked");
		Assert.Equal ("Level1", Engine.Scene);
		Assert.NotSame (first, Find<GamePlayScript> ());
		Lines ("click GamePlayScript.pausebuttonclicked", "click GameFailedScript.HomeClicked");
		Assert.Equal ("MainMenu", Engine.Scene);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void DrivingInputs ()
	{
		// Program.Argument parses "-1" and "1" as ints and "true" with bool.Parse; Engine.Send
		// passes them only to methods that take parameters.
		Lines ("load Level1", "click GamePlayScript.SetSteerValue -1", "click GamePlayScript.SetForward_Intt 1", "click GamePlayScript.NitroClicked true");
		Assert.Equal (-1, GamePlayScript.SterrValue);
		Assert.Equal (1, GamePlayScript.Forward_valueintt);
		Assert.True (VehicleNitro.isNitro);
		Lines ("click GamePlayScript.NitroClicked false");
		Assert.False (VehicleNitro.isNitro);
	}

	[Fact]
	public void Destroyer ()
	{
		// Naming "Destroyer" as who sends the trigger to DestroyerScript; Destroy drops an object
		// with its children, and the hazard's parent is expected gone too while the Hurdle stays.
		Lines ("load Level1", "enter JHAZ Destroyer", "enter Hurdle Destroyer");
		Assert.DoesNotContain (Engine.Objects, o => o.name == "JHAZ" || o.name == "JHAZ parent");
		Assert.Contains (Engine.Objects, o => o.name == "Hurdle");
	}
}
