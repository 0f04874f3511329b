using UnityEngine;

/// <summary>
/// The player's saved settings: 1 on, 0 off, on when never saved.
/// </summary>
public class Constants {

	public static bool isSoundOn()
	{
		return PlayerPrefs.GetInt ("Sound", 1) == 1;
	}

	public static bool isMusicOn()
	{
		return PlayerPrefs.GetInt ("Music", 1) == 1;
	}

}
