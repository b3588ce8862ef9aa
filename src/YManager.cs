/*
 * Sets up the ad SDK once per app and exposes static shortcuts for banners, interstitials,
 * rewards, toasts, popups, store links and exit. Create instantiates a prefab from Resources,
 * keeps it across scene loads and runs Init. Init configures the SDK from that prefab's Inspector
 * fields: the enabled ad networks, the notifiers, banner placement and background, and the
 * interstitial period. The static methods forward to YSDK and assume Create has run. The link
 * methods also need ad unit data, which exists only after the SDK has initialized successfully.
 */
using UnityEngine;
using YPlugins.Core;
using YPlugins.Common;

public class YManager : MonoBehaviour
{
	[Tooltip("Reference SyvaDor Ads DRADETEC SDK")]
	[SerializeField]
	private string m_dradetecAdsAccountId;

	[Header("Facebook")]
	[Tooltip("Your Facebook application ID")]
	[SerializeField]
	private string m_facebookAppId;

	[Header("Поддерживаемые рекламные сети")]
	[SerializeField]
	private bool m_isAdmob;
	[SerializeField]
	private bool m_isFacebook;
	[SerializeField]
	private bool m_isUnityAds;
	[SerializeField]
	private bool m_isChartboost;

	/// <summary>
	/// Set once by Create and never cleared.
	/// </summary>
	private static YManager mc_this;

	/// <summary>
	/// Holds the current platform's ad unit IDs and links; it stays null when YSDK.Init fails.
	/// </summary>
	private static AdUnitData m_adUnitData;

	public enum BannerGravity
	{
		Top				= 0,
		Bottom			= 1,
		TopLeft			= 2,
		TopRight		= 3,
		BottomLeft		= 4,
		BottomRight		= 5,
		ApplyFromSite	= 6
	}

	[SerializeField]
	private BannerGravity m_bannerGravity = BannerGravity.Bottom;
	[SerializeField]
	private bool m_bannerStartAwake;
	[SerializeField]
	private bool m_bannerIsBackgraund;
	[SerializeField]
	private Color m_bannerBackgraungColor;

	[SerializeField]
	private int m_interstitialPeriodShow;

	[SerializeField]
	private bool m_isBannerCallback;
	[SerializeField]
	private bool m_isInterstitialCallback;
	[SerializeField]
	private bool m_isRewardCallback;
	[SerializeField]
	private bool m_isNativeCallback;

	public static bool Create()
	{
		// Later calls return false and leave the existing instance as it is.
		if (mc_this == null) {
			// Needs a prefab named _YManager with a YManager component inside a Resources folder;
			// that component's serialized fields supply all the settings.
			GameObject objMy = Instantiate(Resources.Load<GameObject>("_YManager"));
			objMy.name = "_YManager";
			DontDestroyOnLoad(objMy);

			mc_this = objMy.GetComponent<YManager>();
			mc_this.Init();

			Debug.LogWarning("Create _YManager ...");

			return true;
		}

		return false;
	}

	private void Init()
	{
		// Keeps the screen from dimming while the app runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (YSDK.Init(m_dradetecAdsAccountId, false))
		{
			m_adUnitData = YSDK.GetAdUnitPlatform(gameObject);

			if (m_isAdmob) {
				YSDK.AddNetwork(AdUnitNetwork.admob, null, m_adUnitData.GetAdmobBanner(), m_adUnitData.GetAdmobInterstitial(), m_adUnitData.GetAdmobReward(), m_adUnitData.GetAdmobNative());
			}
			if (m_isFacebook) {
				YSDK.AddNetwork(AdUnitNetwork.facebook, m_facebookAppId, m_adUnitData.GetFacebookBanner(), m_adUnitData.GetFacebookInterstitial(), null, null);
			}
			if (m_isUnityAds) {
				YSDK.AddNetwork(AdUnitNetwork.unity, m_adUnitData.GetUnityAdsStore(), null, null, null, null);
			}
			if (m_isChartboost) {
				// Chartboost takes the app ID and signature as a single string joined by a
				// vertical bar, such as id|sig.
				YSDK.AddNetwork(AdUnitNetwork.chartboost, m_adUnitData.GetChartboostIdApp() + "|" + m_adUnitData.GetChartboostSignature(), null, new string[] { "Default" }, new string[] { "Default" }, null);
			}

			// Each notifier is created only when its callback flag is on; otherwise null is
			// passed.
			YSDK.SetNotifiers(m_isBannerCallback ? new NotifierBanner().mc_notifier : null,
							m_isInterstitialCallback ? new NotifierInterstitial().mc_notifier : null,
							m_isRewardCallback ? new NotifierReward().mc_notifier : null);
			// With ApplyFromSite, no gravity is set here.
			if (m_bannerGravity != BannerGravity.ApplyFromSite) {
				BannerSetGravity(m_bannerGravity);
			}
			YSDK.InterstitialSetPeriod(m_interstitialPeriodShow);
			BannerSetBackground(m_bannerIsBackgraund);
			if (m_bannerIsBackgraund) {
				BannerSetBackgroundColor(m_bannerBackgraungColor);
			}

			// All settings are applied before Start, and the banner is shown only after it.
			YSDK.Start();

			if (m_bannerStartAwake) {
				BannerShow();
			}
		}

		// Runs whether or not the SDK initialized.
		YSDK.SupportCreate();
	}

	private void OnApplicationPause(bool _isPause)
	{
		YSDK.OnApplicationPause(_isPause);
	}

	public static void BannerSetGravity(BannerGravity _gravity)
	{
		YSDK.BannerSetGravity(_gravity);
	}

	public static void BannerSetBackground(bool _isShow)
	{
		YSDK.BannerSetBackground(_isShow);
	}

	public static void BannerSetBackgroundColor(Color _color)
	{
		// Unity's Color is converted before it is handed to the SDK.
		YSDK.BannerSetBackgroundColor(Extra.GetColorConversion(_color));
	}

	public static void BannerShow()
	{
		YSDK.BannerShow();
	}
		
	public static void BannerHide()
	{
		YSDK.BannerHide();
	}

	public static void InterstitialShow()
	{
		YSDK.InterstitialShow();
	}

	public static void InterstitialSetPeriod(int _interstitialPeriodShow)
	{
		YSDK.InterstitialSetPeriod(_interstitialPeriodShow);
	}

	public static void RewardShow(GameObject _parentObj, string _methodCallback, string _rewardKey, string _rewardValue)
	{
		YSDK.RewardShow(_parentObj, _methodCallback, _rewardKey, _rewardValue);
	}
		
	public static void ToastShow(int _showTime, string _message)
	{
		YSDK.ToastShow(_showTime, _message);
	}

	public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes)
	{
		YSDK.PopupsShow(_callBackParams, _title, _mess, _butYes);
	}

	public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
	{
		YSDK.PopupsShow(_callBackParams, _title, _mess, _butYes, _butNo);
	}

	public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
	{
		YSDK.PopupsShow(_callBackParams, _title, _mess, _butYes, _butNo, _butLaiter);
	}

	public static void RateApp()
	{
		// Does nothing until ad unit data exists; the same holds for OpenSite and MoreGames.
		if (m_adUnitData != null) {
			Application.OpenURL(m_adUnitData.GetUrlRate());
		}
	}

	public static void OpenSite()
	{
		if (m_adUnitData != null) {
			Application.OpenURL(m_adUnitData.GetUrlSite());
		}
	}

	public static void MoreGames()
	{
		if (m_adUnitData != null) {
			Application.OpenURL(m_adUnitData.GetUrlMoreGames());
		}
	}

	public static void AppTryExit()
	{
		YSDK.ShowAppTryExit();
	}

	public static void AppExit()
	{
		// The SDK is stopped before the application quits.
		YSDK.Stop();
		Application.Quit();
	}
}
