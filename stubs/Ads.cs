// Stand-ins for the ad SDKs the scripts call: Unity Ads (UnityEngine.Advertisements), Chartboost
// (ChartboostSDK) and the Google Mobile Ads interstitial script. No ad service is reached: each one
// prints what it caches and shows.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>A video is ready and a shown one reports Finished, unless a caller sets otherwise.</summary>
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady (string placementId = null)
		{
			return ready;
		}

		public static void Show (string placementId = null, ShowOptions options = null)
		{
			Debug.Log ("Unity Ads shows " + (placementId ?? "a video") + ": " + result);
			if (options != null && options.resultCallback != null)
				options.resultCallback (result);
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation LevelStart = new CBLocation ("LevelStart"), GameOver = new CBLocation ("GameOver"), Pause = new CBLocation ("Pause");
		readonly string name;

		CBLocation (string name)
		{
			this.name = name;
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		public static void cacheInterstitial (CBLocation location)
		{
			Debug.Log ("Chartboost caches an interstitial at " + location);
		}

		public static void showInterstitial (CBLocation location)
		{
			Debug.Log ("Chartboost shows an interstitial at " + location);
		}
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial ()
	{
		print ("Google shows an interstitial");
	}
}
