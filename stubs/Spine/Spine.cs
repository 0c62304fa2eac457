// Renderer stand-in for the Spine runtime (not Spine's code). Skeleton data is art and is not
// shipped, so every animation runs one plain length. Entries start, end when replaced and when a
// non-looping one has run its length; AddAnimation queues after the current entry. An entry that
// SetAnimation replaces after it has been updated ends at the next update, once the entry that
// replaced it has been updated. The host can fire a named timeline event, as the skeleton data would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Animation
	{
		public readonly string name;
		public Animation(string name) { this.name = name; }
		public string Name { get { return name; } }
	}

	public class EventData
	{
		public EventData(string name) { Name = name; }
		public string Name { get; private set; }
	}

	public class Event
	{
		public Event(string name) { Data = new EventData(name); }
		public EventData Data { get; private set; }
	}

	public class Slot { }

	public class TrackEntry
	{
		public Animation animation;
		internal bool loop, updated;
		internal float time, endAt;

		public Animation Animation { get { return animation; } }
	}

	public delegate void TrackEntryDelegate(TrackEntry trackEntry);

	public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

	public class AnimationState
	{
		/// <summary>The length of every animation, in seconds.</summary>
		internal const float PlainLength = 1f;

		readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
		readonly Dictionary<int, Queue<TrackEntry>> queued = new Dictionary<int, Queue<TrackEntry>>();
		readonly Queue<Action> events = new Queue<Action>();
		readonly List<TrackEntry> replaced = new List<TrackEntry>();
		bool draining;

		public event TrackEntryDelegate Start, End;
		public event TrackEntryEventDelegate Event;

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Queue(trackIndex).Clear();
			TrackEntry entry = new TrackEntry { animation = new Animation(animationName), loop = loop };
			TrackEntry old;
			if (current.TryGetValue(trackIndex, out old) && old != null && old.updated)
			{
				replaced.Add(old);
				current[trackIndex] = null;
			}
			Begin(trackIndex, entry);
			Drain();
			return entry;
		}

		/// <summary>Plays after the current entry on the track (at the end of its loop), or now if there is none.</summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = new TrackEntry { animation = new Animation(animationName), loop = loop };
			TrackEntry now;
			if (!current.TryGetValue(trackIndex, out now) || now == null)
				Begin(trackIndex, entry);
			else
			{
				if (Queue(trackIndex).Count == 0)
					now.endAt = now.loop ? (float)Math.Max(1, Math.Ceiling(now.time / PlainLength)) * PlainLength : PlainLength;
				Queue(trackIndex).Enqueue(entry);
			}
			Drain();
			return entry;
		}

		/// <summary>Host side: raises a timeline event on the track's current entry.</summary>
		public void FireEvent(string eventName, int trackIndex = 0)
		{
			TrackEntry entry;
			current.TryGetValue(trackIndex, out entry);
			events.Enqueue(() => { if (Event != null) Event(entry, new Event(eventName)); });
			Drain();
		}

		internal string CurrentName(int trackIndex)
		{
			TrackEntry entry;
			return current.TryGetValue(trackIndex, out entry) && entry != null ? entry.animation.name : null;
		}

		internal void Update(float dt)
		{
			List<TrackEntry> ending = new List<TrackEntry>(replaced);
			replaced.Clear();
			foreach (int track in new List<int>(current.Keys))
			{
				TrackEntry entry = current[track];
				if (entry == null)
					continue;
				entry.time += dt;
				entry.updated = true;
				if (Queue(track).Count > 0 && entry.time >= entry.endAt)
					Begin(track, Queue(track).Dequeue());
				else if (Queue(track).Count == 0 && !entry.loop && entry.time >= PlainLength)
				{
					current[track] = null;
					events.Enqueue(() => { if (End != null) End(entry); });
				}
			}
			foreach (TrackEntry entry in ending)
				events.Enqueue(() => { if (End != null) End(entry); });
			Drain();
		}

		Queue<TrackEntry> Queue(int track)
		{
			Queue<TrackEntry> q;
			if (!queued.TryGetValue(track, out q))
				queued[track] = q = new Queue<TrackEntry>();
			return q;
		}

		void Begin(int track, TrackEntry entry)
		{
			TrackEntry old;
			if (current.TryGetValue(track, out old) && old != null)
				events.Enqueue(() => { if (End != null) End(old); });
			current[track] = entry;
			if (Queue(track).Count > 0)
				entry.endAt = PlainLength;
			events.Enqueue(() => { if (Start != null) Start(entry); });
		}

		// Handlers that set animations queue their events behind the ones being raised.
		void Drain()
		{
			if (draining)
				return;
			draining = true;
			try
			{
				while (events.Count > 0)
					events.Dequeue()();
			}
			finally
			{
				draining = false;
			}
		}
	}
}

namespace Spine.Unity
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SpineEvent : Attribute { }

	public class SkeletonAnimation : MonoBehaviour
	{
		[NonSerialized] public AnimationState state;

		/// <summary>The animation now on track 0, or null.</summary>
		public string AnimationName { get { return state == null ? null : state.CurrentName(0); } }

		/// <summary>Makes the animation state; with overwrite a fresh one replaces the old.</summary>
		public void Initialize(bool overwrite)
		{
			if (overwrite || state == null)
				state = new AnimationState();
		}

		void Awake() { Initialize(false); }

		void Update() { state.Update(Time.deltaTime); }
	}
}
