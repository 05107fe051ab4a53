/*
 * Logs an analytics event when the piano scene starts, and home() returns to scene 01 and logs
 * that move.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

public class back : MonoBehaviour {
	public GameObject option;
	public GameObject btn_replay;
	public GameObject btn_music;
	void Start(){
		FirebaseAnalytics.LogEvent ("scene_piano");
	}
	public void home()
	{
		//トップページ
		UnityEngine.SceneManagement.SceneManager.LoadScene("01");

		// LoadScene finishes on the next frame, so this event is still logged from the current
		// scene.
		FirebaseAnalytics.LogEvent ("piano_to_home");
	}
}
