// Engine stand-in (not Unity): clips and sources. No sound is made; a source plays for its clip's
// length in simulated time.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		[NonSerialized] internal float seconds;

		public float length { get { return seconds; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		[NonSerialized] bool playing;
		[NonSerialized] double startedAt;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.now < startedAt + clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.now;
		}

		public void Stop() { playing = false; }
	}
}
