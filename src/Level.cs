using UnityEngine;

/// <summary>
/// One level's objects; either customer may be missing.
/// </summary>
public class Level : MonoBehaviour {

	public GameObject customerr, customer_2;
	public GameObject[] arrowPointer;
	public GameObject washingPanel;
	public TweenPosition tweenLifter, PaintDoorObj;
	public Transform carPos_Oil, carPos_Engine;

}
