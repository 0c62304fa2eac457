/*
 * The last-awoken instance forwards a difficulty flag to DataManager.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour {

	public static Difficulty Instance;

	void Awake() 
	{
		Instance = this;
	}

	public void SetDifficulty(bool value)
	{
		DataManager.Difficulty = value;
	}
}
