/*
 * Runs the opening scene for the hippo and a second character, then hands control to the puzzle.
 * Start shows the album, and a coroutine hides it after 4 s and calls OnStart 1 s later. OnStart
 * walks the object to finishRun; then the hippo speaks the hp-40 clip and the second character the
 * gm-1 clip, chained through DOTween delayed calls. After that the table slides in and ChangeShine
 * is called. Spine End and Event callbacks loop the second character's animations and switch the
 * particles, while a touch during the speech cuts it short through the skip counter.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;
using Spine;

public class PlayAnimationsHippoGarden : PlayAnimationBase
{
	public enum NamesAnimations
	{
		Idle1,
		Idle2,
		Idle3,
		Idle4,
		Idle5,
		PutDown,
		Say,
		SayTest
	}
	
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
		phrase1,
		phrase2
	}
	
	/// <summary>
	/// The hippo and the second character both animate on track 0 in this class.
	/// </summary>
	public SkeletonAnimation CharacterAnimationHippo;
	public SkeletonAnimation CharacterAnimation;
	public ParticleSystem part;
	
	public Transform finishRun;
	public Vector2 playerpos;
	public bool IsPeppeRun;
	public bool IsPeppePlay;
	public bool IsSayBaba;
	public Slot sl;
	public AudioClip phrasaGM_1;
	public AudioClip phrasaHP_40;

	public GameObject Table;
	public GameObject PlaceHolders;

	public NamesPhrase NamePhrase;
	private int skip;

	private void Awake()
	{
		initSounds();
	}

	private void initSounds()
	{
		// Clips are loaded from Resources for the current language; Resources.Load gives null when
		// no asset exists at the path.
		phrasaGM_1 = (Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/gm-1") as AudioClip);
		phrasaHP_40 = (Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/hp-40") as AudioClip);
	}
	
	void Start () {
        PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().ShowAlbum();
		StartCoroutine(HideAlbum());
		AudioController.PlayMusic("fon les");
	}

    /// <summary>
    /// With these waits the walk starts about 5 s after Start: the album hides at 4 s and OnStart
    /// runs at 5 s.
    /// </summary>
    IEnumerator HideAlbum()
    {
        yield return new WaitForSeconds(4f);
        PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().HideAlbum();
        yield return new WaitForSeconds(1.0f);
        OnStart();
    }

	void OnStart () {
		sl = null;
		// A Vector2 converts to a Vector3 with z 0, so the DOMove below also sets z to 0.
		playerpos = new Vector2(finishRun.position.x,finishRun.position.y);

		// Last step: the hippo idles, skip 2 turns off touch skipping, and IsSayBaba false lets
		// the second character's Say run out into the Idle4, Idle5, Idle1 chain in OnEnd.
		TweenCallback phrase2 = delegate {
			NamePhrase = NamesPhrase.phrase2;
			skip = 2;
			CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
			IsPeppePlay = true;
			IsSayBaba = false;
			PuzzlesController.Instance.ChangeShine();
		};

		// The second character starts Say, and IsSayBaba keeps it repeating in OnEnd while gm-1
		// plays. The table slides in at the same time, and phrase2 runs after the delay that
		// playSound returns.
		TweenCallback phrase1 = delegate {
			NamePhrase = NamesPhrase.phrase1;
			CharacterAnimation.state.SetAnimation(0, NamesAnimations.Say.ToString(), false);
			IsSayBaba = true;
			CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
			DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaGM_1), phrase2);
			MoveTopPanelka();
		};


		CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Walk.ToString(), true);
		CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle1.ToString(), true);
		CharacterAnimation.state.End += OnEnd;
		// This subscribes the two-argument OnStart overload, which handles Spine events, not this
		// method.
		CharacterAnimation.state.Event += OnStart;
		// The walk takes 1 s. When it completes, skip 1 makes a touch able to skip, the hippo
		// loops SayCycle while hp-40 plays, and phrase1 follows after the returned delay.
		transform.DOMove(playerpos, 1).OnComplete(delegate
		{    
			IsPeppeRun = false;
			skip = 1;
			CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);
			DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaHP_40), phrase1);
		});
	}
	
	/// <summary>
	/// Particles are allowed only between the OnStart and OnStop events of Idle1; any other event
	/// or animation sets maxParticles to 0.
	/// </summary>
	public void OnStart (TrackEntry trackEntry, Spine.Event e) {
		if (trackEntry.Animation.Name == NamesAnimations.Idle1.ToString () && e.Data.Name == "OnStart") {
			AudioController.PlaySound("Polivalka");
			part.maxParticles = 100;            
		} else if (trackEntry.Animation.Name == NamesAnimations.Idle1.ToString () && e.Data.Name == "OnStop") {
			part.maxParticles = 0;
		}else {
			part.maxParticles = 0;
		}
	}
	
	/// <summary>
	/// When a Say entry ends it plays Say again while IsSayBaba is true. Otherwise the chain runs
	/// Say, then Idle4, then Idle5, then a looping Idle1.
	/// </summary>
	public void OnEnd(TrackEntry trackEntry)
    {
        if (trackEntry.Animation.Name == NamesAnimations.Say.ToString() && IsSayBaba == true )
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.Say.ToString(), false);
			part.maxParticles = 0;
        }
        else if (trackEntry.Animation.Name == NamesAnimations.Say.ToString() && IsSayBaba == false) {
			CharacterAnimation.state.SetAnimation(0,NamesAnimations.Idle4.ToString(),false);
		}
		else if (trackEntry.Animation.Name == NamesAnimations.Idle4.ToString()) {
			CharacterAnimation.state.SetAnimation(0,NamesAnimations.Idle5.ToString(),false);
		}
		else if (trackEntry.Animation.Name == NamesAnimations.Idle5.ToString()) {
			CharacterAnimation.state.SetAnimation(0,NamesAnimations.Idle1.ToString(),true);
		}
    }

	/// <summary>
	/// The table moves over 1 s to a fixed world point, and PlaceHolders is turned on only when
	/// that move completes; nothing happens when Table is null.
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
	/// The hippo loops SayCycle for the delay that playSound(aClip, true) returns, then goes back
	/// to a looping Idle1.
	/// </summary>
	public override void Says(AudioClip aClip)
	{
		TweenCallback callback = delegate {
			CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle1.ToString(), true);
		};

		CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);
		DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(aClip, true), callback);
	}

	void OnEnable()
	{
		// The handler is added only while the component is enabled and is removed in OnDisable.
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
		// skip is 0 until the walk ends, 1 while the opening speech plays and 2 once the speech
		// has ended or the skipped path has finished, so a touch only works during the speech and
		// only once.
		if (skip == 1) {			
            TweenCallback phrase2 = delegate {
				IsPeppePlay = true;
				skip = 2;
				CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
				IsPeppePlay = true;
				IsSayBaba = false;
				PuzzlesController.Instance.ChangeShine();
			};

			// This copy sets NamePhrase to phrase2, so a later touch while skip is still 1 goes
			// straight to the final step.
			TweenCallback phrase1 = delegate {
				NamePhrase = NamesPhrase.phrase2;
				CharacterAnimation.state.SetAnimation(0, NamesAnimations.Say.ToString(), false);
				CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
				DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaGM_1), phrase2);
				MoveTopPanelka();
			};

			if (skip == 1) {
				// KillAll cancels every DOTween tween, including the pending delayed phrase
				// callbacks, so the interrupted sequence cannot fire on top of the new one.
				DG.Tweening.DOTween.KillAll ();
				PuzzlesController.Instance.stopSound();
			}
			MoveTopPanelka ();
			// While NamePhrase is phrase1 the gm-1 step is replayed at once; with phrase2 the code
			// jumps directly to the final idle state.
			switch (NamePhrase) {
			case NamesPhrase.phrase1:
				IsSayBaba = true;
				DOVirtual.DelayedCall(0, phrase1);
				break;
			case NamesPhrase.phrase2:
				IsPeppePlay = true;
				DOVirtual.DelayedCall(0, phrase2);
				break;                
			}
		}
	}
}
