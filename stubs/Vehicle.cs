// Stand-in for the outside car package's VehicleControl and VehicleCamera: the car holds its
// speed and the driver's inputs, and the camera sets those inputs on the car it follows. Nothing
// is driven or filmed.
using UnityEngine;

public class VehicleControl : MonoBehaviour {

	public float speed;
	public float accelForward, accelBack, steer;
}

public class VehicleCamera : MonoBehaviour {

	public VehicleControl target;
	public bool isEndingPoint, isAnimate;

	public void CarAccelForward (float amount)
	{
		target.accelForward = amount;
	}

	public void CarAccelBack (float amount)
	{
		target.accelBack = amount;
	}

	public void CarSteer (float amount)
	{
		target.steer = amount;
	}
}
