// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the host registers how each
// named scene is built in place of the scene files.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builds = new Dictionary<string, Action> ();
		static readonly List<string> pending = new List<string> ();
		static Scene active;

		public static void Register (string sceneName, Action build)
		{
			builds [sceneName] = build;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadScene (string sceneName)
		{
			pending.Add (sceneName);
		}

		public static Scene GetActiveScene ()
		{
			return active;
		}

		/// <summary>
		/// The objects not kept by DontDestroyOnLoad go, then the scene's objects are built with
		/// their fields before any of them wakes.
		/// </summary>
		internal static void LoadPending ()
		{
			while (pending.Count > 0) {
				string sceneName = pending [0];
				pending.RemoveAt (0);
				if (!builds.TryGetValue (sceneName, out var build)) {
					Console.WriteLine ("Scene '" + sceneName + "' couldn't be loaded: it is not registered");
					continue;
				}
				foreach (var g in Engine.objects.Where (g => g.transform.parent == null && !g.kept).ToList ()) {
					Engine.Remove (g);
				}
				active.name = sceneName;
				Engine.building = true;
				build ();
				Engine.building = false;
				foreach (var g in Engine.objects.Where (g => g.transform.parent == null).ToList ()) {
					Engine.Wake (g, false);
				}
			}
		}
	}
}
