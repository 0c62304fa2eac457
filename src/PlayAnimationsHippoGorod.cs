/*
 * Runs the opening of this scene for the hippo. Start plays background music and shows the album,
 * and the coroutine hides it after 4 s and calls OnStart 1 s later. The hippo then walks to
 * finishRun over 1 s, switches to idle, calls ChangeShine and slides the table in. There is no
 * opening speech or touch skipping here.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;

public class PlayAnimationsHippoGorod : PlayAnimationBase {
	
	public enum NamesAnimationsHippo
	{
		None,
		Check,
		HandWaveShort,
		Happy,
		Idle1,
		Idle2,
		Idle3,
		IdleLong1,
		Run,
		Sad,
		Say,
		SayCycle,
		Walk
	}
	
	/// <summary>
	/// All hippo animations in this class use track 1.
	/// </summary>
	public SkeletonAnimation CharacterAnimationHippo;
	
	public Transform finishRun;
	public Vector2 playerpos;
	public GameObject Table;
	public GameObject PlaceHolders;

    void Start ()
    {
        PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().ShowAlbum();
        StartCoroutine(HideAlbum());
        AudioController.PlayMusic("fon les");
	}

    IEnumerator HideAlbum()
    {
        yield return new WaitForSeconds(4f);
        PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().HideAlbum();
        yield return new WaitForSeconds(1.0f);
        OnStart();
    }

    void OnStart () {
		// The Vector2 becomes a Vector3 with z 0 when passed to DOMove.
		playerpos = new Vector2(finishRun.position.x,finishRun.position.y);
		CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Walk.ToString(), true);
		transform.DOMove(playerpos, 1).OnComplete(delegate
		                                          {
			CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle1.ToString(), true);
			PuzzlesController.Instance.ChangeShine();
			MoveTopPanelka();
		});
	}
	
	/// <summary>
	/// Moves the table over 1 s to a fixed point, then activates PlaceHolders; this does nothing
	/// when Table is null.
	/// </summary>
	public void MoveTopPanelka()
	{
		if (Table != null)
		{
			Table.transform.DOMove(new Vector3(0, 4.25f, 0.2f), 1).OnComplete(delegate {
				PlaceHolders.SetActive(true);
			});
		}
	}
	
	/// <summary>
	/// The hippo loops SayCycle for the delay that playSound returns, then goes back to Idle1.
	/// </summary>
	public override void Says(AudioClip aClip){
		print ("Says");
		TweenCallback callback = delegate {
			CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle1.ToString(), true);
		};
		CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.SayCycle.ToString(), true);
		DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(aClip, true), callback);
	}
}
