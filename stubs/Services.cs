// Plain stand-ins for the outside services the game calls: ads, in-app billing and analytics. They
// show, sell and send nothing; each prints what it was asked, and billing always answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Interstitial and rewarded-video ads.</summary>
public static class AdsService
{
	static bool interstitialLoaded;

	public static void RequestInterstitial ()
	{
		interstitialLoaded = true;
		Debug.Log ("Ad: interstitial loaded");
	}

	public static void ShowInterstitial ()
	{
		if (!interstitialLoaded) {
			Debug.Log ("Ad: no interstitial loaded");
			return;
		}
		interstitialLoaded = false;
		Debug.Log ("Ad: interstitial shown");
	}

	/// <summary>Shows a rewarded video; on the next frame it reports that it was watched to the end.</summary>
	public static void ShowRewardedVideo (string zone, Action<bool> watchedToEnd)
	{
		Debug.Log ("Ad: rewarded video " + zone + " shown");
		PlayerLoop.OnNextFrame (() => watchedToEnd (true));
	}
}

/// <summary>In-app billing. No store is reached: purchase and restore answer not purchased.</summary>
public static class BillingService
{
	/// <summary>The store's answer. Nothing in the game or the host sets it; only a test may.</summary>
	public static bool paid;

	public static void Purchase (string productId, Action<bool> purchased)
	{
		Debug.Log ("Billing: purchase " + productId);
		Answer (purchased);
	}

	public static void Restore (Action<bool> restored)
	{
		Debug.Log ("Billing: restore");
		Answer (restored);
	}

	static void Answer (Action<bool> callback)
	{
		bool answer = paid;
		PlayerLoop.OnNextFrame (() => {
			Debug.Log ("Billing: " + (answer ? "purchased" : "not purchased"));
			callback (answer);
		});
	}
}

/// <summary>Analytics: keeps each design event in order.</summary>
public static class AnalyticsService
{
	public static readonly List<string> events = new List<string> ();

	public static void DesignEvent (string name)
	{
		events.Add (name);
		Debug.Log ("Analytics: " + name);
	}
}
