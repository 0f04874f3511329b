// The game's scenes as its scene files would hold them, with placeholder art: named empty clips
// and materials.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Scenes
{
	/// <summary>
	/// Game's static constructor calls this once; after that, SceneManager.LoadScene with any of
	/// these three names runs the matching builder at the end of a frame.
	/// </summary>
	public static void Register ()
	{
		Register ("Splash", Splash);
		Register ("MainMenu", MainMenu);
		Register ("Gameplay", Gameplay);
	}

	/// <summary>
	/// A name registered again replaces its builder. The wrapper prints the scene name before
	/// building, so each load shows on standard output.
	/// </summary>
	static void Register (string scene, System.Action build)
	{
		SceneManager.Register (scene, () => {
			System.Console.WriteLine (scene + " loaded");
			build ();
		});
	}

	static GameObject Make (string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		g.transform.parent = parent;
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// The component is added after SetActive. While a scene is being built, AddComponent wakes
	/// nothing, so every field the builders set is in place before LoadPending sends Awake and
	/// OnEnable.
	/// </summary>
	static T Make<T> (string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	static void Splash ()
	{
		var splash = Make<SplashUI> ("SplashUI");
		splash.hideObj = new[] { Make ("Logo"), Make ("TapToStart") };
		splash.Loading_txt = Make<Text> ("LoadingText");
		Sound ();
		// This object is made only in Splash. Its Awake calls DontDestroyOnLoad, so LoadPending
		// does not remove it when MainMenu or Gameplay loads.
		Make<IntegrationManager> ("IntegrationManager");
	}

	/// <summary>
	/// Each of the three scene builders calls this, so every scene gets its own SoundController.
	/// Its AudioSource is added first, on the same object.
	/// </summary>
	static void Sound ()
	{
		var sound = Make ("SoundController");
		sound.AddComponent<AudioSource> ();
		var s = sound.AddComponent<SoundController> ();
		s.menu_music_clip = Clip ("menu_music");
		s.ingame_music_clip = Clip ("ingame_music");
		s.btn_sound_clip = Clip ("button");
		s.level_complete = Clip ("level_complete");
		s.game_over = Clip ("game_over");
		s.greenRing = Clip ("green_ring");
		s.carCrash = Clip ("car_crash");
		s.starsCollect = Clip ("star");
		s.GreetingSoundsList = new[] { Clip ("greeting_1"), Clip ("greeting_2") };
		s.CrashSoundsList = new[] { Clip ("crash_1"), Clip ("crash_2") };
		s.TrafficSoundsList = new[] { Clip ("traffic_1"), Clip ("traffic_2") };
	}

	static void MainMenu ()
	{
		// The popup is built hidden, so its six children are hidden in the hierarchy too.
		// GameObject.Find misses them, while Game's show command finds them.
		var popUp = Make<PurchasingPopUp> ("PurchasingPopUp", null, false);
		var p = popUp.transform;
		popUp.title = Make<Text> ("PurchasingTitle", p);
		popUp.msg = Make<Text> ("PurchasingMsg", p);
		popUp.noBtn = Make ("NoBtn", p);
		popUp.yesBtn = Make ("YesBtn", p);
		popUp.backBtn = Make ("BackBtn", p);
		popUp.storeBtn = Make ("StoreBtn", p);
		popUp.storePop = Store (false).gameObject;

		var garage = Make<VehicleSelection> ("VehicleSelection");
		// These are indexed by activeVehicle and activeColor: with both at 1, a vehicle costs 500
		// gold and a colour 100.
		garage.vehiclePrices = new[] { 0, 500, 1000 };
		garage.colorPrices = new[] { 0, 100, 200 };
		garage.activeVehicle = 1;
		garage.activeColor = 1;
		garage.purchasingPopUp = popUp;

		var stickers = Make<Stickers> ("Car");
		stickers.matList = new[] { new Material { name = "Sticker_0" }, new Material { name = "Sticker_1" }, new Material { name = "Sticker_2" } };
		stickers.stickersList = new[] { Make<MeshRenderer> ("Sticker_Left", stickers.transform), Make<MeshRenderer> ("Sticker_Right", stickers.transform) };

		var message = Make<PopUp> ("PopUp");
		message.title_txt = Make<Text> ("PopUpTitle", message.transform);
		message.msg_txt = Make<Text> ("PopUpMsg", message.transform);
		message.btn_txt = Make<Text> ("PopUpBtn", message.transform);
		Sound ();
	}

	/// <summary>
	/// The store panel, which slides up from below the screen.
	/// </summary>
	public static Store Store (bool active)
	{
		var store = Make<Store> ("Store", null, active);
		store.tweenPos = store.gameObject.AddComponent<TweenPosition> ();
		// The to field keeps its default, the origin, so PlayForward slides the panel 800 up over
		// 0.5 s, which at 1/60 s a frame is 30 frames.
		store.tweenPos.from = new Vector3 (0, -800, 0);
		store.tweenPos.duration = 0.5f;
		store.goldPrices = new[] { Make<Text> ("Price_1", store.transform), Make<Text> ("Price_2", store.transform), Make<Text> ("Price_3", store.transform) };
		return store;
	}

	static void Gameplay ()
	{
		var ui = Make<UIManager> ("UIManager");
		var u = ui.transform;
		ui.crashedImg = Make ("CrashedImg", u, false);
		ui.vehiclesBtn = Make ("VehiclesBtn", u);
		ui.taskTimer = Make ("TaskTimer", u, false);
		// UIManager.PopUpShow picks among these by object name, so the names must match the
		// strings given to DelayPopUpShow, such as VideoPopUp.
		ui.popUps = new[] { Make ("LevelComplete", u, false), Make ("VideoPopUp", u, false) };
		var bar = Make ("ProgressBar", u, false);
		var fader = Make<ScreenFaderSB> ("ScreenFader", u);
		fader.FaderImage = Make<Image> ("FaderImage", fader.transform);
		fader.FaderImage.color = new Color (0, 0, 0, 0);
		Make ("Sounds");
		Sound ();

		// Game finds the car by its PlayerController, not by the name Car, which the MainMenu
		// sticker object also has.
		var car = Make<PlayerController> ("Car");
		car.gameObject.AddComponent<VehicleControl> ().speed = 10;
		car.gameObject.AddComponent<Rigidbody> ();
		car.progressbarparent = bar;
		car.progressbarchild = Make<Image> ("ProgressBarFill", bar.transform);
		car.progressbarchild.fillAmount = 0;
		car.CustomerParent = Make ("CustomerParent", car.transform).transform;
		car.arrowPointer = Make ("Arrow", car.transform);
		car.starParticlesEffect = Make ("StarParticles");
		Make<VehicleCamera> ("VehicleCamera").target = car.GetComponent<VehicleControl> ();

		var levelManager = Make<LevelManager> ("LevelManager");
		levelManager.levels = new Level [10];
		for (int i = 0; i < 10; i++) {
			// All ten levels start hidden. LevelManager.Awake shows the one at SelectedLevel - 1,
			// so level 3 shows Level3; a SelectedLevel outside 1 to 10 throws there.
			var level = levelManager.levels [i] = Make<Level> ("Level" + (i + 1), levelManager.transform, false);
			var t = level.transform;
			level.customerr = Customer ("Customer_1", t, new Vector3 (-5, 0, 20));
			// Levels 4, 5, 7, 8, 9 and 10 carry a second customer, who waits at the YellowRing.
			bool two = i == 3 || i == 4 || i >= 6;
			if (two) {
				level.customer_2 = Customer ("Customer_2", t, new Vector3 (5, 0, 40));
			}
			// There are two pointers, or three when the level has a second customer, spaced 30
			// apart along z: at 10, 40 and 70.
			level.arrowPointer = new GameObject [two ? 3 : 2];
			for (int a = 0; a < level.arrowPointer.Length; a++) {
				level.arrowPointer [a] = Place (Make ("Pointer_" + (a + 1), t), new Vector3 (10, 0, 10 + 30 * a));
			}
			level.washingPanel = Make ("WashingPanel", t, false);
			// Each tween's from is also its starting local position, so ResetToBeginning leaves it
			// in place; the lifter rises 3 and the paint door 4.
			level.tweenLifter = Tween ("Lifter", t, new Vector3 (0, 0, 60), new Vector3 (0, 3, 60));
			level.PaintDoorObj = Tween ("PaintDoor", t, new Vector3 (0, 0, 30), new Vector3 (0, 4, 30));
			level.carPos_Oil = Place (Make ("OilSpot", t), new Vector3 (2, 0, 70)).transform;
			level.carPos_Engine = Place (Make ("EngineSpot", t), new Vector3 (-2, 0, 80)).transform;
		}

		// These are untagged triggers known only by name; Game's enter command finds one with
		// GameObject.Find and moves the car onto it.
		foreach (var ring in new[] { "YellowRing_Paint", "YellowRing", "YellowRing_Washing", "YellowRing_Lifter", "YellowRing_Oil", "YellowRing_Engine" }) {
			Make<Collider> (ring);
		}
		foreach (var tag in new[] { "PaintGate", "WashGate", "FinalDestination", "GreenPointer" }) {
			Make (tag, null, true, tag).AddComponent<Collider> ();
		}
		var star = Make ("Star");
		Make ("StarCollider", star.transform, true, "Star").AddComponent<Collider> ();
		Make ("StarGlow", star.transform);
		// The star is placed after its children are made, so StarCollider and StarGlow move with
		// it to (0, 1, 50).
		Place (star, new Vector3 (0, 1, 50));
		Make ("Hurdle", null, true, "Hurdles").AddComponent<Collider> ();
	}

	static GameObject Place (GameObject g, Vector3 position)
	{
		g.transform.position = position;
		return g;
	}

	/// <summary>
	/// The Animator comes before CharacterBehaviour, whose OnEnable sets Walk when the level is
	/// shown. Initial_Activity keeps its default, Standing, so Walk starts false.
	/// </summary>
	static GameObject Customer (string name, Transform level, Vector3 position)
	{
		var customer = Place (Make (name, level), position);
		customer.AddComponent<Animator> ();
		customer.AddComponent<CharacterBehaviour> ();
		return customer;
	}

	static TweenPosition Tween (string name, Transform level, Vector3 from, Vector3 to)
	{
		var tween = Make<TweenPosition> (name, level);
		tween.from = tween.transform.localPosition = from;
		tween.to = to;
		return tween;
	}
}
