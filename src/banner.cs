using UnityEngine;
using GoogleMobileAds.Api;
using System;
using Firebase;
using Firebase.Analytics;

public class banner : MonoBehaviour
{
	private BannerView bannerView;

	void Start()
	{
		string appId = "YOUR_ADMOB_APP_ID";
		MobileAds.Initialize(appId);
	}
	/// <summary>
	/// Only this large centred view gets the open, load and fail handlers.
	/// </summary>
	public void RequestBanner1()
	{
		string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
		bannerView = new BannerView(adUnitId, AdSize.MediumRectangle, AdPosition.Center);

		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);

		bannerView.OnAdOpening += HandleOnAdOpened;

		bannerView.OnAdLoaded += HandleOnAdLoaded;

		bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
	}
	/// <summary>
	/// Swaps the opened large advert for a top strip. The new view has no handlers, so it logs
	/// nothing and is never swapped again.
	/// </summary>
	public void HandleOnAdOpened(object sender, EventArgs args)
	{
		bannerView.Destroy();
		// Create a 320x50 banner at the top of the screen.
		string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);

		FirebaseAnalytics.LogEvent ("ad_opened_1.1");
	}
	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		FirebaseAnalytics.LogEvent ("ad_loaded_1.1");
	}
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		FirebaseAnalytics.LogEvent ("ad_failedtoload_1.1");
	}
	/// <summary>
	/// No handlers are attached here, so this strip logs no events.
	/// </summary>
	public void RequestBanner2()
	{
		string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}
}
