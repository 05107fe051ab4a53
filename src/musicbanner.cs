/*
 * Shows AdMob banners with its own app and unit IDs. Start initializes the Mobile Ads SDK, and
 * three public request methods create a banner in the shared bannerView field. RequestBanner1 and
 * RequestBanner2 load a standard banner at the bottom and top respectively, with no event
 * handling. RequestBanner3 loads at the bottom and subscribes to opening, loaded and failed
 * events. On opening, the handler replaces the banner with a top one and logs to Firebase
 * Analytics.
 */
using UnityEngine.UI;
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using Firebase.Analytics;

public class musicbanner : MonoBehaviour
{
    /// <summary>
    /// Each request method and the opening handler assign a new view here, so only the latest
    /// banner is reachable.
    /// </summary>
    private BannerView bannerView;

    void Start()

    {


        string appId = "YOUR_ADMOB_APP_ID_2";
        MobileAds.Initialize(appId);
    }




    public void RequestBanner1()

    {

        string adUnitId = "YOUR_BANNER_AD_UNIT_ID_2";

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);

    }



    public void RequestBanner2()

    {

        string adUnitId = "YOUR_BANNER_AD_UNIT_ID_2";

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);

    }

    public void RequestBanner3()

    {

        string adUnitId = "YOUR_BANNER_AD_UNIT_ID_2";

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);


        // Only RequestBanner3 attaches handlers, so the swap and the analytics events apply only
        // to this variant.
        bannerView.OnAdOpening += HandleOnAdOpened;
        // Called when the ad is loaded.
        this.bannerView.OnAdLoaded += this.HandleOnAdLoaded;
        // Called when an ad request failed to load.
        this.bannerView.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;


    }



    public void HandleOnAdOpened(object sender, EventArgs args)


    {

        // The opened banner is destroyed while the field still refers to it, before the top banner
        // takes its place.
        bannerView.Destroy();
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID_2";

        // The replacement has no handlers, so opening it neither swaps again nor logs.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
        FirebaseAnalytics.LogEvent("ad_opened_2.1");

    }



    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
      

        FirebaseAnalytics.LogEvent("ad_loaded_2.1");
    }



    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

        FirebaseAnalytics.LogEvent("ad_failedtoload_2.1");
    }
}
