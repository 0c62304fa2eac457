using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music, one-shot sounds and named streams. Clips load from Resources/Sounds/name; a name with no
/// clip plays nothing. The sources live on one object that is kept across scene loads.
/// </summary>
static public class AudioController {

	static GameObject holder;
	static AudioSource music;
	static Dictionary<string, AudioSource> sounds = new Dictionary<string, AudioSource> ();
	static Dictionary<string, AudioSource> streams = new Dictionary<string, AudioSource> ();

	static AudioClip Load(string name)
	{
		return Resources.Load<AudioClip> ("Sounds/" + name);
	}

	static AudioSource Source(Dictionary<string, AudioSource> sources, string name)
	{
		if (holder == null) {
			holder = new GameObject ("AudioController");
			Object.DontDestroyOnLoad (holder);
			music = holder.AddComponent<AudioSource> ();
			sounds.Clear ();
			streams.Clear ();
		}
		if (name == null)
			return music;
		if (!sources.ContainsKey (name))
			sources [name] = holder.AddComponent<AudioSource> ();
		return sources [name];
	}

	/// <summary>
	/// Loops the clip as the music. The same music already playing goes on undisturbed.
	/// </summary>
	public static void PlayMusic(string name)
	{
		AudioSource source = Source (null, null);
		if (source.isPlaying && source.clip.name == name)
			return;
		source.clip = Load (name);
		source.loop = true;
		source.Play ();
	}

	public static void SetMusicVolume(float volume)
	{
		Source (null, null).volume = volume;
	}

	/// <summary>
	/// Plays the clip once and returns its length in seconds, or 0 when there is no such clip.
	/// </summary>
	public static float PlaySound(string name)
	{
		AudioClip clip = Load (name);
		if (clip == null)
			return 0f;
		AudioSource source = Source (sounds, name);
		source.clip = clip;
		source.Play ();
		return clip.length;
	}

	/// <summary>
	/// Plays a named stream; one that is already playing goes on unless restart is set.
	/// </summary>
	public static void PlayStream(string name, bool loop, bool restart = false)
	{
		AudioClip clip = Load (name);
		if (clip == null)
			return;
		AudioSource source = Source (streams, name);
		if (source.isPlaying && !restart)
			return;
		source.clip = clip;
		source.loop = loop;
		source.Play ();
	}

	public static void StopStream(string name)
	{
		if (streams.ContainsKey (name) && streams [name] != null)
			streams [name].Stop ();
	}

	/// <summary>
	/// Stops every stream.
	/// </summary>
	public static void StopStreams2()
	{
		foreach (AudioSource source in streams.Values)
			if (source != null)
				source.Stop ();
	}
}
