/*
 * Drives the game one feature at a time through `Run` command strings such as load, click, pref,
 * wait, enter, exit, hit and level, then checks scene objects, component fields, `PlayerPrefs` and
 * the text the game wrote to the console. Each test starts from the state the base constructor
 * sets: sound and music on, no gold, level 1 and the Splash scene. Waits are sized so that a check
 * lands either partway through a timed effect or after it has finished. Static fields such as
 * `UIController.LevelStar` keep their values from test to test, so tests that use them read or set
 * them first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each thing the game does, from its start.
/// </summary>
public class FeatureTests : GameTest
{
	[Fact]
	public void SplashTapLoadsTheMainMenu ()
	{
		// Setting the timeout to 0 first means the check below can only pass if loading Splash set
		// it to never sleep.
		Screen.sleepTimeout = 0;
		Assert.Contains ("Play menu_music", Run ("load Splash"));
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);

		// The tap hides the logo and shows the loading text at once, but MainMenu reports loaded
		// only after the wait.
		Run ("click SplashUI SceneChange");
		Assert.False (Shown ("Logo"));
		Assert.Equal ("Loading...", Get<Text> ("LoadingText").text);
		Assert.Contains ("MainMenu loaded", Run ("wait 0.1"));
	}

	[Fact]
	public void SoundsAndMusicFollowTheirSettings ()
	{
		Run ("load MainMenu");
		// All three clicks share one `Run`, so their output is gathered into a single string for
		// the checks below.
		string output = Run ("click SoundController ButtonSoundPlay", "click SoundController TrafficSound", "click SoundController IngameMusicPlay");
		Assert.Contains ("PlayOneShot button", output);
		Assert.Contains ("PlayOneShot traffic_", output);
		Assert.Contains ("Play ingame_music", output);

		// With the music preference at 0, `StopMusicCheck` stops the source, and setting the
		// preference back to 1 makes the same call start the menu music again.
		Run ("pref Music 0", "click SoundController StopMusicCheck");
		Assert.False (Get<AudioSource> ("SoundController").isPlaying);
		Assert.Contains ("Play menu_music", Run ("pref Music 1", "click SoundController StopMusicCheck"));
	}

	[Fact]
	public void FadeStepsToOpaqueAndBack ()
	{
		Run ("load Gameplay", "click ScreenFader FadeIn", "wait 0.1");
		var fader = Get<Image> ("FaderImage");
		// After 0.1 seconds the alpha sits strictly between 0.1 and 0.9, which shows the fade
		// steps over time rather than jumping to the end.
		Assert.InRange (fader.color.a, 0.1f, 0.9f);
		Run ("wait 1");
		Assert.True (fader.color.a >= 1);
		Run ("click ScreenFader FadeOut", "wait 1");
		Assert.True (fader.color.a <= 0);
	}

	[Fact]
	public void PopUpShowsItsMessageAndBackDestroysIt ()
	{
		// The words after `InitPopUp` are passed in order, and the first three are expected in the
		// title, message and button texts.
		Run ("load MainMenu", "click PopUp InitPopUp Sorry Try_again OK none");
		Assert.Equal ("Sorry", Get<Text> ("PopUpTitle").text);
		Assert.Equal ("Try_again", Get<Text> ("PopUpMsg").text);
		Assert.Equal ("OK", Get<Text> ("PopUpBtn").text);

		Run ("click PopUp BackBtn", "wait 0.1");
		// Passing `true` includes inactive objects, so an empty result means the pop-up was
		// destroyed, not just hidden.
		Assert.Empty (Object.FindObjectsOfType<PopUp> (true));
	}

	[Fact]
	public void YesBuysTheActiveVehicleWithGold ()
	{
		// With 700 gold, 200 is left after Yes, so the vehicle costs 700 − 500.
		Run ("load MainMenu", "pref Gold 700", "pref Vehicle1 0", "click VehicleSelection BuyVehicleBtnClicked");
		Assert.Equal ("Confirmation", Get<Text> ("PurchasingTitle").text);
		Assert.True (Shown ("YesBtn"));
		Assert.False (Shown ("StoreBtn"));
		// No closes the pop-up without buying, so the vehicle has to be offered again before Yes.
		Run ("click PurchasingPopUp NoBtnClicked");
		Assert.False (Shown ("PurchasingPopUp"));

		Run ("click VehicleSelection BuyVehicleBtnClicked", "click PurchasingPopUp YesBtnClicked");
		Assert.Equal (200, PlayerPrefs.GetInt ("Gold"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Vehicle1"));
		Assert.False (Shown ("PurchasingPopUp"));
	}

	[Fact]
	public void StoreSlidesInWithPricesAndPacksGoUnpaid ()
	{
		Run ("load MainMenu", "click VehicleSelection BuyVehicleBtnClicked", "click PurchasingPopUp StoreBtnClicked", "wait 0.1");
		var store = Object.FindObjectOfType<Store> ();
		// Partway through the slide, y is strictly between -799 and -1, and after another second
		// it rests at 0.
		Assert.InRange (store.transform.localPosition.y, -799, -1);
		Run ("wait 1");
		Assert.Equal (0, store.transform.localPosition.y);
		Assert.Equal (new[] { "3", "5", "7" }, store.goldPrices.Select (t => t.text));

		// The constructor set gold to 0, and it stays 0 because the pack reports an unpaid
		// purchase.
		Assert.Contains ("Purchase gold_pack_1: unpaid", Run ("click Store CurrencyPack gold_pack_1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Gold"));
		Run ("click Store BackBtnClicked", "wait 0.1");
		// In the main menu, Back destroys the store; RuleTests covers Back in another scene.
		Assert.Empty (Object.FindObjectsOfType<Store> (true));
	}

	[Fact]
	public void EveryStickerGetsTheChosenMaterial ()
	{
		Run ("load MainMenu", "click Car StickersTexturesChange 2");
		// Every mesh renderer in the scene, two in all, must carry the material for index 2.
		Assert.Equal (new[] { "Sticker_2", "Sticker_2" }, Object.FindObjectsOfType<MeshRenderer> ().Select (r => r.material.name));
	}

	[Fact]
	public void TheSelectedLevelIsPlayed ()
	{
		// The level is chosen before Gameplay loads, and exactly one `Level` object is expected.
		Run ("level 3", "load Gameplay");
		Assert.Equal ("Level3", Level.name);
		Assert.Single (Object.FindObjectsOfType<Level> ());
		Assert.Same (Level.arrowPointer [0], Car.target);
		// The first pointer lies 45 degrees to the right of the car.
		Assert.Equal (45, Car.arrowPointer.transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void APickupPutsTheCustomerInTheCar ()
	{
		// After one second in the paint ring the bar is between 0.5 and 0.7 full. After one more
		// second the car is held kinematic with zero speed.
		Run ("load Gameplay", "enter YellowRing_Paint", "wait 1");
		Assert.InRange (Get<Image> ("ProgressBarFill").fillAmount, 0.5f, 0.7f);
		Run ("wait 1");
		Assert.True (Car.GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal (0, Car.GetComponent<VehicleControl> ().speed);
		Assert.True (Shown ("TaskTimer"));

		// The customer starts walking, and the car's target moves to the second arrow pointer.
		var customer = Level.customerr;
		var start = customer.transform.position;
		Run ("wait 1.5");
		Assert.NotEqual (start, customer.transform.position);
		Assert.True (customer.GetComponent<Animator> ().GetBool ("Walk"));
		Assert.Same (Level.arrowPointer [1], Car.target);
		// While the customer boards, the fader is opaque and the camera is off; 1.5 seconds later
		// the customer is hidden under the car's customer parent.
		Run ("wait 3");
		Assert.True (Get<Image> ("FaderImage").color.a >= 1);
		Assert.False (Camera.enabled);
		Run ("wait 1.5");
		Assert.False (customer.activeSelf);
		Assert.Same (Car.CustomerParent, customer.transform.parent);
	}

	[Fact]
	public void ServiceStationsHoldTheCar ()
	{
		// The stations are entered in turn in one Gameplay scene, and each check follows its own
		// entry.
		Run ("load Gameplay", "enter YellowRing_Washing");
		Assert.True (Level.washingPanel.activeSelf);
		Assert.True (Car.GetComponent<Rigidbody> ().isKinematic);

		Run ("enter YellowRing_Lifter", "wait 1");
		Assert.Same (Level.tweenLifter.transform, Car.transform.parent);
		// Within a second the lifter carries the car to a height of 3, and the camera's
		// ending-point flag clears 2.1 seconds later.
		Assert.Equal (3, Car.transform.position.y, 2);
		Assert.True (Camera.isEndingPoint);
		Run ("wait 2.1");
		Assert.False (Camera.isEndingPoint);

		Run ("enter YellowRing_Oil");
		Assert.Equal (Level.carPos_Oil.localPosition, Car.transform.localPosition);
		Run ("enter YellowRing_Engine");
		Assert.Equal (Level.carPos_Engine.localPosition, Car.transform.localPosition);

		// The paint gate door rises to 4 after entry and drops back to 0 after exit.
		Run ("enter PaintGate", "wait 1.1");
		Assert.Equal (4, Level.PaintDoorObj.transform.localPosition.y);
		Assert.True (Camera.isAnimate);
		Run ("exit PaintGate", "wait 1.1");
		Assert.Equal (0, Level.PaintDoorObj.transform.localPosition.y);
	}

	/// <summary>
	/// Runs once for a collision and once for a trigger entry, and both are expected to end the run
	/// the same way.
	/// </summary>
	[Theory]
	[InlineData ("hit")]
	[InlineData ("enter")]
	public void HittingAHurdleEndsTheRun (string contact)
	{
		string output = Run ("load Gameplay", contact + " Hurdle");
		Assert.False (Shown ("ProgressBar"));
		Assert.True (Shown ("CrashedImg"));
		Assert.False (Shown ("VehiclesBtn"));
		Assert.False (Shown ("Sounds"));
		Assert.Contains ("PlayOneShot car_crash", output);
		Assert.Contains ("PlayOneShot crash_", output);
		Assert.Contains ("no ad shown", output);

		// The video pop-up appears after 3.1 seconds, but the audio is paused only 0.5 seconds
		// after that.
		Run ("wait 3.1");
		Assert.True (Shown ("VideoPopUp"));
		Assert.False (AudioListener.pause);
		Run ("wait 0.5");
		Assert.True (AudioListener.pause);
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void GreenRingsAndStarsCount ()
	{
		// `LevelStar` is static and the constructor does not reset it, so the test compares it
		// with the value read before the run.
		int stars = UIController.LevelStar;
		// Starting the counter at 5 and expecting 1 shows the green ring does not simply add one
		// to the old value.
		UIManager.RingCrossingCounter = 5;
		string output = Run ("load Gameplay", "enter GreenPointer", "enter StarCollider", "wait 0.1");
		Assert.Equal (1, UIManager.RingCrossingCounter);
		Assert.Equal (stars + 1, UIController.LevelStar);
		Assert.True (UIManager.isStarCollect);
		Assert.Contains ("PlayOneShot green_ring", output);
		Assert.Contains ("PlayOneShot star", output);
		Assert.False (Shown ("GreenPointer"));
		Assert.False (Shown ("StarGlow"));
		// The star particles appear at (0, 1, 50).
		Assert.Equal (new Vector3 (0, 1, 50), GameObject.Find ("StarParticles(Clone)").transform.position);
	}

	[Fact]
	public void AtTheFinalDestinationTheCustomerWalksOff ()
	{
		// Ten seconds is long enough for the whole pickup to finish before the car reaches the
		// destination.
		Run ("load Gameplay", "enter YellowRing_Paint", "wait 10", "enter FinalDestination");
		var customer = Level.customerr;
		// At the destination the customer is unparented and the arrow is hidden, then the customer
		// reappears walking 2.6 seconds later.
		Assert.Null (customer.transform.parent);
		Assert.False (Shown ("Arrow"));
		Run ("wait 2.6");
		Assert.True (customer.activeSelf);
		Assert.True (customer.GetComponent<Animator> ().GetBool ("Walk"));
		var position = customer.transform.position;

		// After 3.5 more seconds the customer has moved, the level-complete screen shows and the
		// audio is paused and muted.
		Run ("wait 3.5");
		Assert.NotEqual (position, customer.transform.position);
		Assert.True (Shown ("LevelComplete"));
		Assert.True (AudioListener.pause);
		Assert.Equal (0, AudioListener.volume);
	}
}
