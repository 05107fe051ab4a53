using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class checkconnectivity : MonoBehaviour
{
    public GameObject internet_not;
    /// <summary>
    /// Cleared after the first "connected" event and never reset, so later successful checks do not
    /// log again. Setting it false in the inspector suppresses the event entirely.
    /// </summary>
    public bool connected_report = true;
    public bool not_connected_report = true;
    // Use this for initialization
    void Start()
    {
        // The first check runs immediately (delay 0), then every 5 seconds. InvokeRepeating finds
        // the method by this name string, so renaming checkinternet breaks polling silently.
        InvokeRepeating("checkinternet", 0f, 5f);
    }
    public void checkinternet()
    {
        // Every call starts its own coroutine. A Try Again press while a check is pending runs two
        // checks at once, and whichever finishes last sets the panel.
        StartCoroutine(checkInternetConnection((isconnected) =>
        {
            if (isconnected)
            {

                print("connected...");
                InternetNotification2();
                connected_event();

            }
            else
            {
                print("Not connected...");
                InternetNotification();
                not_connected_event();

            }
        }));

    }
    IEnumerator checkInternetConnection(System.Action<bool> action)
    {
        using WWW www = new WWW("http://google.com");
        yield return www;
        // Any non-null error counts as disconnected; the response body is not examined.
        if (www.error != null)
        {
            action(false);
        }
        else {
            action(true);
        }
    }
    public void InternetNotification()
    {
        // internet_not must be assigned in the inspector, or this throws on the first result.
        internet_not.SetActive(true);
    }
    public void InternetNotification2()
    {
        internet_not.SetActive(false);
    }
    public void btn_TryAgain()
    {
        checkinternet();
    }

 
    public void connected_event()
    {
        if (connected_report == true)
        {
            FirebaseAnalytics.LogEvent("connected");
            connected_report = false;
            Debug.Log("doonnn");
            
        }
    }
    public void not_connected_event()
    {
        if (not_connected_report == true)
        {
            FirebaseAnalytics.LogEvent("not_connected");
            not_connected_report = false;
            Debug.Log("doonnn2");
        }
    }
}
