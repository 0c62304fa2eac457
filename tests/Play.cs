using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tests
{
	/// <summary>Starts the game's scenes in the engine stand-in, as the start does, and drives the pointer.</summary>
	static class Play
	{
		/// <summary>A new run with no saved progress but what is given; the start's scenes build on load.</summary>
		public static void NewRun(bool firstRunDone = true, int level = 0)
		{
			Host.Reset();
			PlayerPrefs.DeleteAll();
			DataManager.RestartGame(true);
			DataManager.SetLevel(0);
			DataManager.Level = level;
			DataManager.SetFirstRun(firstRunDone);
			GameScenes.Install();
		}

		public static void Load(string scene)
		{
			SceneManager.LoadScene(scene);
			Host.Frame();
		}

		/// <summary>The stage of that place, opened from a saved game.</summary>
		public static void Stage(PlaygroundController.NamesScenes place)
		{
			NewRun(true, (int)place);
			DataManager.SetLevel((int)place);
			Load("Sample");
		}

		public static string Scene { get { return SceneManager.GetActiveScene().name; } }

		public static List<Toy> Toys { get { return PuzzlesController.Instance.ToysAll.Select(t => t.GetComponent<Toy>()).ToList(); } }

		public static T Find<T>() { return Host.Find<T>().Single(); }

		public static void Tap(Vector3 world)
		{
			Host.PointerDown(world);
			Host.Frame();
			Host.PointerUp();
			Host.Frame();
		}
	}
}
