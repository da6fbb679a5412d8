// Stand-ins for the online services (analytics, ads, billing). None is rebuilt: each only prints
// and keeps what it was asked, so that the game's code runs.
using System;
using UnityEngine;

/// <summary>Analytics: sends nothing; keeps the last screen name.</summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string lastScreen;

	public void LogScreen(string title)
	{
		lastScreen = title;
		Debug.Log("Analytics screen (not sent): " + title);
	}
}

/// <summary>Ads: shows none; keeps the last placement asked for.</summary>
public static class AlternateAdCall
{
	public static string lastPlacement;

	public static void CallInterstitialAd(string placement)
	{
		lastPlacement = placement;
		Debug.Log("Interstitial ad asked for (none shown): " + placement);
	}
}

namespace TorlaRa
{
	/// <summary>Billing: every purchase stays unpaid. Only a test's own call sets payNext, which
	/// pays the next purchase alone.</summary>
	public static class AndroidInAppPurchases
	{
		public static bool payNext;

		public static void PurchaseItem(string sku, IinAppPurchaseEvents events)
		{
			bool paid = payNext;
			payNext = false;
			Debug.Log("Purchase " + sku + (paid ? ": paid by the test" : ": unpaid"));
			if (paid) events.PurchaseSuccessful(sku);
		}
	}
}

namespace GoogleMobileAds.Api
{
	// Types of the ads SDK's interfaces; no ad is ever requested.
	public class AdRequest { }

	public class AdSize { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
