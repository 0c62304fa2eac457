/*
 * Keeps game progress in static fields and mirrors part of it to PlayerPrefs. Each mutator calls
 * SaveData, which writes level, temporary level, first-run, restart and win, then flushes.
 * Difficulty, state result and find times stay in memory only. Init wipes all prefs first, so
 * LoadData reads back what Clear has just written.
 */
using UnityEngine;

static public class DataManager {

	public static float startTimeFind;
	public static float endTimeFind;
	public static float StartTimeFind
	{
		get {
			return startTimeFind;
		}

		set {
			startTimeFind = value;
		}
	}

	public static float EndTimeFind
	{
		get {
			return endTimeFind;
		}

		set {
			endTimeFind = value;
		}
	}

	static int level = 0;
	static int levelTemp = 0;
	static bool firstRun = false;
	static bool restart = false;
	static bool win = false;
	static bool difficulty = true;
	static int stateResult = 0;

	public static int Level
	{
		get {
			return level;
		}

		// Only raises the value. Lower or equal values are ignored, so Level never drops through
		// this property; RestartGame and Clear reset the field directly.
		set {
			if (value > level)
				level = value;
		}
	}

	public static int LevelTemp
	{
		get {
			return levelTemp;
		}

		set {
			if (value > levelTemp)
				levelTemp = value;
		}
	}

	public static bool FirstRun
	{
		get {
			return firstRun;
		}

		set {
			firstRun = value;
		}
	}

	public static bool Restart
	{
		get {
			return restart;
		}

		set {
			restart = value;
		}
	}
		
	public static bool Win
	{
		get {
			return win;
		}

		set {
			win = value;
		}
	}

	public static bool Difficulty
	{
		get {
			return difficulty;
		}

		set {
			difficulty = value;
		}
	}

	public static int StateResult
	{
		get {
			return stateResult;
		}

		set {
			stateResult = value;
		}
	}

	public static void Init()
	{
		Clear ();
		LoadData ();
	}

	public static void SaveData()
	{
		PlayerPrefs.SetInt ("LEVEL", level);
		PlayerPrefs.SetInt ("LEVELTEMP", levelTemp);

		if (!firstRun)
			PlayerPrefs.SetInt ("FIRSTRUN", 0);
		else
			PlayerPrefs.SetInt ("FIRSTRUN", 1);

		if (restart)
			PlayerPrefs.SetInt ("RESTART", 1);
		else
			PlayerPrefs.SetInt ("RESTART", 0);

		if (win)
			PlayerPrefs.SetInt ("WIN", 1);
		else
			PlayerPrefs.SetInt ("WIN", 0);

		Debug.Log ("!! PlayerPrefs.GetInt (\"FIRSTRUN\") == " + PlayerPrefs.GetInt ("FIRSTRUN"));

		PlayerPrefs.Save ();
	}

	public static void LoadData()
	{
		// Current field values serve as defaults when a key is absent.
		level = PlayerPrefs.GetInt ("LEVEL", level);
		levelTemp = PlayerPrefs.GetInt ("LEVELTEMP", levelTemp);

		Debug.Log ("PlayerPrefs.GetInt (\"FIRSTRUN\") == " + PlayerPrefs.GetInt ("FIRSTRUN"));

		    if (PlayerPrefs.GetInt ("FIRSTRUN") == 1)
				firstRun = true;
			else
				firstRun = false;

		    if (PlayerPrefs.GetInt ("RESTART") == 1)
				restart = true;
			else
				restart = false;

		    if (PlayerPrefs.GetInt ("WIN") == 1)
				win = true;
			else
				win = false;
		

		// Loading re-saves at once, writing back the values just read.
		SaveData ();
	}

	public static void SetLevel(int add = 0)
	{
		levelTemp = add;
		SaveData ();
	}
		
	public static void AddLevel(int add = 1)
	{
		// Progress advances only while level equals LevelTemp. For example, level 2 with LevelTemp
		// 1 leaves level unchanged.
		if (level != LevelTemp)
			return;
		
		level += add;
		SaveData ();
	}

	public static void SetREstart(bool v = true)
	{
		restart = v;
		// Win becomes true whatever v is.
		win = true;
		SaveData ();
	}

	public static void RestartGame(bool v = true)
	{
		// With v false, level and win are kept, and only the restart and first-run flags change.
		if (v == true) 
		{
			level = 0;
			win = false;
		}

		restart = false;
		firstRun = true;
		SaveData ();
	}
		
	public static void SetFirstRun(bool value)
	{
		firstRun = value;
        SaveData ();
	}

	public static void Clear()
	{
		PlayerPrefs.DeleteAll ();

		firstRun = false;
		level = 0;
		win = false;

		SaveData ();
	}
}
