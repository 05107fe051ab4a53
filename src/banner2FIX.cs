/*
 * Initializes the Mobile Ads SDK on Start and immediately loads one standard banner at the top of
 * the screen. No ad events are subscribed to or logged.
 */
using UnityEngine.UI;
using UnityEngine;
using GoogleMobileAds.Api;

public class banner2FIX: MonoBehaviour {
    private BannerView bannerView;
    void Start()
    {

        string appId = "YOUR_ADMOB_APP_ID_1";
        MobileAds.Initialize(appId);
        RequestBanner();

    }
    public void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID_1";

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);


    }
}
