/*
 * Keeps a global ads flag that starts on; once a purchase switches it off, interstitials are
 * skipped and the banner is hidden.
 */
using UnityEngine;

public class YSupport : MonoBehaviour
{
	public static bool m_isAds = true;

	public static void InterstitialShow()
	{
		if (m_isAds) {
			YManager.InterstitialShow();
		}
	}

	public static void AdsHide(bool _isOpen)
	{
		// Ads can only be switched off here, never back on.
		if (_isOpen) {
			m_isAds = false;
			YManager.BannerHide();
		}

		// The shop button is refreshed even when ads stay on.
		Shop_Panel.insta.NoAds_button(m_isAds);
	}
}
