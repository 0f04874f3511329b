/*
 * Holds the gameplay screen's objects. Awake zeroes the static ring counter and star flag.
 * DelayPopUpShow saves a popup name, which PopUpShow, run by Invoke after the delay, uses to show
 * every popup of that name.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public static int RingCrossingCounter;
	public static bool isStarCollect;

	public GameObject crashedImg, vehiclesBtn, taskTimer;
	public GameObject[] popUps;
	[HideInInspector]
	public bool istasktimerStart;
	string popUpName;

	void Awake ()
	{
		// The counters are static, so each level starts them again.
		RingCrossingCounter = 0;
		isStarCollect = false;
	}

	public void TaskTimerShow ()
	{
		taskTimer.SetActive (true);
		istasktimerStart = true;
	}

	public void DelayPopUpShow (string popUp, float delay)
	{
		popUpName = popUp;
		Invoke ("PopUpShow", delay);
	}

	public void VideoPopUpDelay ()
	{
		DelayPopUpShow ("VideoPopUp", 3f);
	}

	void PopUpShow ()
	{
		for (int i = 0; i < popUps.Length; i++) {
			if (popUps [i].name == popUpName) {
				popUps [i].SetActive (true);
			}
		}
	}

}
