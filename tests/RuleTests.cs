// The rules and branches that the jobs rest on, grouped by script, each on a path no job test takes.
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test here starts from the base constructor's state: prefs cleared, ads ready and finishing,
/// Fire3 up and console output captured.
/// </summary>
public class BusSelectionRules : Play
{
	[Fact]
	public void TooLittleCashOpensTheNotEnoughCashDialog ()
	{
		// One right click moves to the next bus, and with 799 cash buying it must be refused with
		// the not-enough-cash dialog instead of the buy dialog.
		Lines ("pref Cash 799", "load BusSelection", "click BusSelectionScript.RightClicked", "click BusSelectionScript.BuyButtonClicked");
		var selection = Find<BusSelectionScript> ();
		Assert.True (selection.NotEnoughCashDialog.activeSelf && !selection.BuyDialog.activeSelf);
		// Dismissing the dialog leaves the bus locked and still buyable, and the refused purchase
		// takes no cash.
		Lines ("click BusSelectionScript.OkButtonNotEnoughCash");
		Assert.True (!selection.NotEnoughCashDialog.activeSelf && selection.BuyButton.activeSelf && selection.Locked.activeSelf);
		Assert.Equal (799, PlayerPrefs.GetInt ("Cash"));
	}

	[Fact]
	public void AVideoNotReadySkippedOrFailedChangesNothing ()
	{
		// With no ad ready, the video button stays hidden and clicking it prints no ad.
		Advertisement.ready = false;
		Lines ("load BusSelection", "click BusSelectionScript.RightClicked");
		Assert.False (Find<BusSelectionScript> ().Btn1.activeSelf);
		Assert.DoesNotContain ("Unity Ads shows", Lines ("click BusSelectionScript.ShowRewardedVideoVehicle"));
		Advertisement.ready = true;
		// Skipped and then Failed results are played in turn; Video2 is still 2 and Bus2Status
		// still 0 afterwards, so neither result counts.
		Advertisement.result = ShowResult.Skipped;
		Lines ("click BusSelectionScript.ShowRewardedVideoVehicle");
		Advertisement.result = ShowResult.Failed;
		Lines ("click BusSelectionScript.ShowRewardedVideoVehicle");
		Assert.Equal (2, PlayerPrefs.GetInt ("Video2"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus2Status"));
	}
}

public class GamePlayRules : Play
{
	[Fact]
	public void LevelsFiveToTwentyGetOneHundredSecondsMore ()
	{
		// The pairs probe both edges of the range: levels 4 and 21 start at 120, and levels 5 and
		// 20 start at 220.
		foreach (var (level, time) in new[] { (4, 120), (5, 220), (11, 220), (14, 220), (20, 220), (21, 120) }) {
			Lines ("pref C_Level " + level, "load Level1");
			Assert.Equal (time, GamePlayScript.currentTime);
		}
	}

	[Fact]
	public void ControlModesOneAndThreePickButtonsAndTiltAndOthersLeaveTheScene ()
	{
		// Each array is the expected active state of stick, buttons and tilt. Mode 1 shows only
		// buttons, mode 3 shows only tilt, and mode 9 leaves all three active as the scene had
		// them.
		foreach (var (mode, shown) in new[] { (1, new[] { false, true, false }), (3, new[] { false, false, true }), (9, new[] { true, true, true }) }) {
			Lines ("pref Controls " + mode, "load Level1");
			var play = Find<GamePlayScript> ();
			Assert.Equal (shown, new[] { play.stick.activeSelf, play.buttons.activeSelf, play.tilt.activeSelf });
		}
	}

	[Fact]
	public void TLevelsMovesOnlyWhenTheHighestLevelIsBeaten ()
	{
		// Finishing level 2 while T_Levels is 3 keeps it at 3. Finishing level 3 raises it to 4.
		Lines ("pref T_Levels 3", "pref C_Level 2", "load Level1", "enter finalPos");
		Assert.Equal (3, PlayerPrefs.GetInt ("T_Levels"));
		Lines ("pref C_Level 3", "load Level1", "enter finalPos");
		Assert.Equal (4, PlayerPrefs.GetInt ("T_Levels"));
	}

	[Fact]
	public void TheRatePromptComesOnEveryOtherCompletionAndNeverAfterRating ()
	{
		// The triples are RateCont, AlreadyRated and whether the dialog shows after the 3.1 second
		// wait. A count of 1 gives no prompt, 2 does, and a prior rating suppresses it.
		foreach (var (count, rated, shown) in new[] { (1, 0, false), (2, 0, true), (2, 1, false) }) {
			Lines ("pref RateCont " + count, "pref AlreadyRated " + rated, "load Level1", "enter finalPos", "wait 3.1");
			Assert.Equal (shown, Find<GamePlayScript> ().RateDialouge.activeSelf);
		}
	}

	[Fact]
	public void AdsRotateByAdInterAndAdcall1 ()
	{
		// With AdInter at 1, the game-over ad is a Chartboost interstitial and AdInter advances to
		// 2.
		var said = Lines ("pref AdInter 1", "load Level1", "hit Hurdle", "wait 3.1");
		Assert.Contains ("Chartboost shows an interstitial at GameOver", said);
		Assert.DoesNotContain ("Google shows", said);
		Assert.Equal (2, PlayerPrefs.GetInt ("AdInter"));
		Assert.Contains ("Chartboost shows an interstitial at Pause", Lines ("pref Adcall1 1", "load Level1", "click GamePlayScript.pausebuttonclicked"));
		// Once Unity Ads is not ready, the next pause falls back to Google, and Adcall1 ends at 3.
		Advertisement.ready = false;
		said = Lines ("click GamePlayScript.pausebuttonclicked");
		Assert.Contains ("Google shows an interstitial", said);
		Assert.DoesNotContain ("Unity Ads", said);
		Assert.Equal (3, PlayerPrefs.GetInt ("Adcall1"));
	}

	[Fact]
	public void NextAboveLevelTenGoesToTheMainMenu ()
	{
		// Next from level 10 stores 11 and loads MainMenu instead of another level.
		Lines ("pref C_Level 10", "load Level1", "click GameCompleteScript.NextClicked");
		Assert.Equal (11, PlayerPrefs.GetInt ("C_Level"));
		Assert.Equal ("MainMenu", Engine.Scene);
	}
}

public class FinalPositionRules : Play
{
	[Fact]
	public void ZoneTwoEnteredBelowPointThreeFillsSlowlyUntilThen ()
	{
		// Spending 0.1 s in each zone leaves the bar near 0.15, and 0.4 s more in zone two brings
		// it to exactly 0.6.
		Lines ("load Level1", "stay FinalPosFirstPoint 0.1", "stay FinalPos2Point 0.1");
		var bar = Named ("FillBar").GetComponent<Image> ();
		Assert.InRange (bar.fillAmount, 0.14f, 0.16f);
		Lines ("stay FinalPos2Point 0.4");
		Assert.Equal (0.6f, bar.fillAmount);
	}

	[Fact]
	public void LeavingZoneOneDrainsTheBarUntilItIsBack ()
	{
		// After a full second in zone one, leaving it and waiting 0.2 s drains the bar to about
		// 0.16. A 0.02 s return and another 0.2 s wait leave it near 0.18.
		Lines ("load Level1", "stay FinalPosFirstPoint 1", "exit FinalPosFirstPoint", "wait 0.2");
		var bar = Named ("FillBar").GetComponent<Image> ();
		Assert.InRange (bar.fillAmount, 0.15f, 0.17f);
		Lines ("stay FinalPosFirstPoint 0.02", "wait 0.2");
		Assert.InRange (bar.fillAmount, 0.17f, 0.19f);
	}
}

public class PointRules : Play
{
	[Fact]
	public void NoSecondEndingOnceTheLevelHasEnded ()
	{
		// Once finalPos has ended the level, entering Finish or hurdle triggers neither the lose
		// sound nor the failed dialog.
		var said = Lines ("load Level1", "enter finalPos", "enter Finish", "enter hurdle");
		Assert.DoesNotContain ("LoseAudioEffect plays", said);
		Assert.False (Find<pointScript> ().StuntFailedDialouge.activeSelf);
		// Likewise, after JHAZ and a 10.5 s wait, reaching finalPos plays no win sound.
		Assert.DoesNotContain ("winerSoundEffect plays", Lines ("load Level1", "enter JHAZ", "wait 10.5", "enter finalPos"));
	}
}
