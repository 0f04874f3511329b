using UnityEngine;

public class CharacterBehaviour : MonoBehaviour {

	public enum InitialActivity { Standing, Walking }
	public InitialActivity Initial_Activity;

	/// <summary>
	/// A customer shown again takes up its Initial_Activity.
	/// </summary>
	void OnEnable ()
	{
		if (Initial_Activity == InitialActivity.Walking) {
			_Walking ();
		} else {
			_Standing ();
		}
	}

	public void _Walking ()
	{
		GetComponent<Animator> ().SetBool ("Walk", true);
	}

	public void _Standing ()
	{
		GetComponent<Animator> ().SetBool ("Walk", false);
	}

}
