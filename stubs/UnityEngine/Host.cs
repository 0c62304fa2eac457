// Host side, not part of Unity: what the engine's player, the screen and the input devices do for
// the game. The start and the tests drive the game through this class.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// A new run of the program: every object is destroyed, time starts at 0, scene handlers and
		/// tweens are dropped and PlayerPrefs are read again from their file.
		/// </summary>
		public static void Reset(int screenWidth = 1920, int screenHeight = 1080)
		{
			Engine.Reset();
			Screen.w = screenWidth;
			Screen.h = screenHeight;
		}

		/// <summary>Advances one frame of that many seconds.</summary>
		public static void Frame(float deltaTime = 1 / 30f) { Engine.Frame(deltaTime); }

		/// <summary>Advances frames until that many seconds have passed.</summary>
		public static void Run(float seconds, float deltaTime = 1 / 30f)
		{
			for (double end = Time.now + seconds - 1e-6; Time.now < end;)
				Engine.Frame(deltaTime);
		}

		/// <summary>The pointer goes down at a world point; the next frame sends it to the scripts.</summary>
		public static void PointerDown(Vector3 world)
		{
			PointerMove(world);
			Engine.pointerHeld = true;
		}

		public static void PointerMove(Vector3 world)
		{
			Camera cam = Camera.main;
			Engine.pointer = cam == null ? world : cam.WorldToScreenPoint(world);
		}

		public static void PointerUp() { Engine.pointerHeld = false; }

		/// <summary>The key counts as down in the next frame only.</summary>
		public static void PressKey(KeyCode key) { Engine.keysDown.Add(key); }

		/// <summary>Every live component of that type, on active objects or not.</summary>
		public static List<T> Find<T>()
		{
			return Engine.objects.SelectMany(go => go.components).OfType<T>().ToList();
		}

		/// <summary>Exceptions that the scripts threw; the engine logged them and went on, as Unity does.</summary>
		public static IReadOnlyList<Exception> Errors { get { return Engine.errors; } }
	}
}
