/*
 * Runs the opening of this scene for the hippo. After the album shows for 4 s and a further 1 s
 * wait, the hippo walks to finishRun over 1 s. The door plays its Open animation as the move
 * starts, and when the move completes the hippo idles, ChangeShine is called and the table slides
 * in. Unlike the other openings, no music is started.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;

public class PlayAnimationsHippoHouseInstruments : PlayAnimationBase {
	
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
	
	public SkeletonAnimation CharacterAnimationHippo;
	/// <summary>
	/// The door only needs a PlayAnimation component on the same object, which is fetched when the
	/// walk tween starts.
	/// </summary>
	public SkeletonAnimation door;
	
	public Transform finishRun;
	public Vector2 playerpos;
	public GameObject Table;
	public GameObject PlaceHolders;

    void Start ()
    {
        PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().ShowAlbum();
        StartCoroutine(HideAlbum());
    }

    IEnumerator HideAlbum()
    {
        yield return new WaitForSeconds(4f);
        PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().HideAlbum();
        yield return new WaitForSeconds(1.0f);
        OnStart();
    }

    void OnStart () {
		playerpos = new Vector2(finishRun.position.x,finishRun.position.y);
		CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Walk.ToString(), true);
		// OnStart fires when the tween first starts playing, so the door opens at the start of the
		// walk and not after it.
		transform.DOMove(playerpos, 1).OnStart( delegate {
			((Component)door).GetComponent<PlayAnimation>().PlayAnim("Open");
		}).OnComplete(delegate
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
	/// The hippo loops SayCycle for the delay that playSound returns, then goes back to a looping
	/// Idle1.
	/// </summary>
	public override void Says(AudioClip aClip){
		TweenCallback callback = delegate {
			CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle1.ToString(), true);
		};
		CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.SayCycle.ToString(), true);
		DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(aClip, true), callback);
	}
}
