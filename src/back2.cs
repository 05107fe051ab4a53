/*
 * Logs an analytics event on entering the music scene; loadlevel01 switches to scene 01 and
 * records that transition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase;
using Firebase.Analytics;

public class back2 : MonoBehaviour {
	void Start(){
		FirebaseAnalytics.LogEvent ("scene_music");
	}

	public void loadlevel01(string level)
	{
		SceneManager.LoadScene ("01");
		FirebaseAnalytics.LogEvent ("music_to_home");
	}
}
