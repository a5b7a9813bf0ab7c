// Plain stand-ins for outside services that are not rebuilt here: the AdMob and Chartboost ad
// plug-ins (an ad arrives at once and is "shown" as a console line) and 2D Toolkit's sprite
// animator (a renderer: it writes the clip that it plays).
using System;
using UnityEngine;

public enum AdMobBanner { SmartBannerPortrait }

public enum AdMobLocation { BottomCenter }

public static class AdMob
{
	public static event Action receivedAdEvent;

	public static void init(string androidId, string iosId) { Engine.Log("ad: admob ready"); }

	/// <summary>Shows the banner and reports an ad, as when one arrives.</summary>
	public static void createBanner(AdMobBanner type, AdMobLocation location)
	{
		Engine.Log("ad: banner shown");
		if (receivedAdEvent != null) receivedAdEvent();
	}

	public static void destroyBanner() { Engine.Log("ad: banner destroyed"); }
}

namespace Prime31
{
	public static class Chartboost
	{
		public static event Action<string> didCacheInterstitialEvent;

		public static void init(string appId, string appSignature, string iosAppId, string iosAppSignature, bool shouldRequestInterstitialsInFirstSession)
		{
			Engine.Log("ad: chartboost ready");
		}

		/// <summary>Caches at once and reports it.</summary>
		public static void cacheInterstitial(string location)
		{
			if (didCacheInterstitialEvent != null) didCacheInterstitialEvent(location);
		}

		public static void showInterstitial(string location) { Engine.Log("ad: interstitial shown " + location); }
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public void PlayFromFrame(string name, int frame) { Engine.Log("animation: " + this.name + " " + name); }
}
