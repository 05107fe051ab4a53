using Firebase.Analytics;
using UnityEngine;

public class firebasee1 : MonoBehaviour
{
    void Start()
    {
       // Logged each time this object starts, which normally means each time the home scene loads.
       FirebaseAnalytics.LogEvent("home_scene_opened");
        Debug.Log("home_scene");


    }
    // Update is called once per frame
    void Update()
    {
    }
}
