/*
 * Runs one puzzle stage and is reached through the static Instance. Start loads saved data,
 * instantiates one puzzle prefab under the canvas, names the scene after that prefab, initialises
 * its PuzzlesController and records its toy count. Update counts play time until ShowWinTable sets
 * isGameOver; ShowWinTable then rates that time with 0 to 3 stars. GetPosition and SetSprite use
 * NameScene to pick which of the album's scene lists to read or toggle. ShowStars plays particle
 * bursts from a reusable pool.
 */
using FenveFen;
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using AdmobAdLib; // с реальной рекламой

public class PlaygroundController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. PuzzlesController reaches the album, AdZap and stars through it, so this Awake
	/// must run before those calls.
	/// </summary>
	public static PlaygroundController Instance;
	public enum NamesScenes
	{
		KidRoom,
		Kitchen,
		WorkRoom,
		ToolsHouse,
		Garden,
		Gorod,
		Yard,
		Mayak,
		Acquaintance
	}
	public NamesScenes NameScene;
	public GameObject[] PuzzlesPrefabs;
	public ParticleSystem[] Stars;
	public GameObject WinScreen;
	public GameObject WinScreenLable;
	public Transform AdZap;
	public GameObject MenuObj;
	public AudioSource AudioSrs;
	/// <summary>
	/// Filled in Start from the puzzle's ToysAll count; it scales the star time limits.
	/// </summary>
	private int Toys4Level;
	private float Timer;
	/// <summary>
	/// Starts at 0 and is incremented once in Start, so the stored value is 1, or 0 when
	/// PuzzlesPrefabs has a single element.
	/// </summary>
	private int indx = 0;
	private bool isGameOver = false;
	public RectTransform StarsParent;
	public List<Filler> StarsImg;
	public Canvas canvas;
	public GameObject Album;
	public bool AlbumIsShowed;
	public Image backGround;
	/// <summary>
	/// Round-robin cursor into Stars, advanced by ShowStars.
	/// </summary>
	int index = 0;
	public light CircleLight;
	/// <summary>
	/// Seconds allowed per toy when computing star thresholds.
	/// </summary>
	private float TimeStep = 10f;


	void Awake()
	{
		Instance = this;
		AlbumIsShowed = false;
	}

	/// <summary>
	/// The stage's play time, which ShowWinTable counts the stars by; it stops when the game is over.
	/// </summary>
	void Update()
	{
		if (!isGameOver)
			Timer += Time.deltaTime;
	}

	/// <summary>
	/// Exact, case-sensitive match on the prefab name; an unknown name leaves NameScene at its
	/// inspector value.
	/// </summary>
	void setNameScene (string value) {
		switch (value) {
		case "KidRoom":
			NameScene = NamesScenes.KidRoom;
			break;
		case "Kitchen":
			NameScene = NamesScenes.Kitchen;
			break;
		case "WorkRoom":
			NameScene = NamesScenes.WorkRoom;
			break;
		case "ToolsHouse":
			NameScene = NamesScenes.ToolsHouse;
			break;
		case "Garden":
			NameScene = NamesScenes.Garden;
			break;
		case "Gorod":
			NameScene = NamesScenes.Gorod;
			break;
		case "Yard":
			NameScene = NamesScenes.Yard;
			break;
		case "Mayak":
			NameScene = NamesScenes.Mayak;
			break;
		case "Acquaintance":
			NameScene = NamesScenes.Acquaintance;
			break;
		}
	}

	void Start()
	{
		DataManager.LoadData();
		print("----------");
		print("DataManager.Level: " + DataManager.Level);
		print("DataManager.FirstRun: " + DataManager.FirstRun);
		print("----------");

		GameObject jigsawPuzzle;

		// The first run always loads PuzzlesPrefabs[8] and then records that the first run
		// happened. Later runs use DataManager.LevelTemp as the index, which must be within the
		// array.
		if (!DataManager.FirstRun) {
			jigsawPuzzle = Instantiate (PuzzlesPrefabs [8]);
			setNameScene (PuzzlesPrefabs [8].name);
			DataManager.SetFirstRun (true);
		} else {
			jigsawPuzzle = Instantiate (PuzzlesPrefabs [DataManager.LevelTemp]);
			setNameScene (PuzzlesPrefabs [DataManager.LevelTemp].name);
		}

		jigsawPuzzle.transform.parent = canvas.gameObject.transform;

		// The world-position assignment that follows overrides this local one, so the puzzle ends
		// up at the world origin.
		jigsawPuzzle.transform.localPosition = new Vector3 (0f, 0f, 0f);
		jigsawPuzzle.transform.position = Vector3.zero;

		jigsawPuzzle.SetActive (true);

		// Init sets up the table and toys, so ToysAll is read only after it.
		jigsawPuzzle.GetComponent<PuzzlesController> ().Init ();
		jigsawPuzzle.GetComponent<PuzzlesController> ().InitBackground (backGround);
		Toys4Level = jigsawPuzzle.GetComponent<PuzzlesController>().ToysAll.Count;

		indx++;
		if (indx >= PuzzlesPrefabs.Length) 
		{
			indx = 0;
		}

		BufferManager.SetVar(BufferManager.Vars.PuzzleInx, indx);


	}

	/// <summary>
	/// value indexes the list for the current scene; Acquaintance matches no branch and gets
	/// Vector3.zero. The branches pair Garden with Scene4 and ToolsHouse with Scene6.
	/// </summary>
	public Vector3 GetPosition (int value) {
		if (NameScene == NamesScenes.KidRoom) {
			return Album.GetComponent<PositionInAlbum> ().Scene1 [value].transform.position;
		} else if (NameScene == NamesScenes.Kitchen) {
			return Album.GetComponent<PositionInAlbum> ().Scene2 [value].transform.position;
		} else if (NameScene == NamesScenes.WorkRoom) {
			return Album.GetComponent<PositionInAlbum> ().Scene3 [value].transform.position;
		} else if (NameScene == NamesScenes.Garden) {
			return Album.GetComponent<PositionInAlbum> ().Scene4 [value].transform.position;
		} else if (NameScene == NamesScenes.Gorod) {
			return Album.GetComponent<PositionInAlbum> ().Scene5 [value].transform.position;
		} else if (NameScene == NamesScenes.ToolsHouse) {
			return Album.GetComponent<PositionInAlbum> ().Scene6 [value].transform.position;
		} else if (NameScene == NamesScenes.Yard) {
			return Album.GetComponent<PositionInAlbum> ().Scene7 [value].transform.position;
		} else if (NameScene == NamesScenes.Mayak) {
			return Album.GetComponent<PositionInAlbum> ().Scene8 [value].transform.position;
		}

		return Vector3.zero;
	}

	/// <summary>
	/// Each scene list holds two halves, with the counterpart of item i at i + Count/2. For
	/// example, with Count 10 and value 3, element 3 is hidden and element 8 is shown. value must
	/// be below Count/2; Acquaintance changes nothing.
	/// </summary>
	public void SetSprite (int value) {
		if (NameScene == NamesScenes.KidRoom) {
			Album.GetComponent<PositionInAlbum> ().Scene1 [value].SetActive (false);
			Album.GetComponent<PositionInAlbum> ().Scene1 [value + (Album.GetComponent<PositionInAlbum>().Scene1.Count / 2)].SetActive (true);
		} else if (NameScene == NamesScenes.Kitchen) {
			Album.GetComponent<PositionInAlbum> ().Scene2 [value].SetActive (false);
			Album.GetComponent<PositionInAlbum> ().Scene2 [value + (Album.GetComponent<PositionInAlbum>().Scene2.Count / 2)].SetActive (true);
		} else if (NameScene == NamesScenes.WorkRoom) {
			Album.GetComponent<PositionInAlbum> ().Scene3 [value].SetActive (false);
			Album.GetComponent<PositionInAlbum> ().Scene3 [value + (Album.GetComponent<PositionInAlbum>().Scene3.Count / 2)].SetActive (true);
		} else if (NameScene == NamesScenes.Garden) {
			Album.GetComponent<PositionInAlbum> ().Scene4 [value].SetActive (false);
			Album.GetComponent<PositionInAlbum> ().Scene4 [value + (Album.GetComponent<PositionInAlbum>().Scene4.Count / 2)].SetActive (true);
		} else if (NameScene == NamesScenes.Gorod) {
			Album.GetComponent<PositionInAlbum> ().Scene5 [value].SetActive (false);
			Album.GetComponent<PositionInAlbum> ().Scene5 [value + (Album.GetComponent<PositionInAlbum>().Scene5.Count / 2)].SetActive (true);
		} else if (NameScene == NamesScenes.ToolsHouse) {
			Album.GetComponent<PositionInAlbum> ().Scene6 [value].SetActive (false);
			Album.GetComponent<PositionInAlbum> ().Scene6 [value + (Album.GetComponent<PositionInAlbum>().Scene6.Count / 2)].SetActive (true);
		} else if (NameScene == NamesScenes.Yard) {
			Album.GetComponent<PositionInAlbum> ().Scene7 [value].SetActive (false);
			Album.GetComponent<PositionInAlbum> ().Scene7 [value + (Album.GetComponent<PositionInAlbum>().Scene7.Count / 2)].SetActive (true);
		} else if (NameScene == NamesScenes.Mayak) {
			Album.GetComponent<PositionInAlbum> ().Scene8 [value].SetActive (false);
			Album.GetComponent<PositionInAlbum> ().Scene8 [value + (Album.GetComponent<PositionInAlbum>().Scene8.Count / 2)].SetActive (true);
		}
	}

	public void ShowStars(Vector3 pos)
	{
		// Reuses systems in turn, so a burst can restart one that is still playing once more than
		// Stars.Length bursts overlap.
		Stars[index].gameObject.transform.position = pos;
		Stars[index].Play();
	
		AudioController.PlaySound("Zvezdi");

		index++;
		if (index >= Stars.Length) 
		{
			index = 0;
		}
	}

	public void SetActive(bool value) {
		bool v = value;
		if (v) {
			return;
		}
	}

	public void ShowWinTable (float delay) {
		const float animDur = 1f;
		// Freezes Timer right away, although the rating runs only after delay plus the one-second
		// slide.
		isGameOver = true;

		WinScreenLable.SetActive(true);

		WinScreen.GetComponent<RectTransform> ().DOMove (new Vector3 (0f, 0f, 0f), animDur).SetEase (Ease.OutCubic).SetDelay (delay).OnComplete (() =>

			{
				// Example with 6 toys: sum is 60 and sum1 is 20. Under 20 s gives 3 stars, under
				// 40 s gives 2, under 55 s gives 1, and otherwise 0. The checks run loosest first,
				// so the tightest passing one wins.
				const float timeStep = 0.5f;
				int stars = 0;
				float sum = TimeStep * Toys4Level;
				float  sum1 = sum / 3;
				float remainTime = sum - Timer;
				if (Timer < sum - 5f)
					stars = 1;
				if (Timer < sum1 * 2)
					stars = 2;
				if (Timer < sum1)
					stars = 3;


				for (int i = 0; i < stars; i++)
				{
					// Each star fills over 0.5 s, starting 0.5 s after the previous one; StarsImg
					// needs at least 3 entries.
					StarsImg[i].Fill (timeStep, timeStep * i);
				}

				// The punch is delayed until all earned stars have filled, and the light blinks
				// when the punch starts.
				StarsParent.DOPunchScale (Vector3.right * 0.2f + Vector3.up * 0.05f, 0.8f, 1, 1f).SetEase (Ease.InSine).SetDelay (timeStep * stars).OnStart (() => { CircleLight.Blinck (); });

			});
	}


	public void WinGuiPrepare () {
		ManagerGoogle.Instance.HideSmallBanner(true);
		AdZap.gameObject.SetActive(false);
		// MenuObj is optional; AdZap and the banner are hidden unconditionally.
		if (MenuObj != null) {
			MenuObj.SetActive (false);
		}
	}
}
