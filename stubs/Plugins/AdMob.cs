// Stand-in for the AdMob Android plug-in (an ad service): it keeps and prints the banner and
// interstitial state. A requested interstitial is ready two seconds later, and
// interstitialReceivedAdEvent fires then.
using System;
using UnityEngine;

public enum AdMobAdPlacement { TopCenter, BottomCenter }

public enum AdMobAndroidAd { smartBanner }

public static class AdMobAndroidManager
{
	public static event Action interstitialReceivedAdEvent;

	internal static void OnInterstitialReceived()
	{
		var e = interstitialReceivedAdEvent;
		if (e != null) e();
	}
}

public static class AdMobAndroid
{
	public static string banner;
	public static bool interstitialReady;

	public static void init(string adUnitId) { Engine.Out.WriteLine("[ads] init " + adUnitId); }

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		banner = placement.ToString();
		Engine.Out.WriteLine("[ads] banner shown at " + banner);
	}

	public static void destroyBanner()
	{
		if (banner != null) Engine.Out.WriteLine("[ads] banner hidden");
		banner = null;
	}

	public static void requestInterstital(string adUnitId)
	{
		PluginClock.Later(2f, () =>
		{
			interstitialReady = true;
			Engine.Out.WriteLine("[ads] interstitial loaded");
			AdMobAndroidManager.OnInterstitialReceived();
		});
	}

	public static bool isInterstitalReady() { return interstitialReady; }

	public static void displayInterstital()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		Engine.Out.WriteLine("[ads] interstitial shown");
	}
}
