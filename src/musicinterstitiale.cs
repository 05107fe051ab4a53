/*
 * Initializes the Mobile Ads SDK on Start. RequestInterstitial creates and loads an interstitial,
 * and Update checks every frame and shows it once it is loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using Firebase.Analytics;
using UnityEngine.UI;
public class musicinterstitiale : MonoBehaviour
{

    private InterstitialAd interstitial;


    void Start()
    {

        string appId = "YOUR_ADMOB_APP_ID_2";
        MobileAds.Initialize(appId);
       



    }
    public void RequestInterstitial()
    {

        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Each call replaces the field with a new ad object.
        interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);
    }
    public void shower()
    {

        // The null check covers every frame before RequestInterstitial has run.
        if (interstitial != null && interstitial.IsLoaded())
        {

            interstitial.Show();
        }
    }
    // Update is called once per frame
    void Update()
    {
        shower();
    }
}
