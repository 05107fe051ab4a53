/*
 * Uses the same download-and-parse pattern as jsonmanager, with the same jsondata class.
 * musicbanner selects one of three banner variants on the musicbanner component of adsobj.
 * musicinterstitiale set to "yes" starts loading an interstitial. The interstitial itself is shown
 * later, from musicinterstitiale's Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jsonmusicmanager : MonoBehaviour
{
    public string jsonURL;
    public GameObject adsobj;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(getData());
    }

    IEnumerator getData()
    {
        Debug.Log("hellooo");
        WWW _www = new WWW(jsonURL);

        yield return _www;
        if (_www.error == null)
        {
            Debug.Log("hellooo");
            processjsondata(_www.text);
        }
    }

    private void processjsondata(string _json)
    {
        jsondata data = JsonUtility.FromJson<jsondata>(_json);

        //ways of checking for string comparison 
        if (data.musicbanner == "yes")
        {
            musicbanner bannerscript = adsobj.GetComponent<musicbanner>();
            bannerscript.RequestBanner1();
        }

        if (data.musicbanner == "no")
        {
            musicbanner bannerscript = adsobj.GetComponent<musicbanner>();
            bannerscript.RequestBanner2();
        }

        // "we" selects RequestBanner3, the only variant that subscribes to ad events and swaps to
        // a top banner when opened.
        if (data.musicbanner == "we")
        {
            musicbanner bannerscript = adsobj.GetComponent<musicbanner>();
            bannerscript.RequestBanner3();
        }

        // This only starts loading. musicinterstitiale.Update shows the ad on the first frame it
        // reports loaded.
        if (data.musicinterstitiale == "yes")
        {
            musicinterstitiale interstitialscript = adsobj.GetComponent<musicinterstitiale>();
            interstitialscript.RequestInterstitial();
        }

        if (data.musicinterstitiale == "no")
        {
            // "no" only logs a message. Any value other than "yes" or "no" is ignored silently.
            Debug.Log("noo interstitial");
        }


    }
}
