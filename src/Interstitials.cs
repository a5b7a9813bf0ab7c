/*
 * Fetches a primary and a secondary network name from the server at Start. InitNetworks then
 * initialises Chartboost if either name is chartboost, sets ready and caches an ad. The static
 * cacheAd and showAd do nothing until ready is set, and showAd only caches on its first call and
 * shows on later ones. primaryFailed is set by cacheAd and cleared by the cache callback, and it
 * picks primary or secondary at show time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class Interstitials : MonoBehaviour
{
	private static bool primaryFailed;

	private static string primary = string.Empty;

	private static string secondary = string.Empty;

	private static bool ready;

	private static bool cached;

	private void OnEnable()
	{
		Chartboost.didCacheInterstitialEvent += chartBoostReceived;
	}

	private void OnDisable()
	{
		Chartboost.didCacheInterstitialEvent -= chartBoostReceived;
	}

	private void Start()
	{
		DontDestroyOnLoad(this);
		checkNetworks();
		gameObject.name = "Interstitials";
	}

	public static void cacheAd()
	{
		if (!ready)
		{
			return;
		}
		cached = true;
		// Only an applovin primary starts as not failed; any other primary counts as failed until
		// its cache callback clears the flag.
		if (primary.Equals("applovin"))
		{
			primaryFailed = false;
		}
		else
		{
			primaryFailed = true;
		}
		if (primary.Equals("chartboost") || secondary.Equals("chartboost"))
		{
			print("chartboost cache");
			Chartboost.cacheInterstitial("gameover");
		}
	}

	public static void showAd()
	{
		if (!ready)
		{
			return;
		}
		if (!cached)
		{
			cacheAd();
			return;
		}
		// Example: primary chartboost, secondary heyzap. cacheAd set primaryFailed true, so
		// nothing shows until the Chartboost cache event clears it.
		if ((!primaryFailed && primary.Equals("chartboost")) || (primaryFailed && secondary.Equals("chartboost")))
		{
			print("Chartboost show");
			Chartboost.showInterstitial("gameover");
		}
		cacheAd();
	}

	private static void InitNetworks()
	{
		if (primary.Equals("chartboost") || secondary.Equals("chartboost"))
		{
			Chartboost.init(Settings.chartboost_android_appid, Settings.chartboost_android_secret, Settings.chartboost_ios_appid, Settings.chartboost_ios_secret, true);
		}
		ready = true;
		cacheAd();
	}

	private IEnumerator WaitForAdNetworksInfo(WWW www)
	{
		yield return www;
		if (www.error == null)
		{
			try
			{
				object reply = OldPrime31.Json.jsonDecode(www.text);
				if (reply is Hashtable)
				{
					primary = (string)((Hashtable)reply)["primary"];
					secondary = (string)((Hashtable)reply)["secondary"];
				}
			}
			catch (Exception err)
			{
				Debug.Log(err.ToString());
			}
		}
		// Runs even after a failed request, so ready is still set and the names stay empty.
		InitNetworks();
	}

	private void checkNetworks()
	{
		WWW www = new WWW(Settings.serverUrl + "?cmd=adnetworks");
		StartCoroutine(WaitForAdNetworksInfo(www));
	}

	public void chartBoostReceived(string name)
	{
		if (primary.Equals("chartboost"))
		{
			primaryFailed = false;
		}
	}

	public void heyzapReceived(string state, string tag)
	{
		if (primary.Equals("heyzap") && state.Equals("available"))
		{
			primaryFailed = false;
		}
	}
}
