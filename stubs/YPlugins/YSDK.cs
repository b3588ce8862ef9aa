// Stand-in for the game maker's ad SDK (YPlugins.Core, YPlugins.Common) and its analytics
// (YFirebase). No ad network is reached: the SDK keeps its state, writes what it would show to the
// log, and a reward ad answers the caller by SendMessage as the SDK does once the ad has closed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using YPlugins.Common;

namespace YPlugins.Core
{
	public enum AdUnitNetwork { admob, facebook, unity, chartboost }

	public static class Extra
	{
		/// <summary>The colour as the SDK's native side reads it: #RRGGBBAA.</summary>
		public static string GetColorConversion(Color c) =>
			"#" + ((int)(c.r * 255)).ToString("X2") + ((int)(c.g * 255)).ToString("X2") + ((int)(c.b * 255)).ToString("X2") + ((int)(c.a * 255)).ToString("X2");
	}

	public static class YSDK
	{
		public static readonly List<AdUnitNetwork> Networks = new List<AdUnitNetwork>();
		public static bool Started, BannerShown, BannerBackground;
		public static string BannerGravity, BannerColor;
		public static int InterstitialPeriod;
		public static int InterstitialsShown;
		static float s_LastInterstitial = float.NegativeInfinity;
		static Action<string> s_Banner, s_Interstitial, s_Reward;

		static void Log(string s) => Debug.Log("[ads] " + s);

		public static bool Init(string accountId, bool isTest)
		{
			Networks.Clear();
			Started = BannerShown = false;
			InterstitialsShown = 0;
			s_LastInterstitial = float.NegativeInfinity;
			Log("init " + accountId);
			return true;
		}

		public static AdUnitData GetAdUnitPlatform(GameObject owner) => owner.GetComponent<AdUnitData>();

		/// <summary>Interstitial and reward units are one id, or a list of placements.</summary>
		public static void AddNetwork(AdUnitNetwork network, string appId, string banner, object interstitial, object reward, string native)
		{
			Networks.Add(network);
			Log("network " + network + " added");
		}

		public static void SetNotifiers(Action<string> banner, Action<string> interstitial, Action<string> reward)
		{
			s_Banner = banner; s_Interstitial = interstitial; s_Reward = reward;
		}

		public static void BannerSetGravity(Enum gravity) { BannerGravity = gravity.ToString(); }
		public static void BannerSetBackground(bool show) { BannerBackground = show; }
		public static void BannerSetBackgroundColor(string color) { BannerColor = color; }
		public static void InterstitialSetPeriod(int seconds) { InterstitialPeriod = seconds; }
		public static void Start() { Started = true; Log("started"); }
		public static void Stop() { Started = false; Log("stopped"); }
		public static void SupportCreate() { Log("support ready"); }
		public static void OnApplicationPause(bool paused) { Log(paused ? "paused" : "resumed"); }

		public static void BannerShow() { BannerShown = true; Log("banner shown"); s_Banner?.Invoke("shown"); }
		public static void BannerHide() { BannerShown = false; Log("banner hidden"); s_Banner?.Invoke("hidden"); }

		/// <summary>Shown when the SDK runs and the period since the last one has passed.</summary>
		public static void InterstitialShow()
		{
			if (!Started) return;
			if (Time.realtimeSinceStartup - s_LastInterstitial < InterstitialPeriod)
			{
				Log("interstitial skipped: within its period");
				return;
			}
			s_LastInterstitial = Time.realtimeSinceStartup;
			InterstitialsShown++;
			Log("interstitial shown");
			s_Interstitial?.Invoke("shown");
		}

		/// <summary>The ad is shown and watched; the answer reaches the named method when it closes, a second later.</summary>
		public static void RewardShow(GameObject receiver, string method, string rewardKey, string rewardValue)
		{
			Log("reward ad shown for " + rewardKey);
			Engine.Later(() =>
			{
				s_Reward?.Invoke("completed");
				receiver.SendMessage(method, new object[] { true, rewardKey, rewardValue }, SendMessageOptions.DontRequireReceiver);
			}, 1f);
		}

		public static void ToastShow(int showTime, string message) => Log("toast: " + message);
		public static void PopupsShow(string callBackParams, string title, string message, string yes) => Log("popup: " + title + " / " + message + " [" + yes + "]");
		public static void PopupsShow(string callBackParams, string title, string message, string yes, string no) => Log("popup: " + title + " / " + message + " [" + yes + "|" + no + "]");
		public static void PopupsShow(string callBackParams, string title, string message, string yes, string no, string later) => Log("popup: " + title + " / " + message + " [" + yes + "|" + no + "|" + later + "]");

		/// <summary>Asks whether to leave; the stand-in has no dialog, so the answer is yes.</summary>
		public static void ShowAppTryExit()
		{
			Log("exit asked");
			Stop();
			Application.Quit();
		}
	}
}

namespace YPlugins.Common
{
	/// <summary>The ad unit ids and the links that sit as data on the SDK's prefab.</summary>
	public class AdUnitData : MonoBehaviour
	{
		public string admobBanner, admobInterstitial, admobReward, admobNative;
		public string facebookBanner, facebookInterstitial;
		public string unityAdsStore;
		public string chartboostIdApp, chartboostSignature;
		public string urlRate, urlSite, urlMoreGames;

		public string GetAdmobBanner() => admobBanner;
		public string GetAdmobInterstitial() => admobInterstitial;
		public string GetAdmobReward() => admobReward;
		public string GetAdmobNative() => admobNative;
		public string GetFacebookBanner() => facebookBanner;
		public string GetFacebookInterstitial() => facebookInterstitial;
		public string GetUnityAdsStore() => unityAdsStore;
		public string GetChartboostIdApp() => chartboostIdApp;
		public string GetChartboostSignature() => chartboostSignature;
		public string GetUrlRate() => urlRate;
		public string GetUrlSite() => urlSite;
		public string GetUrlMoreGames() => urlMoreGames;
	}

	public class NotifierBanner { public readonly Action<string> mc_notifier = e => Debug.Log("[ads] banner " + e); }
	public class NotifierInterstitial { public readonly Action<string> mc_notifier = e => Debug.Log("[ads] interstitial " + e); }
	public class NotifierReward { public readonly Action<string> mc_notifier = e => Debug.Log("[ads] reward " + e); }
}

/// <summary>Analytics: nothing is sent; the start is logged.</summary>
public static class YFirebase
{
	public static void Init() => Debug.Log("[analytics] started");
}
