using UnityEngine;

public class LevelManager : MonoBehaviour {

	public Level[] levels;
	public Level currlevel;

	/// <summary>
	/// Shows only the selected level, so PlayerController.Start finds it.
	/// </summary>
	void Awake ()
	{
		currlevel = levels [UIController.SelectedLevel - 1];
		for (int i = 0; i < levels.Length; i++) {
			levels [i].gameObject.SetActive (levels [i] == currlevel);
		}
	}

}
