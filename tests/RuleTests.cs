/*
 * Exercises the branches beneath the features: sound and music switched off, a second sound
 * controller, a repeated splash tap, too little gold, colour purchases, the store outside the main
 * menu, leaving a ring or gate early, the wash gate before and after a pickup, and a level with
 * two customers. The tests use the same commands and fresh start as the feature tests. Most of
 * them set a condition, run a short command sequence and check that a state did or did not change.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules and branches that the features rest on.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void SoundAndMusicOffPlayNothing ()
	{
		// The preferences change after the scene loads, so the check shows each sound reads its
		// setting when asked to play.
		Run ("load MainMenu", "pref Sound 0", "pref Music 0");
		string output = Run ("click SoundController ButtonSoundPlay", "click SoundController CrashSound", "click SoundController MenuMusicPlay", "click SoundController LevelCompleteSound");
		Assert.DoesNotContain ("Play", output);
	}

	[Fact]
	public void ASecondSoundControllerGoesAndAudioComesBack ()
	{
		Run ("load MainMenu");
		var kept = Object.FindObjectOfType<SoundController> ();
		// Pause and volume are forced off before Gameplay loads, so the checks show the load
		// restores them.
		AudioListener.pause = true;
		AudioListener.volume = 0;
		Run ("load Gameplay");
		// `Assert.Single` returns the only controller left, and it must be the one kept from the
		// main menu.
		Assert.Same (kept, Assert.Single (Object.FindObjectsOfType<SoundController> ()));
		Assert.False (AudioListener.pause);
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void ASecondTapOnTheSplashLoadsNothingMore ()
	{
		string output = Run ("click SplashUI SceneChange", "click SplashUI SceneChange", "wait 0.1");
		// Counting the matches shows two taps lead to only one MainMenu load.
		Assert.Single (Regex.Matches (output, "MainMenu loaded"));
	}

	[Fact]
	public void WithoutGoldTheWarningOffersTheStore ()
	{
		// 50 gold is not enough for a colour, so a warning offering the store appears instead of
		// Yes.
		Run ("load MainMenu", "pref Gold 50", "click VehicleSelection BuyColorBtnClicked");
		Assert.Equal ("Warning", Get<Text> ("PurchasingTitle").text);
		Assert.True (Shown ("StoreBtn"));
		Assert.False (Shown ("YesBtn"));
		Run ("click PurchasingPopUp StoreBtnClicked");
		Assert.True (Shown ("Store"));
		Run ("click PurchasingPopUp BackBtnClicked");
		Assert.False (Shown ("PurchasingPopUp"));
	}

	[Fact]
	public void YesBuysTheColourWhenTheTypeIsColour ()
	{
		// With 150 gold, 50 is left after Yes, so the colour costs 100; `Vehicle1` stays 0 because
		// the purchase type is colour.
		Run ("load MainMenu", "pref Gold 150", "pref Color1 0", "pref Vehicle1 0", "click VehicleSelection BuyColorBtnClicked", "click PurchasingPopUp YesBtnClicked");
		Assert.Equal (50, PlayerPrefs.GetInt ("Gold"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Color1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Vehicle1"));
	}

	[Fact]
	public void StoreBackOutsideTheMainMenuHidesIt ()
	{
		Run ("load Gameplay");
		// In Gameplay, Back only deactivates the store, so searching with inactive objects
		// included still finds it.
		var store = Scenes.Store (true);
		Run ("click Store BackBtnClicked", "wait 0.1");
		Assert.False (store.gameObject.activeSelf);
		Assert.Contains (store, Object.FindObjectsOfType<Store> (true));
	}

	[Theory]
	[InlineData ("YellowRing_Paint")]
	[InlineData ("YellowRing")]
	public void LeavingARingEarlyStopsAndEmptiesItsBar (string ring)
	{
		// Leaving either ring on level 4 after 0.3 seconds empties its bar, hides it and releases
		// the car, which is checked 3 seconds later.
		Run ("level 4", "load Gameplay", "enter " + ring, "wait 0.3", "exit " + ring, "wait 3");
		Assert.Equal (0, Car.progressbarchild.fillAmount);
		Assert.False (Shown ("ProgressBar"));
		Assert.False (Car.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void LeavingAGateLeavesTheRingsBarFilling ()
	{
		// Leaving the gate while inside the paint ring does not stop the ring's bar, which is full
		// two seconds later with the car still held.
		Run ("load Gameplay", "enter YellowRing_Paint", "enter PaintGate", "wait 0.3", "exit PaintGate", "wait 2");
		Assert.Equal (1, Car.progressbarchild.fillAmount);
		Assert.True (Car.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void AfterAPickupTheWashGateAnimatesTheCamera ()
	{
		// Before a pickup, and at the paint gate checked at once with no wait, the camera does not
		// animate; only the wash gate after a pickup does.
		Run ("load Gameplay", "enter WashGate");
		Assert.False (Camera.isAnimate);
		Run ("enter YellowRing_Paint", "wait 2", "enter PaintGate");
		Assert.False (Camera.isAnimate);
		Run ("enter WashGate");
		Assert.True (Camera.isAnimate);
	}

	[Fact]
	public void OnATwoCustomerLevelBothWalkOff ()
	{
		// Both customers are picked up before the destination, and their positions are taken two
		// seconds after arrival.
		Run ("level 4", "load Gameplay", "enter YellowRing_Paint", "wait 10", "enter YellowRing", "wait 10", "enter FinalDestination", "wait 2");
		var first = Level.customerr.transform.position;
		var second = Level.customer_2.transform.position;
		// One second later both customers have moved.
		Run ("wait 1");
		Assert.NotEqual (first, Level.customerr.transform.position);
		Assert.NotEqual (second, Level.customer_2.transform.position);
	}
}
