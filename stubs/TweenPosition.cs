// Stand-in for the outside tween package's TweenPosition: moves the object's localPosition from
// one end to the other over frames and stops there.
using UnityEngine;

public class TweenPosition : MonoBehaviour {

	public Vector3 from, to;
	public float duration = 1f;
	float factor;
	int direction;

	public void ResetToBeginning ()
	{
		factor = 0;
		transform.localPosition = from;
	}

	public void PlayForward ()
	{
		direction = 1;
	}

	public void PlayReverse ()
	{
		direction = -1;
	}

	void Update ()
	{
		if (direction != 0) {
			factor = System.Math.Clamp (factor + direction * Time.deltaTime / duration, 0f, 1f);
			transform.localPosition = from + (to - from) * factor;
			if (factor == 0 || factor == 1) {
				direction = 0;
			}
		}
	}
}
