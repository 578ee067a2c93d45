/*
 * Wraps analytics hits, ad and popup gating, and fullscreen interstitial ads. One shared
 * InterstitialAd lives in a static field, and the Instance property lazily creates a persistent
 * GameObject whose component hosts the coroutines that wait for that ad to load. InitAd replaces
 * the ad with a fresh request each time it runs, so ShowFullscreenAd and PreloadFullScreenAd
 * request a new one only when no loaded ad exists.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

internal class ZenmerexHelper : MonoBehaviour
{
	private static ZenmerexHelper _instance;

	private static InterstitialAd ad;

	public static ZenmerexHelper Instance
	{
		get
		{
			if (ZenmerexHelper._instance == null)
			{
				GameObject gameObject = new GameObject("ZenmerexHelper");
				ZenmerexHelper._instance = gameObject.AddComponent<ZenmerexHelper>();
				// DontDestroyOnLoad keeps the host alive across scene loads, so running coroutines
				// are not cut off.
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
			}
			return ZenmerexHelper._instance;
		}
	}

	/// <summary>
	/// s2 is not used; hits are dropped while the tracker is null.
	/// </summary>
	public static void SendAppScreenHit(string s, string s2 = "")
	{
		if (Analytics.gua != null)
		{
			Analytics.gua.sendAppScreenHit(s);
		}
	}

	public static void SendEventHit(string eventCategory, string eventAction, string eventLabel = null, int eventValue = -1)
	{
		if (Analytics.gua != null)
		{
			Analytics.gua.sendEventHit(eventCategory, eventAction, eventLabel, eventValue);
		}
	}

	public static bool ShowAds()
	{
		// Ads also stay off once the noads preference is exactly 1.
		return GlobalSetup.ShowAds() && PlayerPrefs.GetInt("noads") != 1;
	}

	public static bool ShowMoreGames()
	{
		return GlobalSetup.ShowAds();
	}

	public static bool ShowRatePopup()
	{
		return GlobalSetup.ShowAds();
	}

	public static bool ShowNoAdsPopup()
	{
		return GlobalSetup.ShowAds();
	}

	public static void CheckRate()
	{
		if (!ZenmerexHelper.ShowRatePopup())
		{
			return;
		}
		if (The.level != null)
		{
			// The counter rises on each call while a level exists; when it passes 4, on the fifth
			// call from 0, it resets and shows the rate popup unless rated is nonzero.
			PlayerPrefs.SetInt("ratelevel", PlayerPrefs.GetInt("ratelevel", 0) + 1);
			if (PlayerPrefs.GetInt("ratelevel") > 4)
			{
				PlayerPrefs.SetInt("ratelevel", 0);
				if (PlayerPrefs.GetInt("rated", 0) == 0)
				{
					IntegrationCallbacks.ShowPopup(PopupKind.Rate);
				}
			}
		}
		else
		{
			UnityEngine.Debug.Log("Wrong level for rate:" + (The.level != null ? The.level.Index.ToString() : "none"));
		}
	}

	public static void CheckNoAds()
	{
		if (!ZenmerexHelper.ShowNoAdsPopup())
		{
			return;
		}
		if (The.level != null)
		{
			// Offers the premium popup on levels 20, 40, 60 and so on; level 0 is excluded.
			if (The.level.Index > 0 && The.level.Index % 20 == 0)
			{
				VipPopup.ShowPopup(null);
			}
		}
		else
		{
			UnityEngine.Debug.Log("Wrong level for premium:" + (The.level != null ? The.level.Index.ToString() : "none"));
		}
	}

	private static void InitAd()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.os.Build$VERSION");
		string release = androidJavaClass.GetStatic<string>("RELEASE");
		androidJavaClass.Dispose();
		UnityEngine.Debug.Log("RELEASE:" + release);
		// For this release string the ad is left unchanged, which may be null, and callers then
		// skip the coroutine.
		if (release == "4.0.3")
		{
			return;
		}
		UnityEngine.Debug.Log("InitAd");
		ZenmerexHelper.ad = new InterstitialAd(The.config.adUnitId);
		AdRequest.Builder builder = new AdRequest.Builder();
		builder.AddKeyword("game");
		ZenmerexHelper.ad.LoadAd(builder.Build());
	}

	public static void ShowFullscreenAd(float timeout = 3f)
	{
		if (ZenmerexHelper.ad != null && ZenmerexHelper.ad.IsLoaded())
		{
			ZenmerexHelper.Instance.StartCoroutine(ZenmerexHelper.Instance.StartAdCoroutine(timeout));
		}
		else
		{
			ZenmerexHelper.InitAd();
			if (ZenmerexHelper.ad != null)
			{
				ZenmerexHelper.Instance.StartCoroutine(ZenmerexHelper.Instance.StartAdCoroutine(timeout));
			}
		}
	}

	public static void PreloadFullScreenAd()
	{
		if (ZenmerexHelper.ad != null && ZenmerexHelper.ad.IsLoaded())
		{
			return;
		}
		ZenmerexHelper.InitAd();
		if (ZenmerexHelper.ad != null)
		{
			ZenmerexHelper.Instance.StartCoroutine(ZenmerexHelper.Instance.LoadAdCoroutine());
		}
	}

	/// <summary>
	/// Only waits for loading to finish; nothing is shown.
	/// </summary>
	private IEnumerator LoadAdCoroutine()
	{
		while (!ZenmerexHelper.ad.IsLoaded())
		{
			yield return null;
		}
		yield break;
	}

	private IEnumerator StartAdCoroutine(float timeout)
	{
		RealTimer realtimer = new RealTimer(timeout);
		// Polls each frame until the ad loads or timeout seconds of real time pass; an ad still
		// loading at the timeout is not shown.
		while (!ZenmerexHelper.ad.IsLoaded() && !realtimer.IsEnded())
		{
			yield return null;
		}
		if (ZenmerexHelper.ad.IsLoaded())
		{
			ZenmerexHelper.ad.Show();
		}
		yield break;
	}
}
