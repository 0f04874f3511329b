using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the game from the example's commands and scenes, from the start with the player's default settings.
/// </summary>
public abstract class GameTest
{
	protected GameTest ()
	{
		Run ("pref Sound 1", "pref Music 1", "pref Gold 0", "level 1", "load Splash");
	}

	/// <summary>
	/// Plays the commands and returns what the game wrote.
	/// </summary>
	protected static string Run (params string[] commands)
	{
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		try {
			foreach (var command in commands) {
				Game.Command (command);
			}
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	protected static bool Shown (string name) => GameObject.Find (name) != null;
	protected static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	protected static PlayerController Car => Object.FindObjectOfType<PlayerController> ();
	protected static Level Level => Object.FindObjectOfType<LevelManager> ().currlevel;
	protected static VehicleCamera Camera => Object.FindObjectOfType<VehicleCamera> ();
}
