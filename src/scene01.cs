/*
 * Button handlers that load the music or piano scene and log a Firebase event. The level argument
 * is ignored because the scene names are fixed.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.SceneManagement;

public class scene01 : MonoBehaviour
{

    public void loadlevelmusic(string level)
    {
       SceneManager.LoadScene("music");

        FirebaseAnalytics.LogEvent("button_scene_music");
        


    }

    public void loadlevelpiano(string level)
    {
        SceneManager.LoadScene("Scenes/piano");

        FirebaseAnalytics.LogEvent("button_scene_piano");
    }
}
