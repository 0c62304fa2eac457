// Small working replacement for DOTween (not DOTween's code): tweens of positions, scales, rotations,
// fill amounts and colours, and delayed calls, advanced by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { OutQuad, Linear, InSine, OutCubic, InCirc, OutBack }

	public enum LoopType { Restart, Incremental }

	public enum RotateMode { Fast, FastBeyond360 }

	/// <summary>
	/// Starts at the first update after its delay (OnStart), reads its start value then, and
	/// completes after its duration times its loops (OnComplete). A killed tween calls nothing more.
	/// </summary>
	public class Tween
	{
		internal object target;
		internal float duration, delay, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease;
		internal bool started, killed;
		internal TweenCallback onStart, onComplete;
		// Called when the tween starts; returns what applies an eased position (1 = end value).
		internal Func<Action<float>> begin;
		internal Action<float> apply;

		public Tween SetDelay(float delay)
		{
			this.delay = delay;
			return this;
		}

		public Tween SetEase(Ease ease)
		{
			this.ease = ease;
			return this;
		}

		/// <summary>-1 loops forever. Incremental goes on from where the last loop ended.</summary>
		public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		public Tween OnStart(TweenCallback action)
		{
			onStart = action;
			return this;
		}

		public Tween OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		internal void Update(float dt)
		{
			if (target is UnityEngine.Object o && o == null)
			{
				killed = true;
				return;
			}
			elapsed += dt;
			if (!started)
			{
				if (elapsed < delay)
					return;
				elapsed -= delay;
				started = true;
				apply = begin();
				Call(onStart);
				if (killed)
					return;
			}
			if (loops >= 0 && elapsed >= duration * loops)
			{
				apply(loopType == LoopType.Incremental ? loops : 1);
				killed = true;
				Call(onComplete);
				return;
			}
			int loop = duration > 0 ? (int)(elapsed / duration) : 0;
			float t = duration > 0 ? elapsed / duration - loop : 1;
			apply((loopType == LoopType.Incremental ? loop : 0) + Eased(t));
		}

		static void Call(TweenCallback callback)
		{
			if (callback == null)
				return;
			try
			{
				callback();
			}
			catch (Exception e)
			{
				Engine.Report(e);
			}
		}

		float Eased(float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
				case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
				case Ease.OutBack: return 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
				default: return t * (2 - t);
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		internal static Tween Add(object target, float duration, Func<Action<float>> begin)
		{
			Tween tween = new TweenerCore { target = target, duration = duration, begin = begin };
			tweens.Add(tween);
			return tween;
		}

		/// <summary>Kills every tween without calling its callbacks.</summary>
		public static int KillAll(bool complete = false)
		{
			int count = tweens.Count;
			foreach (Tween t in tweens)
				t.killed = true;
			tweens.Clear();
			return count;
		}

		internal static void Kill(object target)
		{
			foreach (Tween t in tweens)
				if (t.target == target)
					t.killed = true;
		}

		/// <summary>Called by the engine once a frame. Tweens made during the step start in the next one.</summary>
		internal static void Step(float dt)
		{
			foreach (Tween t in tweens.ToArray())
				if (!t.killed)
					t.Update(dt);
			tweens.RemoveAll(t => t.killed);
		}
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			return DOTween.Add(null, delay, () => e => { }).OnComplete(callback);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Add(target, duration, () =>
			{
				Vector3 start = target.position;
				return e => target.position = Vector3.LerpUnclamped(start, endValue, e);
			});
		}

		public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Add(target, duration, () =>
			{
				Vector3 start = target.localPosition;
				return e => target.localPosition = Vector3.LerpUnclamped(start, endValue, e);
			});
		}

		public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, duration, () =>
			{
				Vector3 start = target.localScale;
				return e => target.localScale = Vector3.LerpUnclamped(start, endValue, e);
			});
		}

		/// <summary>Turns the Euler angles from where they are to endValue; FastBeyond360 turns past a full circle.</summary>
		public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return DOTween.Add(target, duration, () =>
			{
				Vector3 start = target.rotation.eulerAngles;
				return e => target.rotation = Quaternion.Euler(Vector3.LerpUnclamped(start, endValue, e));
			});
		}

		/// <summary>
		/// Swings the scale by punch and back, vibrato times, each swing smaller than the last;
		/// elasticity scales the swings below the start. It ends where it started.
		/// </summary>
		public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			return DOTween.Add(target, duration, () =>
			{
				Vector3 start = target.localScale;
				return e =>
				{
					float swing = (float)Math.Sin(Math.PI * 2 * vibrato * e) * (1 - e);
					target.localScale = start + punch * (swing < 0 ? swing * elasticity : swing);
				};
			}).SetEase(Ease.Linear);
		}

		public static Tween DOFillAmount(this Image target, float endValue, float duration)
		{
			return DOTween.Add(target, duration, () =>
			{
				float start = target.fillAmount;
				return e => target.fillAmount = start + (endValue - start) * e;
			});
		}

		public static Tween DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return DOTween.Add(target, duration, () =>
			{
				Color start = target.color;
				return e => target.color = Color.LerpUnclamped(start, endValue, e);
			});
		}

		/// <summary>Kills the tweens of this object without calling their callbacks.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			DOTween.Kill(target);
			return 0;
		}
	}

	/// <summary>
	/// Stand-in for DOTween's Inspector-made tween component. Its tween lives in the editor's
	/// settings, which this build does not have, so there is nothing to rewind.
	/// </summary>
	public class DOTweenAnimation : MonoBehaviour
	{
		public void DORewind() { }
	}
}

namespace DG.Tweening.Core
{
	/// <summary>The tween that the shortcuts make.</summary>
	public class TweenerCore : Tween { }
}
