// Small working replacement for EasyTouch (not its code): the engine stand-in's pointer becomes
// touch events. On_TouchStart comes once when a touch begins, On_TouchDown every later frame while
// it is held and On_TouchUp at release.
using UnityEngine;

public class Gesture
{
	/// <summary>The object whose collider holds the touch point, or null.</summary>
	public GameObject pickedObject;
	public Vector2 position;

	/// <summary>The touch point in the world, z units in front of the camera.</summary>
	public Vector3 GetTouchToWorldPoint(float z)
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
	}
}

public static class EasyTouch
{
	public delegate void TouchStartHandler(Gesture gesture);
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);

	public static event TouchStartHandler On_TouchStart;
	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;

	internal enum Phase { Start, Down, Up }

	internal static void Raise(Phase phase, Vector2 position, GameObject picked)
	{
		Gesture gesture = new Gesture { pickedObject = picked, position = position };
		if (phase == Phase.Start && On_TouchStart != null)
			On_TouchStart(gesture);
		else if (phase == Phase.Down && On_TouchDown != null)
			On_TouchDown(gesture);
		else if (phase == Phase.Up && On_TouchUp != null)
			On_TouchUp(gesture);
	}
}
