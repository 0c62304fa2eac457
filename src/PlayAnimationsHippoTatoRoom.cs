/*
 * Runs the intro for a scene where the hippo walks in as a door opens and a looping "Leo masina"
 * stream plays, followed by two voice lines: hp-28 from the hippo and dh-1 from the main
 * character. Start shows the album, hides it after 4 s, and calls OnStart 1 s later. The lines are
 * chained with DOVirtual.DelayedCall using the delay playSound returns. The main character's
 * talking is driven by Spine End events in OnEnd, which repeat SpeakMiddle until IsPeppePlay turns
 * true and then play SpeakEnd. A touch while skip is 1 kills the chain and jumps ahead through
 * stopSound.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PlayAnimationsHippoTatoRoom : PlayAnimationBase
{
    public Spine.Unity.SkeletonAnimation CharacterAnimationHippo;
    public Spine.Unity.SkeletonAnimation CharacterAnimation;
    public Spine.Unity.SkeletonAnimation door;
    public Transform finishRun;

    public Vector2 playerpos;

    public bool IsPeppeRun = false;
    /// <summary>
    /// Besides marking the intro as done, this flag is what lets OnEnd leave the SpeakMiddle loop.
    /// </summary>
    public bool IsPeppePlay = false;

    public AudioClip phrasaHP_28;
    public AudioClip phrasaDH_1;

    public GameObject Table;
    public GameObject PlaceHolders;

    public enum NamesAnimations
    {
        Idle1,
        Idle2,
        Idle3,
        Idle4,
        Speak,
        SpeakEnd,
        SpeakMiddle,
        SpeakStart,
    }

    public enum NamesAnimationsHippo
    {
        None,
        Check, //Проверка
        HandWaveShort,
        Happy,
        Idle1,
        Idle2,
        Idle3,
        IdleLong1, //Длинный ...
        Run,
        Sad, //Грустно
        Say, //Говорить
        SayCycle,
        Walk
    };

    public enum NamesPhrase
    {
        phrase1,
        phrase2
    };

    /// <summary>
    /// phrase1 while hp-28 plays, phrase2 from the start of dh-1 onward; stopSound uses it to
    /// choose the next step.
    /// </summary>
    public NamesPhrase NamePhrase;

    /// <summary>
    /// Intro state: 0 before the walk ends, 1 while the lines play (the only time a touch can
    /// skip), 2 afterwards.
    /// </summary>
    int skip;

    void Awake()
    {
        initSounds();
    }

    void initSounds()
    {
        phrasaHP_28 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/hp-28") as AudioClip;
        phrasaDH_1 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/dh-1") as AudioClip;
    }

    void Start()
    {
        PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().ShowAlbum();
        StartCoroutine(HideAlbum());
    }

    IEnumerator HideAlbum()
    {
        yield return new WaitForSeconds(4f);
        PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().HideAlbum();
        yield return new WaitForSeconds(1f);
        OnStart();
    }

    void OnStart()
    {
        playerpos = new Vector2(finishRun.position.x, finishRun.position.y);

        TweenCallback phrase2 = delegate
        {
            NamePhrase = NamesPhrase.phrase2;
            // Setting this while SpeakMiddle repeats makes the next End event switch the character
            // to SpeakEnd.
            IsPeppePlay = true;
            skip = 2;

            PuzzlesController.Instance.ChangeShine();
        };
        TweenCallback phrase1 = delegate
        {
            NamePhrase = NamesPhrase.phrase2;
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SpeakStart.ToString(), false);
            // The stream is silenced for dh-1; OnEnd starts it again once SpeakEnd ends.
            AudioController.StopStream("Leo masina");
            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaDH_1), phrase2);

            MoveTopPanelka();
        };

        CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Walk.ToString(), true);
        CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle1.ToString(), true);
        AudioController.PlayStream("Leo masina", true);
        IsPeppeRun = true;

        // The tween's OnStart fires when the move begins, so the door opens as the hippo starts
        // walking.
        transform.DOMove(playerpos, 1f).SetEase(Ease.InSine).OnStart(delegate
        {
            door.GetComponent<PlayAnimation>().PlayAnim("Open");
        }).OnComplete(delegate
        {
            IsPeppeRun = false;
            skip = 1;
            // Subscribed only after arrival, so the SpeakStart set in phrase1 is the first
            // animation OnEnd handles.
            CharacterAnimation.state.End += OnEnd;

            NamePhrase = NamesPhrase.phrase1;
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);
            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaHP_28), phrase1);
        });
    }

    /// <summary>
    /// Chains the talking animations by hand: SpeakStart leads to SpeakMiddle, which repeats until
    /// IsPeppePlay is true and then gives way to SpeakEnd. SpeakEnd returns to looping Idle1 and
    /// restarts the stream. The IsPeppePlay branch must stay ahead of the plain SpeakMiddle branch,
    /// or the loop would never exit.
    /// </summary>
    public void OnEnd(Spine.TrackEntry trackEntry)
    {
        if (trackEntry.animation.name == NamesAnimations.SpeakStart.ToString())
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SpeakMiddle.ToString(), false);
        }
        else if (trackEntry.animation.name == NamesAnimations.SpeakMiddle.ToString() && IsPeppePlay)
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SpeakEnd.ToString(), false);
        }
        else if (trackEntry.animation.name == NamesAnimations.SpeakMiddle.ToString())
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SpeakMiddle.ToString(), false);
        }
        else if (trackEntry.animation.name == NamesAnimations.SpeakEnd.ToString())
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle1.ToString(), true);
            AudioController.PlayStream("Leo masina", true);
        }
    }

    public void MoveTopPanelka()
    {
        if (Table != null)
        {
            Table.transform.DOMove(new Vector3(0, 4.25f, 0.2f), 1f).OnComplete(
                delegate
                {
                    PlaceHolders.SetActive(true);
                });
        }
    }

    /// <summary>
    /// Loops the hippo's SayCycle for the delay playSound returns for aClip, then returns the hippo
    /// to Idle1.
    /// </summary>
    public override void Says(AudioClip aClip)
    {
        TweenCallback phrase2 = delegate
        {
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle1.ToString(), true);
        };

        CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);

        DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(aClip, true), phrase2);
    }

    void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchDown;
    }

    void OnDisable()
    {
        // Unsubscribing keeps the static EasyTouch event from reaching this component while it is
        // disabled.
        EasyTouch.On_TouchStart -= OnTouchDown;
    }

    void OnTouchDown(Gesture gesture)
    {
        stopSound();
    }

    /// <summary>
    /// During hp-28, this jumps to dh-1: phrase2 here repeats OnStart's phrase1, and phrase3
    /// finishes. During dh-1, it ends at once by playing SpeakEnd through phrase. Before arrival or
    /// after the intro, it returns immediately.
    /// </summary>
    void stopSound()
    {
        if (skip != 1) return;
        TweenCallback phrase3 = delegate
        {
            IsPeppePlay = true;
            skip = 2;

            PuzzlesController.Instance.ChangeShine();
        };
        TweenCallback phrase = delegate
        {
            IsPeppePlay = true;
            skip = 2;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SpeakEnd.ToString(), false);
            PuzzlesController.Instance.ChangeShine();
        };
        TweenCallback phrase2 = delegate
        {
            NamePhrase = NamesPhrase.phrase2;
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SpeakStart.ToString(), false);
            AudioController.StopStream("Leo masina");
            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaDH_1), phrase3);

            MoveTopPanelka();
        };

        if (skip == 1)
        {
            // Kills every tween, including the pending voice chain and any table slide, before the
            // next step is scheduled.
            DOTween.KillAll();
            PuzzlesController.Instance.stopSound();

        }

        // Called again so PlaceHolders still activates if KillAll cut the slide short.
        MoveTopPanelka();

        if (NamePhrase == NamesPhrase.phrase1)
        {
            DOVirtual.DelayedCall(0, phrase2);
        }
        else if (NamePhrase == NamesPhrase.phrase2)
        {
            // Set before scheduling so that if SpeakMiddle ends first, OnEnd already moves on to
            // SpeakEnd.
            IsPeppePlay = true;
            DOVirtual.DelayedCall(0, phrase);
        }
    }

    /// <summary>
    /// Activates PlaceHolders without moving the table.
    /// </summary>
    void gj()
    {
        PlaceHolders.SetActive(true);
    }
}
