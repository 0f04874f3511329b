/*
 * Runs a player car's level flow from the triggers and collisions it meets. Entering
 * YellowRing_Paint or YellowRing fills a shared progress bar in Update; when the bar is full the
 * car is frozen and a chain of Invoke timers walks a customer off, fades the screen, hides the
 * customer under CustomerParent and turns the camera back on. Other named rings start washing,
 * lifter, oil and engine tasks, while tagged objects count rings and stars, open gates, crash the
 * car or finish the level. State passes between these callbacks through flags that Update reads
 * each frame, localArrowCounter and target for the guide arrow, and followCounter for gate camera
 * choice.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	UIManager ui_manager;
	/// <summary>
	/// Disabled when the car hits a "Hurdles" collider.
	/// </summary>
	Level Lvl;
	SoundController soundController;
	LevelManager levelManager;

	public GameObject starParticlesEffect;

	CharacterBehaviour charactercontrol;

	public UnityEngine.UI.Image progressbarchild;
	public GameObject progressbarparent;
	/// <summary>
	/// Set on entering YellowRing_Paint, cleared when the bar fills or the car leaves; the _2 flag
	/// does the same for YellowRing.
	/// </summary>
	bool isprogressbarstart;
	bool isprogressbarstart_2;

	ScreenFaderSB Sf;
	public Transform CustomerParent;
	public Transform customer;
	public Transform customer2;
	VehicleCamera vehicleCamera;
	/// <summary>
	/// Stays 0 until a progress bar first fills, then is 1; the PaintGate and WashGate branches
	/// read it to choose whether the camera animates.
	/// </summary>
	int followCounter;
	bool isParkingStart;
	/// <summary>
	/// Movementchk and Movementchk2 both walk the first customer and Movementchk3 walks the second;
	/// Update checks the first two in that order and Movementchk3 on its own, so both customers can
	/// walk off together.
	/// </summary>
	bool Movementchk, Movementchk2,Movementchk3;

	public GameObject target,arrowPointer;

	[HideInInspector]
	public  int localArrowCounter;

	void Awake ()
	{

	}
	void Start ()
	{
		localArrowCounter = 0;

		ui_manager = FindObjectOfType<UIManager>();
		Lvl = FindObjectOfType<Level> ();
		levelManager = FindObjectOfType<LevelManager> ();
		vehicleCamera = FindObjectOfType<VehicleCamera> ();
		soundController = FindObjectOfType<SoundController>();

		Sf = FindObjectOfType<ScreenFaderSB> ();

		// The level's customers replace the inspector values only when the level sets them.
		if (levelManager.currlevel.customerr != null) {
			customer = levelManager.currlevel.customerr.transform;
		}
		if (levelManager.currlevel.customer_2 != null) {
			customer2 = levelManager.currlevel.customer_2.transform;
		}
	


		// An inspector-assigned target is kept; otherwise the arrow starts at arrow pointer 0.
		if (target == null) {

			target = levelManager.currlevel.arrowPointer [localArrowCounter].gameObject;
		}
		Movementchk = false;
		Movementchk2 = false;
		Movementchk3 =false;
	}


	void Update ()
	{
		if (isprogressbarstart) 
		{
			// Adds 0.01 per frame, so the bar is full after 100 frames, about 1.7 s at 60 fps.
			progressbarchild.fillAmount += 0.01f;
			print ("i am called progressbar ");
			if (progressbarchild.fillAmount >= 1) {
				isprogressbarstart = false;
				isParkingStart = true;
				ui_manager.TaskTimerShow ();
				vehicleCamera.CarAccelForward (0);
				vehicleCamera.CarAccelBack (0);
				vehicleCamera.CarSteer (0);
				// Zero speed plus a kinematic body holds the car still while the customer scene
				// plays.
				GetComponent<VehicleControl> ().speed = 0;
				GetComponent<Rigidbody> ().isKinematic = true;
				// The customer starts walking one second after the car stops.
				Invoke ("Delay", 1f);
				followCounter = 1;
				// Clearing target freezes the arrow until Delay points it at the next entry.
				target = null;
			}
		}

		if (isprogressbarstart_2) 
		{
			progressbarchild.fillAmount += 0.01f;
			print ("i am called 2nd_progressbar");
			if (progressbarchild.fillAmount >= 1) {

				isParkingStart = true;
				ui_manager.TaskTimerShow ();
				vehicleCamera.CarAccelForward (0);
				vehicleCamera.CarAccelBack (0);
				vehicleCamera.CarSteer (0);
				GetComponent<VehicleControl> ().speed = 0;
				GetComponent<Rigidbody> ().isKinematic = true;
				Invoke ("DelayForCustomer_2", 1f);
				followCounter = 1;
				target = null;
				isprogressbarstart_2 = false;



			}
		}

		if (target != null) {
			// Turns the arrow to face the current target every frame.
			arrowPointer.transform.LookAt (target.transform);
			print ("arrow pointing start");
		}
	

		// Moves the customer along its local forward axis at one unit per second while either flag
		// is set.
		if (Movementchk == true) {

			customer.transform.Translate (Vector3.forward * Time.deltaTime);
		} else if (Movementchk2 == true) {

			customer.transform.Translate (Vector3.forward * Time.deltaTime);

		}
		if (Movementchk3 == true) {

			customer2.transform.Translate (Vector3.forward * Time.deltaTime);
		}

	}

	void OnCollisionEnter(Collision coll)
	{

		// Crash: hides the bar, freezes the car, shows the crashed image and silences audio.
		if (coll.gameObject.tag.Equals ("Hurdles")) 
		{
			progressbarparent.SetActive (false);
			ui_manager = FindObjectOfType <UIManager> ();


			ui_manager.VideoPopUpDelay ();



			GetComponent<Rigidbody> ().isKinematic = true;
			vehicleCamera.isEndingPoint = true;
			ui_manager.crashedImg.SetActive(true);
			ui_manager.vehiclesBtn.SetActive(false);
			Lvl.enabled = false;
			if (soundController != null) {
				soundController.CarCrashSoundPlay ();
				soundController.CrashSound ();
			}

			if (IntegrationManager.Instance != null) 
			{				IntegrationManager.Instance.SpecialAdsCalling();
			}

			// Needs an active object named "Sounds" in the scene.
			GameObject.Find("Sounds").gameObject.SetActive(false);
			// Audio is paused and muted 3.5 s after the crash.
			Invoke ("SoundRemoveDelay", 3.5f);
		}
	}
	void DelayResetCam()
	{
		vehicleCamera.isEndingPoint = false;
	}
	void SoundRemoveDelay()
	{
		AudioListener.pause = true;
		AudioListener.volume = 0;
	}
	void OnTriggerEnter (Collider coll)
	{
		// The name checks exclude each other, but the tag checks further down run on every
		// trigger, so one collider can hit both.
		if (coll.gameObject.name.Equals("YellowRing_Paint"))
		{
			progressbarparent.SetActive (true);
			isprogressbarstart = true;
			print ("1st Task Calling");
		}


		else if (coll.gameObject.name.Equals("YellowRing"))
		{
			progressbarparent.SetActive (true);
			isprogressbarstart_2 = true;



			print ("2nd Task Calling");
		}


		else if (coll.gameObject.name.Equals("YellowRing_Washing")) {
			ui_manager.TaskTimerShow ();
			GetComponent<VehicleControl> ().speed = 0;
			levelManager.currlevel.washingPanel.SetActive (true);
			GetComponent<Rigidbody> ().isKinematic = true;
			target = null;
			// The ring is destroyed after 0.2 s so it cannot fire again.
			Destroy (coll.gameObject, 0.2f);

		}


		else if (coll.gameObject.name.Equals("YellowRing_Lifter")) {
			ui_manager.TaskTimerShow ();
			// Parenting the car to the lifter tween makes it ride the animation; OnTriggerExit
			// unparents it.
			gameObject.transform.parent = levelManager.currlevel.tweenLifter.transform;
			levelManager.currlevel.tweenLifter.enabled = true;
			levelManager.currlevel.tweenLifter.PlayForward ();
			GetComponent<Rigidbody> ().isKinematic = true;
			vehicleCamera.isEndingPoint = true;
			// The camera's ending flag is cleared after 3 s.
			Invoke ("DelayResetCam", 3f);
			target = null;
			Destroy (coll.gameObject, 0.2f);

		}


		else if (coll.gameObject.name.Equals("YellowRing_Oil")) {
			ui_manager.TaskTimerShow ();

			GetComponent<VehicleControl> ().speed = 0;
			GetComponent<Rigidbody> ().isKinematic = true;
			// Snaps the car to the level's oil pose in local coordinates.
			gameObject.transform.localPosition = levelManager.currlevel.carPos_Oil.localPosition;
			gameObject.transform.localEulerAngles = levelManager.currlevel.carPos_Oil.localEulerAngles;
			target = null;
			Destroy (coll.gameObject, 0.2f);

		}


		else if (coll.gameObject.name.Equals("YellowRing_Engine")) {
			ui_manager.TaskTimerShow ();

			GetComponent<VehicleControl> ().speed = 0;
			GetComponent<Rigidbody> ().isKinematic = true;
			gameObject.transform.localPosition = levelManager.currlevel.carPos_Engine.localPosition;
			gameObject.transform.localEulerAngles = levelManager.currlevel.carPos_Engine.localEulerAngles;
			target = null;
			Destroy (coll.gameObject, 0.2f);

		}


		 else if (coll.gameObject.tag.Equals ("Hurdles")) 
		{
			progressbarparent.SetActive (false);
			ui_manager = FindObjectOfType <UIManager> ();
			ui_manager.VideoPopUpDelay ();

			GetComponent<Rigidbody> ().isKinematic = true;
			vehicleCamera.isEndingPoint = true;
			ui_manager.crashedImg.SetActive(true);
			ui_manager.vehiclesBtn.SetActive(false);
			if (soundController != null) {
				soundController.CarCrashSoundPlay ();
				soundController.CrashSound ();
			}

			if (IntegrationManager.Instance != null) 
			{
				IntegrationManager.Instance.SpecialAdsCalling();
			}

			GameObject.Find("Sounds").gameObject.SetActive(false);
			Invoke ("SoundRemoveDelay", 3.5f);
		}

		if (coll.gameObject.tag.Equals ("PaintGate")) {

			levelManager.currlevel.PaintDoorObj.enabled = true;
			levelManager.currlevel.PaintDoorObj.PlayForward ();
			// The paint gate animates the camera only before any bar has filled (followCounter 0).
			if (followCounter == 0) {
				vehicleCamera.isAnimate = true;

			} else {
				vehicleCamera.isAnimate = false;

			}
			print ("Gate OPen PLz");

		}

		if(coll.gameObject.tag.Equals("WashGate"))
		{
			// The wash gate animates the camera only after a bar has filled (followCounter 1).
			if (followCounter == 1) {
				vehicleCamera.isAnimate = true;

			} else {
				vehicleCamera.isAnimate = false;

			}
			print ("Gate OPen PLz");
		}


		if (coll.gameObject.tag.Equals ("FinalDestination")) 
		{
			// The Level Complete popup and the audio mute both fire after 6 s.
			ui_manager.DelayPopUpShow("LevelComplete", 6f);
			if (CustomerParent != null) 
			{
				// Detaches the carried customers, one or two, so they stay in place when the car
				// stops at the end.
				CustomerParent.transform.DetachChildren ();
				CustomerParent = null;
			}
			Invoke ("SoundRemoveDelay", 6f);
			Invoke ("DDelay", 1.5f);



			// These levels carry a second customer, who is shown and walked off alongside the
			// first.
			if (UIController.SelectedLevel == 4 || UIController.SelectedLevel == 5 || UIController.SelectedLevel == 7 || UIController.SelectedLevel == 8 || UIController.SelectedLevel == 9 || UIController.SelectedLevel == 10) {
				if (CustomerParent != null) 
				{
					CustomerParent.transform.GetChild (0).parent = null;
					CustomerParent.transform.GetChild (1).parent = null;
					CustomerParent = null;
				}
				customer.transform.gameObject.SetActive (true);
				customer2.transform.gameObject.SetActive (true);
				// Both run at 1.5 s, the same time as DDelay for the first customer.
				Invoke ("DDelay_customer2", 1.5f);
				Invoke ("DDelay2_customer2", 1.5f);
			}
			// At 2.5 s the first customer is made active again and set to walking.
			Invoke ("DDelay2", 2.5f);
			GetComponent<Rigidbody> ().isKinematic = true;
			vehicleCamera.isEndingPoint = true;
			arrowPointer.SetActive (false);
		}



		if (coll.gameObject.tag.Equals ("GreenPointer")) {

			// A shared counter goes up once per green ring, and the ring is destroyed so it cannot
			// count twice.
			UIManager.RingCrossingCounter = UIManager.RingCrossingCounter + 1;

			Destroy (coll.gameObject);
			if (soundController != null) {
				soundController.GreenRingSoundPlay ();
			}

		}

		if (coll.gameObject.tag.Equals ("Star")) {

			GameObject p = Instantiate (starParticlesEffect);
			p.transform.position = coll.gameObject.transform.position;

			// Removes the star's parent object, so each star needs a parent.
			Destroy (coll.gameObject.transform.parent.gameObject);
			print ("star collide");
			if (soundController != null) {
				soundController.StarsSoundPlay ();
			}
			// Adds one to the static star count and marks that a star was collected.
			UIController.LevelStar = UIController.LevelStar + 1;
			UIManager.isStarCollect = true;
		}



	}

	void OnTriggerExit (Collider coll)
	{
		if (coll.gameObject.name.Equals("YellowRing_Paint"))
		{
			// Leaving before the bar is full resets it to 0, so the task starts over on re-entry.
			progressbarparent.SetActive (false);
			progressbarchild.fillAmount = 0;
			isprogressbarstart = false;
		}
		else if (coll.gameObject.name.Equals("YellowRing"))
		{
			print ("YellowRing");
			progressbarparent.SetActive (false);
			progressbarchild.fillAmount = 0;
			isprogressbarstart_2 = false;
		}

		else if (coll.gameObject.name.Equals("YellowRing_Lifter"))
		{
			print ("YellowLifter");
			ui_manager.istasktimerStart = false;

			// Releases the car from the lifter tween.
			gameObject.transform.parent = null;
		}
		if (coll.gameObject.tag.Equals ("PaintGate")) {

			levelManager.currlevel.PaintDoorObj.enabled = true;
			levelManager.currlevel.PaintDoorObj.PlayReverse ();

		}
	}

	void OnTriggerStay (Collider coll)
	{
		if (coll.gameObject.name.Equals("YellowRing_Paint"))
		{
			progressbarparent.SetActive (true);
			// Image.fillAmount is clamped to 0..1, so the 0.01 steps end at exactly 1; the ring
			// then goes away and the bar hides.
			if (progressbarchild.fillAmount == 1) {
				Destroy (coll.gameObject, 0.2f);
				progressbarparent.SetActive (false);
			}
		}
		else if (coll.gameObject.name.Equals("YellowRing"))
		{
			progressbarparent.SetActive (true);
			if (progressbarchild.fillAmount == 1) {
				Destroy (coll.gameObject, 0.2f);
				progressbarparent.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Timeline from here: fade in at 3 s, customer stops and is hidden under CustomerParent at 5
	/// s, camera back on and Walk set at 7 s.
	/// </summary>
	void Delay()
	{
		if (customer != null) {
			print ("i am called");
			Movementchk = true;
			customer.GetComponent<CharacterBehaviour> ()._Walking ();
			customer.GetComponent<CharacterBehaviour> ().Initial_Activity = CharacterBehaviour.InitialActivity.Walking;
			Invoke ("delayyfader", 3);
			Invoke ("Delaystopcustomer", 5);
			Invoke ("delayy", 5);
			Invoke ("delayyy", 7);
			// The level's arrowPointer list needs an entry at the new index.
			localArrowCounter++;
			print ("localArrowCounter "+localArrowCounter);
			target = levelManager.currlevel.arrowPointer [localArrowCounter];
			// Resets the bar for the next ring.
			progressbarchild.fillAmount = 0;

		}
		
	}
	void DelayForCustomer_2()
	{
		if (customer2 != null) {
			print ("i am called");
			Movementchk3 = true;
			customer2.GetComponent<CharacterBehaviour> ()._Walking ();
			customer2.GetComponent<CharacterBehaviour> ().Initial_Activity = CharacterBehaviour.InitialActivity.Walking;
			print ("customer_2 Callings");
			Invoke ("delayyfader", 3);
			Invoke ("Delaystopcustomer_2", 5);
			Invoke ("delayy_custmoer2", 5);
			Invoke ("delayyy_custmoer2", 7);
			localArrowCounter++;
			target = levelManager.currlevel.arrowPointer [localArrowCounter];
			progressbarchild.fillAmount = 0;
		}
	}

	/// <summary>
	/// Ends the Update translation that Delay started and switches the customer to standing.
	/// </summary>
	void Delaystopcustomer()
	{
		Movementchk = false;
		customer.GetComponent<CharacterBehaviour> ()._Standing ();

	}
	void Delaystopcustomer_2()
	{
		Movementchk3 = false;
		customer2.GetComponent<CharacterBehaviour> ()._Standing ();

	}
	/// <summary>
	/// Hides the customer, moves it onto CustomerParent, fades out and parents it so it rides with
	/// the car.
	/// </summary>
	void delayy()
	{
		customer.gameObject.SetActive (false);
		customer.transform.position = CustomerParent.transform.position;
		ScreenFaderSB.SF_Instance.FadeOut();
		customer.transform.parent = CustomerParent.transform;
	}
	void delayy_custmoer2()
	{
		customer2.gameObject.SetActive (false);
		customer2.transform.position = CustomerParent.transform.position;
		ScreenFaderSB.SF_Instance.FadeOut();
		customer2.transform.parent = CustomerParent.transform;
	}

	/// <summary>
	/// Re-enables the camera that delayyfader turned off at 3 s.
	/// </summary>
	void delayyy()
	{
		vehicleCamera.GetComponent<VehicleCamera> ().enabled = true;
		customer.GetComponent<Animator> ().SetBool ("Walk", true);
	}
	void delayyy_custmoer2()
	{
		vehicleCamera.GetComponent<VehicleCamera> ().enabled = true;
		customer2.GetComponent<Animator> ().SetBool ("Walk", true);

	}
	/// <summary>
	/// Fades to the fader image and turns off the vehicle camera while the customer is moved.
	/// </summary>
	void delayyfader()
	{
		ScreenFaderSB.SF_Instance.FadeIn();
		vehicleCamera.GetComponent<VehicleCamera> ().enabled = false;
		print ("fade in calling");
	}
	/// <summary>
	/// Walks the first customer out at yaw -60, fading out again 2 s later.
	/// </summary>
	void DDelay()
	{
		ScreenFaderSB.SF_Instance.FadeIn();
		customer.transform.GetComponent<CharacterBehaviour> ()._Walking ();
		Movementchk2 = true;

		Invoke ("FadeoutDelay", 2f);

		customer.transform.rotation = Quaternion.Euler (0, -60, 0);

	}
	void DDelay_customer2()
	{
		ScreenFaderSB.SF_Instance.FadeIn();
		customer2.transform.GetComponent<CharacterBehaviour> ()._Walking ();
		Movementchk3 = true;

		Invoke ("FadeoutDelay", 2f);

		customer2.transform.rotation = Quaternion.Euler (0, -60, 0);

	}

	/// <summary>
	/// Shows the first customer again and sets its activity to walking.
	/// </summary>
	void DDelay2()
	{
		customer.transform.gameObject.SetActive (true);
		customer.transform.GetComponent<CharacterBehaviour> ()._Walking ();
		customer.GetComponent<CharacterBehaviour> ()._Walking ();
		customer.GetComponent<CharacterBehaviour> ().Initial_Activity = CharacterBehaviour.InitialActivity.Walking;
	}
	void DDelay2_customer2()
	{
		customer2.transform.gameObject.SetActive (true);
		customer2.transform.GetComponent<CharacterBehaviour> ()._Walking ();
		customer2.GetComponent<CharacterBehaviour> ()._Walking ();
		customer2.GetComponent<CharacterBehaviour> ().Initial_Activity = CharacterBehaviour.InitialActivity.Walking;
	}

	void FadeoutDelay()
	{

		ScreenFaderSB.SF_Instance.FadeOut();
	}

}
