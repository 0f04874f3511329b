/*
 * Starts menu music and keeps the screen awake on the splash screen, then loads MainMenu once when
 * tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashUI : MonoBehaviour {

	SoundController soundController;

	public GameObject[] hideObj;
	public Text Loading_txt;
	bool isSceneClicked;

	void Start()
	{
        if (FindObjectOfType<SoundController> () != null) {
			soundController = FindObjectOfType<SoundController> ();
			soundController.MenuMusicPlay ();

		}

		isSceneClicked = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

	public void SceneChange()
	{
		// The flag keeps repeated taps from loading the scene again.
		if (!isSceneClicked) {
			SceneManager.LoadScene("MainMenu");
			HideObjects();
			Loading_txt.text = "Loading...";
			isSceneClicked = true;
		}


	}

	/// <summary>
	/// Hides each object in hideObj while the scene loads.
	/// </summary>
	void HideObjects()
	{
		for (int i = 0; i < hideObj.Length; i++) {

			hideObj [i].SetActive (false);

		}

	}


}
