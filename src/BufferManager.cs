using System.Collections.Generic;

/// <summary>
/// Values kept across scene loads for as long as the game runs.
/// </summary>
static public class BufferManager {

	public enum Vars {
		PuzzleInx
	}

	static Dictionary<Vars, int> values = new Dictionary<Vars, int> ();

	public static void SetVar(Vars key, int value)
	{
		values [key] = value;
	}
}
