using UnityEngine;

public class UIController : MonoBehaviour {

	/// <summary>
	/// The level played, counted from 1.
	/// </summary>
	public static int SelectedLevel = 1;
	public static int LevelStar;

}
