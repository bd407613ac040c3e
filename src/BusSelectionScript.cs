/*
 * Runs the vehicle-selection screen. The shown vehicle is tracked by a one-based currentCar, and
 * each vehicle's unlock state is saved in PlayerPrefs keys "Bus{n}Status", where 1 means unlocked,
 * next to the "Cash" balance. Left and right clicks swap the visible model and call BusStatus,
 * which refreshes the lock overlay, price text, buy and select buttons, and the rewarded-video
 * counters. A vehicle is unlocked by buying it after the BuyDialog confirmation, by finishing
 * enough rewarded videos, or all at once. Selecting an unlocked vehicle saves "SelectedCar" and
 * loads the level-selection scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using ChartboostSDK;

public class BusSelectionScript : MonoBehaviour
{
    int videoStatus = 0;
    public Text vidText2, vidText3, vidText4;
    public GameObject Btn1, Btn2, Btn3;

    public Text cashText;
    public GameObject BuyButton;
    public GameObject SelectButton;
    public GameObject BuyDialog;
    public GameObject NotEnoughCashDialog;
    public GameObject Locked;
	public GameObject VideoButton;
	public GameObject Loading;
	public Text BusPriceText;

	public GameObject right;
    public GameObject left;
	public GameObject UnlockBtn;

	public Image speedBar;
	public Image HandlingBar;
	public Image EnginegBar;

	/// <summary>
	/// Vehicle n is Cars[n - 1] and costs busPrices[n - 2], because vehicle 1 is free and has no
	/// price entry; e.g. vehicle 3 is Cars[2], priced at busPrices[1].
	/// </summary>
	private int currentCar;
	public int[] busPrices;
	public GameObject[] Cars;
	public GameObject PurchaseDialouge;
    public void showPurchseDialouge()
    {
       PurchaseDialouge.SetActive(true);
	}

	public void HidePurchseDialouge()
	{
		PurchaseDialouge.SetActive (false);
	}

	public void RestoreClicked(){

	}

	private void ShowChartboost()
	{
		Chartboost.showInterstitial(CBLocation.LevelStart);
		print ("Show chartboost on start");
	}

	void Awake()
	{
		Chartboost.cacheInterstitial(CBLocation.LevelStart);
		Invoke ("ShowChartboost",1f);
		PlayerPrefs.SetInt ("SelectedCar", 1);

		// An unset key reads 0, so on first launch this seeds how many finished videos unlock each
		// vehicle: 2 for vehicle 2, 3 for vehicle 3 and 4 for vehicle 4.
		if (PlayerPrefs.GetInt ("First") == 0) {
			print ("FIRSTPASSSS");
			PlayerPrefs.SetInt ("Video2", 2);
			PlayerPrefs.SetInt ("Video3", 3);
			PlayerPrefs.SetInt ("Video4", 4);
			PlayerPrefs.SetInt ("First", 1);
		}



		currentCar = 1;
		Time.timeScale = 1;
		HideAllVehicles ();

		Cars[0].SetActive(true);
		cashText.text = " "+PlayerPrefs.GetInt("Cash");
		// This key was just set to 1, so the x = 0 pass of the loop below always hides the lock
		// overlay and clears the price text.
		PlayerPrefs.SetInt ("Bus0Status", 1);
		for (int x = 0; x < Cars.Length; x++)
		{
			if (PlayerPrefs.GetInt ("Bus" + x + "Status") == 1)
			{
				Locked.SetActive (false);
				BusPriceText.text = string.Empty;
			}

		}
	}
		

	void Update()
	{
		if (currentCar == Cars.Length) {
			right.SetActive (false);
		} else {
			right.SetActive (true);
		}

		if (currentCar == 1) {
			left.SetActive (false);
		} else {
			left.SetActive (true);
		}
	}

	public void UnlockBTN_Fun()
	{
		UnlockBtn.SetActive (false);
	}

	public void UnlockAll_Vehicles()
	{
		print ("Unlock");
		Cheat ();
		Locked.SetActive (false);
		BusPriceText.text = string.Empty;
		SelectButton.SetActive (true);
		BuyButton.SetActive (false);
	}

	void Cheat()
	{
		// Writes the keys Bus1Status through Bus{Cars.Length}Status, the one-based keys that
		// BusStatus reads; with four cars that is Bus1 to Bus4.
		for (int x = 1; x <= Cars.Length; x++)
		{
			PlayerPrefs.SetInt ("Bus" + x + "Status", 1);
		}
	}

	public void BackButtonClicked()
	{
		Application.LoadLevel ("MainMenu");
	}

	void HideAllVehicles()
	{
		for (int x = 0; x < Cars.Length; x++)
		{
			Cars [x].SetActive (false);
		}
	}

	/// <summary>
	/// Each branch shows Cars[currentCar - 2] before the decrement; e.g. from 3 it shows Cars[1]
	/// and currentCar becomes 2. Update hides the left arrow while currentCar is 1.
	/// </summary>
	public void LeftClicked()
	{
		if (currentCar == 1) {
			
		} else if (currentCar == 2) {
			HideAllVehicles ();
			Cars [0].SetActive (true);
		} else if (currentCar == 3) {
			HideAllVehicles ();
			Cars [1].SetActive (true);
		} else if (currentCar == 4) {
			HideAllVehicles ();
			Cars [2].SetActive (true);
		}
		if (currentCar == 1) {
			currentCar = 4;
		}
		currentCar--;
		BusStatus (currentCar);
	}

	public void MoveLeft()
	{
		iTween.MoveBy (Camera.main.gameObject, iTween.Hash("x", -5, "easeType", "spring", "loopType", "none"));
	}
	public void MoveRight()
	{
		iTween.MoveBy (Camera.main.gameObject, iTween.Hash("x", 5, "easeType", "spring", "loopType", "none"));
	}

	/// <summary>
	/// Shows Cars[currentCar] and then increments, so from 2 it shows Cars[2] and currentCar
	/// becomes 3. Update hides the right arrow once currentCar equals Cars.Length.
	/// </summary>
	public void RightClicked()
	{
		if (currentCar == 1) {
			HideAllVehicles ();
			Cars [1].SetActive (true);
		} else if (currentCar == 2) {
			HideAllVehicles ();
			Cars [2].SetActive (true);
		} else if (currentCar == 3) {
			HideAllVehicles ();
			Cars [3].SetActive (true);
		} else if (currentCar == 4) {
			HideAllVehicles ();
			Cars [4].SetActive (true);
		}
		if (currentCar == 4) {
			currentCar = 1;
		}
		currentCar++;
		BusStatus (currentCar);




	}

	/// <summary>
	/// Vehicle 1 is always shown as owned. Any other vehicle reads Bus{n}Status: 0 shows the lock,
	/// the buy button and the price, 1 shows the select button, and other values leave these
	/// untouched; e.g. vehicle 4 at 0 shows busPrices[2] followed by "$".
	/// </summary>
	public void BusStatus(int busNumber)
	{
		SelectedVideoStatus ();
		if (busNumber != 1) {
			var productValue = PlayerPrefs.GetInt ("Bus" + busNumber + "Status");
			if (productValue == 0) {
				Locked.SetActive (true);
				BuyButton.SetActive (true);
				SelectButton.SetActive (false);
				BusPriceText.text = busPrices[busNumber-2]+"$";
			} else if (productValue == 1) {
				SelectButton.SetActive (true);
				Locked.SetActive (false);
				BuyButton.SetActive (false);
				BusPriceText.text = string.Empty;
			}



		} else if (busNumber == 1)
		{
				Locked.SetActive (false);
				BuyButton.SetActive (false);
				SelectButton.SetActive (true);
				BusPriceText.text = string.Empty;
			BuyButton.SetActive (false);
		}
	}

    /// <summary>
    /// Only opens a dialog: cash is compared here but deducted in YesButtonClickedBuyDialog. The
    /// price index currentCar - 2 requires currentCar to be at least 2, which is true on the path
    /// from SelectButtonClicked.
    /// </summary>
    public void BuyButtonClicked()
    {  
		var cash = PlayerPrefs.GetInt ("Cash");
		if (cash >= busPrices [currentCar-2])
		{
			BuyDialog.SetActive (true);
			HideLockedButtons ();
		} else
		{
			NotEnoughCashDialog.SetActive (true);
			ShowLockedButtons ();
		}
    }

    void HideLockedButtons()
    {
		BuyButton.SetActive (false);
		Locked.SetActive (false);
    }

    void ShowLockedButtons()
    {
		BuyButton.SetActive (true);
		Locked.SetActive (true);
    }

    public void OkButtonNotEnoughCash()
    {
        NotEnoughCashDialog.SetActive(false);
		ShowLockedButtons();
    }

    public void NoButtonClickedBuyDialog()
    {
        BuyDialog.SetActive(false);
		ShowLockedButtons();
    }

    /// <summary>
    /// Saves the unlock and then deducts the price from the stored cash; e.g. 1200 cash and a price
    /// of 800 leave 400, which is saved and displayed.
    /// </summary>
    public void YesButtonClickedBuyDialog()
    {
        BuyDialog.SetActive(false);

        PlayerPrefs.SetInt("Bus" + currentCar + "Status", 1);

        var cash = PlayerPrefs.GetInt("Cash");
		cash -= busPrices[currentCar - 2];
        PlayerPrefs.SetInt("Cash", cash);

		cashText.text = ""+cash;
		BusPriceText.text = string.Empty;
		Locked.SetActive (false);
		SelectButton.SetActive (true);


		if (PlayerPrefs.GetInt ("Bus1Status") == 1 && PlayerPrefs.GetInt ("Bus2Status") == 1 && PlayerPrefs.GetInt ("Bus3Status") == 1)
	  {
			print ("UNLOCK GYB");
		}   
	}

    /// <summary>
    /// Vehicle 1 can be selected without a saved status. Any other vehicle needs status 1, or the
    /// click goes to the buy flow.
    /// </summary>
    public void SelectButtonClicked()
    {
		var productValue = PlayerPrefs.GetInt ("Bus" + currentCar + "Status");
		if (productValue == 1 || currentCar == 1) {
			PlayerPrefs.SetInt ("SelectedCar", currentCar);
			Loading.SetActive (true);
			Application.LoadLevel("LevelSelection");
		}
		else
		{
			BuyButtonClicked();
		}
    }
    /// <summary>
    /// Acts only while the rewardedVideo placement is ready. It shows the one video button for
    /// currentCar (2 to Btn1, 3 to Btn2, 4 to Btn3) with its remaining count; otherwise the buttons
    /// keep their previous state.
    /// </summary>
    void SelectedVideoStatus()
    {
		if (Advertisement.IsReady("rewardedVideo"))
		{
			Debug.Log(string.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
		if(currentCar == 2)
		{
				Btn1.SetActive (true);
				Btn2.SetActive (false);
				Btn3.SetActive (false);
				vidText2.text = ""+PlayerPrefs.GetInt("Video2");
		}else if(currentCar == 3)
		{
				Btn1.SetActive (false);
				Btn2.SetActive (true);
				Btn3.SetActive (false);
				vidText3.text = ""+PlayerPrefs.GetInt("Video3");
		}else if(currentCar == 4)
		{
				Btn1.SetActive (false);
				Btn2.SetActive (false);
				Btn3.SetActive (true);
				vidText4.text = ""+PlayerPrefs.GetInt("Video4");
		}

     }
	}


	public void ShowRewardedVideoVehicle()
	{
		
		if (!Advertisement.IsReady("rewardedVideo"))
		{
			Debug.Log(string.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
			return;
		}

		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show("rewardedVideo", options);

	}
	/// <summary>
	/// Counts one finished video against the current vehicle's counter, which never drops below 0,
	/// and unlocks when the counter reaches 0; e.g. Video3 goes 3, 2, 1, 0, unlocking on the third
	/// video.
	/// </summary>
	void Unlock_On_Videos()
	{
		
		if (currentCar == 2)
		{
			var video2 = PlayerPrefs.GetInt ("Video2");
			if (video2 > 0) {
				video2--;
				PlayerPrefs.SetInt ("Video2", video2);
				vidText2.text = ""+PlayerPrefs.GetInt("Video2");
			}
			if (PlayerPrefs.GetInt ("Video2") == 0) {
				UnlockSelectedVehicle ();
			}
		}
		else if (currentCar == 3)
		{
			var video3 = PlayerPrefs.GetInt ("Video3");
			if (video3 > 0) {
				video3--;
				PlayerPrefs.SetInt ("Video3", video3);
				vidText3.text = ""+PlayerPrefs.GetInt("Video3");
			} 
			if (PlayerPrefs.GetInt ("Video3") == 0) {
				UnlockSelectedVehicle ();
			}
		}
		else if (currentCar == 4)
		{
			var video4 = PlayerPrefs.GetInt ("Video4");
			if (video4 > 0) {
				video4--;
				PlayerPrefs.SetInt ("Video4", video4);
				vidText4.text = ""+PlayerPrefs.GetInt("Video4");
			} 
			if (PlayerPrefs.GetInt ("Video4") == 0) {
				UnlockSelectedVehicle ();
			}	
		}

	}
	/// <summary>
	/// Only a finished ad counts toward an unlock; skipped or failed ads are only logged.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		print ("Here");
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			Unlock_On_Videos ();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	private void UnlockSelectedVehicle()
	{
		print ("Unlcok On Watch Video");
		PlayerPrefs.SetInt ("Bus" + currentCar + "Status", 1);
		BusPriceText.text = string.Empty;
		Locked.SetActive (false);
		SelectButton.SetActive (true);
		BuyButton.SetActive (false);
	}

}
