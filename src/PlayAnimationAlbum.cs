/*
 * Animates an album: ShowAlbum tweens it to FinishRun, then PlayAnimation queues the numbered page
 * animation for the current PlaygroundController scene and scales the album up. When an animation
 * queued through PlayAnim ends, OnEnd reveals the scene object matching the current scene, while
 * EndAnimation on AlbomSkeleton swaps a finished numbered animation for its "_Background" variant.
 * HideAlbum restores a fixed position and scale and clears the controller's AlbumIsShowed flag.
 * Awake hides all eight scene objects beforehand.
 */
using UnityEngine;
using Spine;
using DG.Tweening;
using Spine.Unity;
using System.Collections.Generic;
public class PlayAnimationAlbum : MonoBehaviour {

	public Transform FinishRun;
	public GameObject StartRun;
	public List<GameObject> Scenes;
	public SkeletonAnimation AlbomSkeleton;
	/// <summary>
	/// Set by the first PlayAnimation; later calls skip the page animation and sound but still
	/// scale the album and re-hook EndAnimation.
	/// </summary>
	public bool isStarted;
	public void PlayAnim(string nameAnimation = "",bool onEndBool=true)
	{
		// An empty name queues nothing and hooks nothing.
		if (nameAnimation == string.Empty)
			return;
		GetComponent<SkeletonAnimation> ().state.AddAnimation (0, nameAnimation, false, 0);
		if (onEndBool) {
			// Removing before adding keeps at most one OnEnd subscription however many times
			// PlayAnim is called.
			GetComponent<SkeletonAnimation> ().state.End -= OnEnd;
			GetComponent<SkeletonAnimation> ().state.End += OnEnd;
		}

	}

	public void OnEnd(TrackEntry trackEntry)
	{
		ShowSprite ();
	}

	public void ShowAlbum()
	{
		// The page animation starts only after the one-second move completes.
		transform.DOMove(new Vector3(FinishRun.position.x, FinishRun.position.y, FinishRun.position.z),1f).OnComplete(()=>PlayAnimation());

	}
	public void HideAlbum()
	{
		
		PlaygroundController.Instance.AlbumIsShowed = false;
		// Fixed local position and scale form the hidden resting state that ShowAlbum later moves
		// away from.
		transform.localPosition = new Vector3 (-1200, -25, -10);
		transform.localScale = new Vector3 (35, 35, 1);
	}

	public void ShowSprite()
	{
		if (PlaygroundController.Instance == null)
			return;
		// Acquaintance and KidRoom share Scenes[0]; Kitchen through Mayak map to indices 1 to 7. A
		// scene matching no case reveals nothing.
		switch (PlaygroundController.Instance.NameScene) {
		case PlaygroundController.NamesScenes.Acquaintance:
			Scenes [0].SetActive (true);
			break;
		case PlaygroundController.NamesScenes.KidRoom:
			Scenes [0].SetActive (true);
			break;
		case PlaygroundController.NamesScenes.Kitchen:
			Scenes [1].SetActive (true);
			break;
		case PlaygroundController.NamesScenes.WorkRoom:
			Scenes [2].SetActive (true);
			break;
		case PlaygroundController.NamesScenes.Garden:
			Scenes [3].SetActive (true);
			break;
		case PlaygroundController.NamesScenes.Gorod:
			Scenes [4].SetActive (true);
			break;
		case PlaygroundController.NamesScenes.ToolsHouse:
			Scenes [5].SetActive (true);
			break;
		case PlaygroundController.NamesScenes.Yard:
			Scenes [6].SetActive (true);
			break;
		case PlaygroundController.NamesScenes.Mayak:
			Scenes [7].SetActive (true);
			break;
		}
	}

    public void PlayNextAnimation(string name) {

        PlayAnim(name,true);
        AudioController.PlaySound("List per");
    }

    public void PlayAnimation() {
		if (!isStarted) {
			// Animation names do not follow the ShowSprite order: Garden plays "6", Gorod "5" and
			// ToolsHouse "4". Example: Kitchen queues "2", whose end later sets "2_Background".
			switch (PlaygroundController.Instance.NameScene) {
			case PlaygroundController.NamesScenes.Acquaintance:
				PlayAnim ("1",true);
				break;
			case PlaygroundController.NamesScenes.KidRoom:
				PlayAnim ("1",true);
				break;
			case PlaygroundController.NamesScenes.Kitchen:
				PlayAnim ("2",true);
				break;
			case PlaygroundController.NamesScenes.WorkRoom:
				PlayAnim ("3",true);
				break;
			case PlaygroundController.NamesScenes.Garden:
				PlayAnim ("6",true);
				break;
			case PlaygroundController.NamesScenes.Gorod:
				PlayAnim ("5",true);
				break;
			case PlaygroundController.NamesScenes.ToolsHouse:
				PlayAnim ("4",true);
				break;
			case PlaygroundController.NamesScenes.Yard:
				PlayAnim ("7",true);
				break;
			case PlaygroundController.NamesScenes.Mayak:
				PlayAnim ("8",true);
				break;
			}
			AudioController.PlaySound ("List per");
		}
		// The scale-up runs on every call, whatever isStarted holds.
		transform.DOScale (new Vector3 (50f, 50f, 1f), 1f);
		AlbomSkeleton.state.End -= EndAnimation;
		AlbomSkeleton.state.End += EndAnimation;
		isStarted = true;
	}
	public void EndAnimation(TrackEntry trackEntry)
	{
		// Each numbered page animation is replaced, not queued, by its "_Background" counterpart
		// on track 0; any other name is ignored, so the background animations trigger nothing
		// further.
		if (trackEntry.animation.name == "1") {
			AlbomSkeleton.state.SetAnimation(0,"1_Background",false);
		}else
		if (trackEntry.animation.name == "2") {
			AlbomSkeleton.state.SetAnimation(0,"2_Background",false);
		}else
		if (trackEntry.animation.name == "3") {
			AlbomSkeleton.state.SetAnimation(0,"3_Background",false);
		}else
		if (trackEntry.animation.name == "4") {
			AlbomSkeleton.state.SetAnimation(0,"4_Background",false);
		}else
		if (trackEntry.animation.name == "5") {
			AlbomSkeleton.state.SetAnimation(0,"5_Background",false);
		}else
		if (trackEntry.animation.name == "6") {
			AlbomSkeleton.state.SetAnimation(0,"6_Background",false);
		}else
		if (trackEntry.animation.name == "7") {
			AlbomSkeleton.state.SetAnimation(0,"7_Background",false);
		}else
		if (trackEntry.animation.name == "8") {
			AlbomSkeleton.state.SetAnimation(0,"8_Background",false);
		}
	}

	public void PlayAnimationAll()
	{
		// Names here sit one below PlayAnimation's for the same scene (Kitchen "2" there,
		// "1_FillIdle" here), and Acquaintance and KidRoom have no case. Passing false skips
		// subscribing OnEnd, though a subscription from an earlier call stays.
		switch (PlaygroundController.Instance.NameScene) {
		case PlaygroundController.NamesScenes.Kitchen:
			PlayAnim ("1_FillIdle",false);
			break;
		case PlaygroundController.NamesScenes.WorkRoom:
			PlayAnim ("2_FillIdle",false);
			break;
		case PlaygroundController.NamesScenes.Garden:
			PlayAnim ("5_FillIdle",false);
			break;
		case PlaygroundController.NamesScenes.Gorod:
			PlayAnim ("4_FillIdle",false);
			break;
		case PlaygroundController.NamesScenes.ToolsHouse:
			PlayAnim ("3_FillIdle",false);
			break;
		case PlaygroundController.NamesScenes.Yard:
			PlayAnim ("6_FillIdle",false);
			break;
		case PlaygroundController.NamesScenes.Mayak:
			PlayAnim ("7_FillIdle",false);
			break;
		}
	}

	void Awake(){
		isStarted = false;
		// Scenes must hold at least eight entries; each starts hidden until ShowSprite reveals
		// one.
		Scenes [0].SetActive (false);
		Scenes [1].SetActive (false);
		Scenes [2].SetActive (false);
		Scenes [3].SetActive (false);
		Scenes [4].SetActive (false);
		Scenes [5].SetActive (false);
		Scenes [6].SetActive (false);
		Scenes [7].SetActive (false);
	}
}
