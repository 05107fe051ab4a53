/*
 * Shows AdMob banners and logs their events to Firebase Analytics. Start initializes the Mobile
 * Ads SDK, and the public RequestBanner1 or RequestBanner2 then creates a banner and loads it into
 * the shared bannerView field. RequestBanner1 places a medium rectangle at the bottom and
 * subscribes to its opening, loaded and failed events. When that ad opens, the handler replaces it
 * with a standard banner at the top. The other two handlers only log events.
 */
using UnityEngine.UI;
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using Firebase.Analytics;

public class banner2 : MonoBehaviour
{
    /// <summary>
    /// Each request method and the opening handler assign a new view here, so only the most recent
    /// banner is reachable from this class.
    /// </summary>
    private BannerView bannerView;

    void Start()

    {


        string appId = "YOUR_ADMOB_APP_ID_1";
        MobileAds.Initialize(appId);
    }




    public void RequestBanner1()

    {

        string adUnitId = "YOUR_BANNER_AD_UNIT_ID_1";

        bannerView = new BannerView(adUnitId, AdSize.MediumRectangle, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);


        // Opening this rectangle runs HandleOnAdOpened, which swaps it for a top banner.
        this.bannerView.OnAdOpening += HandleOnAdOpened;
        // Called when the ad is loaded.
        this.bannerView.OnAdLoaded += this.HandleOnAdLoaded;
        // Called when an ad request failed to load.
        this.bannerView.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;


    }



    public void HandleOnAdOpened(object sender, EventArgs args)


    {

        // The old view is destroyed before the field is reassigned, because afterwards it can no
        // longer be reached from here.
        bannerView.Destroy();
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID_1";

        // No handlers are attached to the replacement, so opening it does not trigger another swap
        // or log any events.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
        FirebaseAnalytics.LogEvent("ad_opened_1.2");

    }



    public void HandleOnAdLoaded(object sender, EventArgs args)


    {

        FirebaseAnalytics.LogEvent("ad_loaded_1.2");

    }



    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)


    {

        FirebaseAnalytics.LogEvent("ad_failedtoload_1.2");

    }
    public void RequestBanner2()

    {

        string adUnitId = "YOUR_BANNER_AD_UNIT_ID_1";

        // Same size and position as the replacement in HandleOnAdOpened, but with no event
        // handlers and no analytics.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);

    }




}
