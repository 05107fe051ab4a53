/*
 * Downloads JSON from jsonURL at Start and parses it into jsondata with JsonUtility. The banner
 * value picks RequestBanner1 or RequestBanner2 on the banner component of bannerobj. The
 * interstitiale value sets bolo1. A failed download changes nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

public class jsondata //allocated variables should be same like json file
{
    /// <summary>
    /// A key missing from the JSON leaves its field null, so none of the string comparisons match.
    /// checkInternet is not read by either manager.
    /// </summary>
    public string banner;
    public string interstitiale;

    public string musicbanner;
    public string musicinterstitiale;
    public string checkInternet;
}
public class jsonmanager : MonoBehaviour
{
    public string jsonURL;
    public GameObject bannerobj;
    /// <summary>
    /// Written only by processjsondata. It keeps its inspector value unless interstitiale is
    /// exactly "yes" or "no".
    /// </summary>
    public bool bolo1;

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
        if (data.banner == "yes")
        {
            // The comparisons are exact and case-sensitive, so "Yes" selects neither banner.
            // bannerobj must carry a banner component, or GetComponent returns null and this call
            // throws.
            banner bannerscript = bannerobj.GetComponent<banner>();
            bannerscript.RequestBanner1();
           
        }

        if (data.banner == "no")
        {

            banner bannerscript = bannerobj.GetComponent<banner>();
            bannerscript.RequestBanner2();

        }

        if (data.interstitiale == "yes")
        {
            bolo1 = true;

        }

        if (data.interstitiale == "no")
        {
            bolo1 = false;

        }


    }
}
