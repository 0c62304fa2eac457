/*
 * Runs the opening of this scene, with one spoken phrase that a touch can cut short. The album
 * shows for 4 s, and 1 s after it hides the hippo walks to finishRun over 1 s. Then the hp-17 clip
 * plays while the hippo loops SayCycle, and afterwards it idles, ChangeShine is called and the
 * table slides in. The skip field is 0 during the walk, 1 while the phrase plays and 2 afterwards,
 * and only the value 1 lets a touch end the phrase early.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;

public class PlayAnimationsHippoKitchen : PlayAnimationBase {
	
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
	
	public enum NamesPhrase
	{
		phrase1
	}
	
	public SkeletonAnimation CharacterAnimationHippo;
	
	public Transform finishRun;
	public Vector2 playerpos;
	public AudioClip phrasaHP_17;
	public GameObject Table;
	public GameObject PlaceHolders;
	
	public NamesPhrase NamePhrase;
	/// <summary>
	/// skip is 0 until the walk completes, 1 while hp-17 plays, and 2 once the phrase has finished
	/// or been skipped.
	/// </summary>
	private int skip;

	private void Awake()
	{
		initSounds();
	}

	private void initSounds()
	{
		// Resources.Load returns null when the language folder lacks the clip.
		phrasaHP_17 = (Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/hp-17") as AudioClip);
	}
	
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
		// This is the step after the phrase: skip 2 stops further skipping, and the hippo idles on
		// track 1 before the table moves in.
		TweenCallback phrase1 = delegate {
			NamePhrase = NamesPhrase.phrase1;
			skip = 2;
			CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle2.ToString(), true);
			PuzzlesController.Instance.ChangeShine();
			MoveTopPanelka();
		};
		CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Walk.ToString(), true);
		// When the 1 s walk completes, skip becomes 1 and phrase1 is scheduled after the delay
		// that playSound returns for hp-17.
		transform.DOMove(playerpos, 1).OnComplete(delegate {
			skip = 1;
			CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.SayCycle.ToString(), true);
			DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaHP_17), phrase1);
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
	/// The hippo loops SayCycle for the delay returned by playSound(aClip, true), then goes back to
	/// Idle1.
	/// </summary>
	public override void Says(AudioClip aClip)
	{
		TweenCallback callback = delegate {
			CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle1.ToString(), true);
		};
		CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.SayCycle.ToString(), true);
		DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(aClip, true), callback);
	}

	void OnEnable()
	{
		// The touch handler is attached only while the component is enabled.
		EasyTouch.On_TouchStart += OnTouchDown;
	}

	void OnDisable()
	{
		EasyTouch.On_TouchStart -= OnTouchDown;
	}

	void OnTouchDown(Gesture gesture){
		print ("Skip to Touch");
		stopSound ();
	}
	
	void stopSound(){
		// A touch acts only while the phrase plays; during the walk skip is 0, and after the
		// phrase it is 2.
		if (skip == 1) {			
			TweenCallback phrase1 = delegate {
				skip = 2;
				NamePhrase = NamesPhrase.phrase1;
				CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle2.ToString(), true);
				PuzzlesController.Instance.ChangeShine();
				MoveTopPanelka();
			};
			if (skip == 1) {
				// KillAll cancels every DOTween tween, including the pending delayed phrase1 call,
				// so the end step runs only once through the zero-delay call below.
				DG.Tweening.DOTween.KillAll ();
				PuzzlesController.Instance.stopSound();
			}
			switch (NamePhrase) {
			case NamesPhrase.phrase1:
				DOVirtual.DelayedCall(0, phrase1);
				break;			
			}
		}
	}
}
