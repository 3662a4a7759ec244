/*
 * While this object is enabled, it blocks interstitials, hides banners and sets shopEnabled.
 * Disabling reverses all three, and PopupHelper checks the flag before re-showing a banner.
 */
using UnityEngine;

public class ShopEnableDisable : MonoBehaviour
{
    public static bool shopEnabled = false;

    void OnEnable()
    {
        AdManager.canShowInterstitial = false;

        AdManager.Instance.HideAllBanners();

        shopEnabled = true;
    }
    void OnDisable()
    {
        AdManager.canShowInterstitial = true;

        AdManager.Instance.TryShowBanner();

        shopEnabled = false;
    }
}
