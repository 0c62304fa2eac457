// The start. Unity would load the first scene and run frames; here the engine stand-in does, with
// GameScenes building each scene's contents. It loads MainMenu, then GameMenu as the menu's play
// button does, and runs for the simulated seconds given (default 60), printing each scene loaded,
// each sound that starts, each toy that lights up, and what the game logs (a line that repeats the
// one before it, such as the map's save each frame, is printed once).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60f;
		Console.SetOut(new NoRepeats(Console.Out));
		Host.Reset();
		SceneManager.sceneLoaded += (scene, mode) => Say("Scene loaded: " + scene.name);
		GameScenes.Install();
		SceneManager.LoadScene("MainMenu");
		Host.Frame();
		Host.Frame();
		Say("Play pressed");
		SceneLoader.Instance.SwitchToScene(Scenes.GameMenu);
		Dictionary<AudioSource, AudioClip> playing = new Dictionary<AudioSource, AudioClip>();
		HashSet<Toy> lit = new HashSet<Toy>();
		for (double end = Time.time + seconds; Time.time < end;)
		{
			Host.Frame();
			foreach (AudioSource source in Host.Find<AudioSource>())
			{
				AudioClip was;
				if (source.isPlaying && (!playing.TryGetValue(source, out was) || was != source.clip))
					Say("Sound: " + source.clip.name);
				playing[source] = source.isPlaying ? source.clip : null;
			}
			foreach (Toy toy in Host.Find<Toy>())
				if (toy.Light.gameObject.activeInHierarchy && lit.Add(toy))
					Say("Toy lit: " + toy.name);
		}
		Say("Progress: Level " + DataManager.Level + ", first run done " + DataManager.FirstRun);
	}

	static void Say(string line)
	{
		Console.WriteLine("[" + Time.time.ToString("F1", CultureInfo.InvariantCulture) + " s] " + line);
	}
}

class NoRepeats : TextWriter
{
	readonly TextWriter to;
	string last;

	public NoRepeats(TextWriter to) { this.to = to; }

	public override Encoding Encoding { get { return to.Encoding; } }

	public override void WriteLine(string line)
	{
		if (line != last)
			to.WriteLine(line);
		last = line;
	}
}
