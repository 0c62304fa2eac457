/*
 * Controls one jigsaw-style puzzle. Init places the table, binds each toy to a table slot and to a
 * target in one randomly chosen layout, and starts the album animations. Every toy drop raised
 * through ToyScript.OnOverShadow goes to OnOverShadow. On the field it handles feeding the hippo,
 * placing the toy on its shadow or returning it to the table, and ChangeShine moves the highlight
 * to the next unplaced toy. Once all toys are placed, the album is shown and the same event checks
 * album placement until every toy is copied, then leaves the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobalVariables;
using UnityEngine.SceneManagement;
using FenveFen;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;
using System.Collections;

public class PuzzlesController : MonoBehaviour
{	
	public static PuzzlesController Instance;
	public List<Transform> TablePlaceHolders;
	public List<GameObject> ToysAll;
	Transform Table;
	Transform PlaceHoldersOnScreen;
	SpriteRenderer TableRend;
	List<Toy> Toys;
	/// <summary>
	/// One placement layout; Holder[i] is the target for toy i.
	/// </summary>
	[Serializable]
	public struct Positions {
		public List<Transform> Holder;
	}

	/// <summary>
	/// SetToys picks one layout at random; each Holder list needs at least ToysAll.Count entries.
	/// </summary>
	public List<Positions> PlaceHolderSettings;
	public AudioSource audioSound;
	public GameObject Hippo;
	public PlayAnimationBase HippoScript;
	/// <summary>
	/// Set once every field toy is placed. It enables the album-completion check and mutes
	/// playSound unless playPhrase is passed.
	/// </summary>
	public bool LevelComplited;
	public GameObject back;
	public Sprite spr;
	public bool isDialog;
	public PlayAnimationsHippoMajak playMajak;

	void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
		SetTable();
		SetToys();
		PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum> ().PlayAnimationAll ();
	}

	public void InitBackground (Image parent) {
		if (spr != null) {
			parent.sprite = spr;
		}
	}

	Vector2 GetBannerPos()
	{
		return Vector2.zero;
	}

	// устанавливает ориентацию стола с объектом, учитывая размеры рекламной части интерфейса
	void SetTable () {

		Vector2 pos = GetBannerPos(); 
		float Ypos = GetScreen.top - GetScreen.height * (pos.y / Screen.height);
		float Xpos = -GetScreen.width * (pos.x / Screen.width) * 0.5f;

		// With the zero banner position from GetBannerPos, scale is 0, so AdZap's x scale is
		// multiplied down to 0.
		float scale = (pos.x/ Screen.width);
		Transform adz = PlaygroundController.Instance.AdZap;
		Vector3 s = PlaygroundController.Instance.AdZap.localScale;
		s.x = PlaygroundController.Instance.AdZap.localScale.x * scale;
		PlaygroundController.Instance.AdZap.localScale = s;

		// Looked up by exact child name. A missing Table is only logged, and the FindChild call on
		// it below then throws.
		Table = transform.FindChild ("Table");
		PlaceHoldersOnScreen = transform.FindChild ("PlaceHolders On Screen");
		if (Table == null) {
			print ("Table = null");
		}
		Transform TableBckgrnd = Table.FindChild ("TableBgrd");
		if (TableBckgrnd != null)
		{
			TableRend = TableBckgrnd.gameObject.GetComponent<SpriteRenderer>();
			PlaygroundController.Instance.AdZap.position = Table.position;
		} else print ("TableBCKGR null");

	}


	/// <summary>
	/// Paired with OnDisable; SetTable reruns each time an ad is shown.
	/// </summary>
	void OnEnable () {
		ToyScript.OnOverShadow += OnOverShadow;
		AdmobAdAgent.OnAdShown += SetTable;
	}

	void OnDisable () {
		ToyScript.OnOverShadow -= OnOverShadow;
		AdmobAdAgent.OnAdShown -= SetTable;
	}

	// провепяет на соответствие фигурки на поле и тени, выдает победу если все фигурки на своих местах
	bool CheckIfWin()
	{	

		// True only when every toy is marked; an empty list also counts as a win.
		int num = Toys.Count;
		for (int i = 0; i < num; i++)
		{
			if(!Toys[i].IsMarked()) return false;
		}
		return true;
	}

	// создает игровое место для фигурок, расположенных на поле, и раскидывает по их по ячейкам для игры
	void SetToys()
	{
		// Children without a Toy component are skipped, but i still indexes TablePlaceHolders and
		// Holder, so those lists follow ToysAll positions.
		Toys = new List<Toy>();
		int rand = Random.Range (0, PlaceHolderSettings.Count);

		for (int i = 0; i < ToysAll.Count; i++)
		{


			GameObject go = ToysAll[i];
			Toy go1 = go.GetComponent<Toy>();
			if (go1 != null)
			{
				Toys.Add(go1);
				go1.Init(TablePlaceHolders[i], PlaceHolderSettings[rand].Holder[i], i);
			}
		}
		// Without a hippo, the first toy is highlighted immediately.
		if (Hippo == null) {
			ChangeShine ();
		}
	}

	// анимация фигурок на столе
	void WaveToys()
	{
		const float animDur = 0.5f;
		for (int i = 0; i < TablePlaceHolders.Count; i++)
		{
			// Staggered punches: slot 0 at 0.5 s, slot 1 at 1.0 s, and so on.
			TablePlaceHolders[i].DOPunchScale(Vector3.one * 1.05f, animDur, 1, 1f).SetDelay((i + 1) * animDur).SetEase(Ease.OutCubic);
		}
	}

	public bool ToysIsComplited ()
	{
		for (int i = 0; i < Toys.Count; i++) {
			// Checks the album-phase copy mark, unlike CheckIfWin, which checks field placement.
			if (!Toys [i].IsMarkedCopy ()) {
				return false;
			}
		}
		return true;
	}

	public void OnOverShadow (int indx) { 
		bool overShadow;
		if (PlaygroundController.Instance.AlbumIsShowed) {
			overShadow = Toys [indx].IsOverShadowInAlbum (indx);
			if (overShadow) {
				Toys [indx].MarkAsWin (false);
				Toys [indx].MarkAsCopy ();
				Toys [indx].hideToyOnTable ();
				// Only the last copy after field completion ends the level: it opens the
				// lighthouse dialog if playMajak is set, otherwise it goes to the menu.
				if (LevelComplited) {
					if (ToysIsComplited ()) {
						if (playMajak != null) {
							playMajak.Dialog2 (Toys [indx]);
						} else {
							StartCoroutine (GoToMainMenu ());
						}
					}
				}
			} else {
				Toys [indx].ReturnToTable (GetFreeTablePlaceholder ());
			}
		} else {
			// A not-ready toy must first be dropped on the hippo. On success it turns into the
			// wrapper from Resources, is resized and re-collided, and the method returns. On a
			// miss it plays "no" and falls through to the shadow check.
			if (Toys [indx].isNotReady == true) {

				overShadow = Toys [indx].IsOverShadowInHippo ();

				if (overShadow) {
					Toys [indx].isNotReady = false;
					Toys [indx].ReturnToTable (GetFreeTablePlaceholder ());
					Hippo.GetComponent<PlayAnimationsHippoChildrenRoom> ().WillCandy (false);
					Toys [indx].ToyOnTable.gameObject.GetComponent<SpriteRenderer> ().sprite = (Resources.Load<Sprite> ("obgortka"));
					Toys [indx].Light.sprite = (Resources.Load<Sprite> ("svitlo-obgortku"));
					Toys [indx].ToyOnTable.transform.localScale = new Vector3 (0.3f, 0.3f, 1f);
					Toys [indx].ToyOnTable.GetComponent<BoxCollider2D> ().size = new Vector2 (4.5f, 2.5f);
					return;

				} else {
					AudioController.PlaySound ("no");
				}

			}
			

			overShadow = Toys [indx].IsOverShadow ();

			if (overShadow) {

				// Dropped on its shadow while still not ready: the help phrase plays, the toy
				// returns to the table and the hippo asks for the candy.
				if (Toys [indx].isNotReady == true) {
					playSound(Toys [indx].phraseHelpIsNotReady);
					Toys [indx].ReturnToTable (GetFreeTablePlaceholder ());
					Hippo.GetComponent<PlayAnimationsHippoChildrenRoom> ().WillCandy (true);
				} else {


					Toys [indx].MarkAsWin (true);
					// The level counts as complete once every toy is placed.
					if (CheckIfWin ()) {
						LevelComplited = true;
					}
					PlaygroundController.Instance.ShowStars (Toys [indx].GetPos ());
					ChangeShine ();
				}
			} else {

				Toys [indx].ReturnToTable (GetFreeTablePlaceholder ());
				AudioController.PlaySound ("no");
			}

			// Runs after every field drop that did not return early. The first time all toys are
			// marked, it shows the album and adds one level.
			if (CheckIfWin ()) {
				HideUI ();
				DataManager.AddLevel (1);
			}
		}
	}

	public void ChangeShine () {

		


		// Only the first unmarked toy is lit and gets its help sound, because of the break; the
		// second loop below enables dragging for every unmarked toy.
		for (int i = 0; i < Toys.Count; i++)
		{
			if (!Toys[i].IsMarked())
			{
				Toys[i].Light.gameObject.SetActive(true);
				if (Toys [i].LightParent != null) {
					// A LightParent under a Spine object is shown only if that object was already
					// clicked.
					if (Toys [i].LightParent.gameObject.transform.parent.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>() != null) {
						if (Toys [i].LightParent.gameObject.transform.parent.GetComponent<PlayAnimation> ().isClicked) {
							Toys [i].LightParent.gameObject.SetActive (true);	
						}
					}
					if (Toys [i].LightParent.gameObject.GetComponentInParent<ClickToDrop> ()) {
						Toys [i].LightParent.gameObject.GetComponentInParent<ClickToDrop> ().enabled = true;
						if (Toys [i].ToyOnTable.enabled == false) {
							Toys [i].LightParent.gameObject.SetActive (true);
						}
					}
					if (Toys [i].LightParent.gameObject.GetComponentInParent<PlayAnimation> ()) {
						Toys [i].LightParent.gameObject.GetComponentInParent<PlayAnimation> ().isClicked = true;
						if (Toys [i].ToyOnTable.enabled == false) {
							Toys [i].LightParent.gameObject.SetActive (true);
						}
					}

				} else {
					Toys [i].ToyOnTable.GetComponent<ToyScript> ().enabled = true;
				}

				if (Toys [i].gameObject.activeSelf) {
					Toys[i].StartCorutineSoundHelp();
				}

				break;
			}




		}

		for (int i = 0; i < Toys.Count; i++) {
			if (!Toys [i].IsMarked ()) {
				if (Toys [i].LightParent != null) {
					if (Toys [i].LightParent.gameObject.GetComponentInParent<ClickToDrop> ()) {
						Toys [i].LightParent.gameObject.GetComponentInParent<ClickToDrop> ().enabled = true;
					}
					if (Toys [i].LightParent.gameObject.GetComponentInParent<PlayAnimation> ()) {
						Toys [i].LightParent.gameObject.GetComponentInParent<PlayAnimation> ().isClicked = true;
					}

				} else {
					Toys [i].ToyOnTable.GetComponent<ToyScript> ().enabled = true;
				}
			}
		}

	}


	// обьявляет общую победу
	void HideUI ()
	{

		PlaygroundController.Instance.WinGuiPrepare ();

		Win();
	}

	// вибриует при победе
	void VibroWin () {
		// Three 110 ms pulses, one second apart.
		Vibration.Vibrate(110);
		DOVirtual.DelayedCall(1f, () => { 
			Vibration.Vibrate(110);
			DOVirtual.DelayedCall(1f, () => {
				Vibration.Vibrate(110);
			});
		});
	}

	// показывает альбом со всеми готовыми иллюстрациями после победы
	void Win ()
	{

		// The flag must be set before the next drop so that OnOverShadow takes the album branch.
		PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum> ().ShowAlbum ();
		PlaygroundController.Instance.AlbumIsShowed = true;
		SetWinnerFalse ();
	}

	void SetWinnerFalse() {
		// Iterates over ToysAll.Count but indexes Toys, which requires every ToysAll entry to
		// carry a Toy.
		int num = ToysAll.Count;
		for (int i = 0; i < num; i++)
		{
			Toys [i].ToyOnTable.GetComponent<ToyScript> ().winner = false;
		}
	}

	void WinShowUp() {
		int num = ToysAll.Count;
		const float delay = 0.5f;
		VibroWin();
		StartCoroutine (GoToMainMenu());
		for (int i = 0; i < num; i++)
		{
			// Win animations start 0.25 s apart per toy, alongside the menu countdown.
			Toys[i].WinAnim(delay, delay * i * 0.5f);
		}

		float delay1 = delay * (num - 2);
	}


	Transform GetFreeTablePlaceholder ()
	{
		// Every returned toy goes to the first table slot.
		return TablePlaceHolders [0];
	}

	/// <summary>
	/// After 2.5 s, a LevelTemp below 8 returns to the game menu; otherwise it opens the last
	/// scene.
	/// </summary>
	IEnumerator GoToMainMenu() {
		yield return new WaitForSeconds(2.5f);
		print ("DataManager.Level: " + DataManager.Level);
		if (DataManager.LevelTemp < 8) {
			SceneLoader.Instance.SwitchToScene(Scenes.GameMenu, FenveFen.SceneLoader.TransitionMethod.Default, -1, LoadSceneMode.Single);
		} else {
			SceneLoader.Instance.SwitchToScene(Scenes.LastScene, FenveFen.SceneLoader.TransitionMethod.Default, -1, LoadSceneMode.Single);
		}
	}

	/// <summary>
	/// Returns the clip length even when nothing was played, so audioSound.clip must not be null.
	/// </summary>
	public float playSound (AudioClip clip, bool playPhrase = false) {
		if (!LevelComplited || playPhrase) {
			if (audioSound.isPlaying) {
				audioSound.Stop ();
			}
			audioSound.clip = clip;
			audioSound.Play ();	
		}
		return audioSound.clip.length;
	}

	public void stopSound () {
		if (audioSound.isPlaying) {
			audioSound.Stop ();
		}
	}

	public void levaFun () {
		print ("LevaFun");
	}

}
