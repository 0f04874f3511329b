// The start: does the engine's part for the game's scripts. It builds the scenes, starts at the
// splash and runs frames, and takes the player's touches and the car's contacts from standard
// input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Game
{
	/// <summary>
	/// The triggers that the car is inside; each gets OnTriggerStay every frame.
	/// </summary>
	static readonly List<Collider> inside = new List<Collider> ();

	static Game ()
	{
		Scenes.Register ();
	}

	static void Main ()
	{
		Command ("load Splash");
		for (string line; (line = Console.ReadLine ()) != null;) {
			Command (line);
		}
	}

	public static void Command (string line)
	{
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		var target = w.Length < 2 ? null : w [0] == "show" ? FindAny (w [1]) : GameObject.Find (w [1]);
		var car = Object.FindObjectOfType<PlayerController> ()?.gameObject;
		var collider = target?.GetComponent<Collider> ();
		try {
			switch (w [0]) {
			case "load" when w.Length == 2:
				SceneManager.LoadScene (w [1]);
				// The scene loads at the end of the first frame and starts in the second.
				Frames (2);
				break;
			case "level" when w.Length == 2:
				UIController.SelectedLevel = int.Parse (w [1]);
				break;
			case "pref" when w.Length == 3:
				PlayerPrefs.SetInt (w [1], int.Parse (w [2]));
				break;
			case "wait" when w.Length == 2:
				Frames ((int)Math.Round (float.Parse (w [1], CultureInfo.InvariantCulture) * 60));
				Console.WriteLine ($"RingCrossingCounter {UIManager.RingCrossingCounter}, LevelStar {UIController.LevelStar}, isStarCollect {UIManager.isStarCollect}, pause {AudioListener.pause}, volume {AudioListener.volume}, scene {SceneManager.GetActiveScene ().name}");
				break;
			case "click" when target != null && w.Length >= 3:
				Click (target, w [2], w.Skip (3).ToArray ());
				break;
			case "enter" when collider != null && car != null:
				car.transform.position = target.transform.position;
				inside.Add (collider);
				car.SendMessage ("OnTriggerEnter", collider);
				break;
			case "exit" when collider != null && car != null:
				inside.Remove (collider);
				car.SendMessage ("OnTriggerExit", collider);
				break;
			case "hit" when target != null && car != null:
				car.SendMessage ("OnCollisionEnter", new Collision { gameObject = target });
				break;
			case "show" when target != null:
				Show (target);
				break;
			default:
				Console.WriteLine ("unknown command or object: " + line);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine ("failed: " + line + ": " + (e.InnerException ?? e).Message);
		}
	}

	/// <summary>
	/// Shown or hidden; among objects of one name, the shown one, else one whose parent is shown.
	/// </summary>
	static GameObject FindAny (string name)
	{
		return Object.FindObjectsOfType<Transform> (true).Where (t => t.name == name)
			.OrderBy (t => t.gameObject.activeInHierarchy ? 0 : t.parent == null || t.parent.gameObject.activeInHierarchy ? 1 : 2)
			.FirstOrDefault ()?.gameObject;
	}

	static void Frames (int count)
	{
		for (int n = 0; n < count; n++) {
			var car = Object.FindObjectOfType<PlayerController> ()?.gameObject;
			var live = Object.FindObjectsOfType<Collider> ();
			inside.RemoveAll (c => !live.Contains (c));
			foreach (var c in inside.ToList ()) {
				car?.SendMessage ("OnTriggerStay", c);
			}
			Engine.RunFrames (1);
		}
	}

	/// <summary>
	/// A button: the public method of a component on the object, its arguments converted to the
	/// method's parameters.
	/// </summary>
	static void Click (GameObject target, string method, string[] args)
	{
		foreach (var c in target.GetComponents<MonoBehaviour> ()) {
			var m = c.GetType ().GetMethod (method);
			if (m != null && m.GetParameters ().Length == args.Length) {
				m.Invoke (c, m.GetParameters ().Select ((p, i) => Convert.ChangeType (args [i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ());
				return;
			}
		}
		Console.WriteLine ("unknown method: " + method);
	}

	static void Show (GameObject g)
	{
		var t = g.transform;
		string s = $"{g.name}: {(g.activeInHierarchy ? "shown" : "hidden")} at {t.position} facing {t.rotation.eulerAngles.y:0.#} parent {t.parent?.name ?? "none"}";
		foreach (var c in g.GetComponents<Component> ()) {
			s += c switch {
				Text text => $", text \"{text.text}\"",
				Image image => $", fill {image.fillAmount:0.##} alpha {image.color.a:0.##}",
				Rigidbody body => $", kinematic {body.isKinematic}",
				Animator animator => $", Walk {animator.GetBool ("Walk")}",
				MeshRenderer renderer => $", material {renderer.material?.name}",
				VehicleControl control => $", speed {control.speed}",
				VehicleCamera camera => $", camera enabled {camera.enabled} isEndingPoint {camera.isEndingPoint} isAnimate {camera.isAnimate}",
				TweenPosition tween => $", tween {tween.from} to {tween.to}",
				AudioSource audio => $", clip {audio.clip?.name} playing {audio.isPlaying}",
				_ => ""
			};
		}
		Console.WriteLine (s);
	}
}
