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
			DataManager.Difficulty = true;
			GameScenes.Install();
		}

		public static void Load(string scene)
		{
			SceneManager.LoadScene(scene);
			Host.Frame();
		}

		/// <summary>The stage of that place, opened from a saved game and instantiated.</summary>
		public static void Stage(PlaygroundController.NamesScenes place)
		{
			NewRun(true, (int)place);
			DataManager.SetLevel((int)place);
			Load("Sample");
			Host.Frame();
		}

		public static string Scene { get { return SceneManager.GetActiveScene().name; } }

		public static List<Toy> Toys { get { return PuzzlesController.Instance.ToysAll.Select(t => t.GetComponent<Toy>()).ToList(); } }

		public static T Find<T>() { return Host.Find<T>().Single(); }

		/// <summary>The stage's voice: the hippo's and the other characters' phrases.</summary>
		public static AudioSource Voice { get { return PuzzlesController.Instance.audioSound; } }

		/// <summary>Whether a clip of that name is playing now.</summary>
		public static bool Playing(string clip) { return Host.Find<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip); }

		/// <summary>The live object of that type in the stage that is being played (prefabs left out).</summary>
		public static T InStage<T>() where T : Component { return Host.Find<T>().Single(c => c.gameObject.activeInHierarchy); }

		public static void Drag(Vector3 from, Vector3 to)
		{
			Host.PointerDown(from);
			Host.Frame();
			Host.PointerMove(to);
			Host.Frame();
			Host.PointerUp();
			Host.Frame();
		}

		/// <summary>Taps each toy of the stage in turn, waiting that long after each tap.</summary>
		public static void TapEachToy(float wait)
		{
			foreach (Toy toy in Toys)
			{
				Tap(toy.ToyOnTable.transform.position);
				Host.Run(wait);
			}
		}

		public static void Tap(Vector3 world)
		{
			Host.PointerDown(world);
			Host.Frame();
			Host.PointerUp();
			Host.Frame();
		}
	}
}
