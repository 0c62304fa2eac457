/*
 * Runs a scripted intro for a scene with two Spine characters, then handles later short dialogs.
 * Start shows the album, hides it after 4 s, and calls OnStart 1 s later. OnStart moves this
 * object to finishRun and chains four voice lines with DOVirtual.DelayedCall, each delay being the
 * value PuzzlesController.playSound returns for the clip. The shared fields skip and NamePhrase
 * track the intro's progress, so a touch routed through OnTouchDown to stopSound can kill the
 * running chain and resume it at the next line. Dialog, Dialog2 and Says are separate exchanges
 * that leave skip and NamePhrase alone.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PlayAnimationsHippoMajak : PlayAnimationBase {
    public Spine.Unity.SkeletonAnimation CharacterAnimationHippo;
    public Spine.Unity.SkeletonAnimation CharacterAnimation;

    public Transform finishRun;

    /// <summary>
    /// Overwritten in OnStart from finishRun's x and y; passed to DOMove it becomes a Vector3 whose
    /// z is 0.
    /// </summary>
    public Vector2 playerpos;

    /// <summary>
    /// True only while the walk tween toward finishRun is running.
    /// </summary>
    public bool IsPeppeRun = false;
    /// <summary>
    /// Set true once the intro lines are over, whether they ran out on their own or were skipped to
    /// the end.
    /// </summary>
    public bool IsPeppePlay = false;


    /// <summary>
    /// Replaced in Awake by language-specific loads, so inspector values are not kept; a resource
    /// that fails to load leaves the field null.
    /// </summary>
    public AudioClip phrasaGH_1;
    public AudioClip phrasaGH_2;
    public AudioClip phrasaGH_3;
    public AudioClip phrasaGH_4;

    public AudioClip phrasaHP_83;
    public AudioClip phrasaHP_90;
    public AudioClip phrasaHP_91;

    public GameObject Table;
    public GameObject PlaceHolders;

    public enum NamesAnimations
    {
        Idle,
        Idle2,
        Idle3,
        Idle4,
        Say1,
        Say2,
        SayEnd1,
        SayEnd2,
        SayMiddle1,
        SayMiddle2,
        SayStart1,
        SayStart2,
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
        phrase2,
        phrase3,
        phrase4,
    };

     /// <summary>
     /// Each intro callback sets this to its own step before playing: phrase1 covers the 0.3 s
     /// lead-in, and phrase2 means gh-1 is playing. stopSound reads it to choose where to resume.
     /// </summary>
     public NamesPhrase NamePhrase;

    /// <summary>
    /// Intro state: 0 before the walk ends, 1 while the intro lines play (the only time a touch can
    /// skip), 2 once they are done.
    /// </summary>
    int skip;

    void Awake()
    {
        initSounds();
    }

    void initSounds()
    {
        phrasaGH_1 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/gh-1") as AudioClip;
        phrasaGH_2 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/gh-2") as AudioClip;
        phrasaGH_3 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/gh-3") as AudioClip;
        phrasaGH_4 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/gh-4") as AudioClip;
        phrasaHP_83 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/hp-83") as AudioClip;
        phrasaHP_90 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/hp-90") as AudioClip;
        phrasaHP_91 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/hp-91") as AudioClip;
    }

    void Start()
    {
        PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().ShowAlbum();
        StartCoroutine(HideAlbum());

        AudioController.PlayMusic("fon more");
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
        CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Walk.ToString(), true);
        CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle.ToString(), false);
        IsPeppeRun = true;

        // Declared in reverse order because each lambda refers to the next callback, which must
        // already be assigned. The chain runs phrase1, phrase2, phrase3, phrase4.
        TweenCallback phrase4 = delegate
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle4.ToString(), true);
            IsPeppePlay = true;
            // Closes the skippable window, so stopSound ignores later touches.
            skip = 2;
            PuzzlesController.Instance.ChangeShine();
        };
        TweenCallback phrase3 = delegate
        {
            NamePhrase = NamesPhrase.phrase4;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SayMiddle1.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);

            // phrase4 waits for whatever delay playSound returns for gh-2.
            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaGH_2), phrase4);
        };
        TweenCallback phrase2 = delegate
        {
            NamePhrase = NamesPhrase.phrase3;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle4.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);

            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaHP_83), phrase3);
        };
        TweenCallback phrase1 = delegate
        {
            NamePhrase = NamesPhrase.phrase2;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SayMiddle1.ToString(), true);

            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaGH_1), phrase2);
            // Starts the table slide at the same time as the first line, running in parallel with
            // the voice chain.
            MoveTopPanelka();
        };

        transform.DOMove(playerpos, 1f).SetEase(Ease.InSine).OnComplete(delegate
        {
            IsPeppeRun = false;
            skip = 1;

            NamePhrase = NamesPhrase.phrase1;


            // Subscribed once, when the walk completes, so OnEnd only reacts from the first spoken
            // line onward.
            CharacterAnimation.state.End += OnEnd;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SayStart1.ToString(), false);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle1.ToString(), true);

            // Gives SayStart1 0.3 s before the first line begins.
            DOVirtual.DelayedCall(0.3f, phrase1);
        });
    }

    /// <summary>
    /// When Spine raises End for a SayMiddle1 entry on the main character, this switches back to
    /// the looping Idle4; all other animations are ignored.
    /// </summary>
    public void OnEnd(Spine.TrackEntry trackEntry)
    {
        if (trackEntry.animation.name == NamesAnimations.SayMiddle1.ToString())
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle4.ToString(), true);
        }
    }

    /// <summary>
    /// Plays hp-91, then gh-4 while the main character runs SayMiddle1, then sets Idle4 and
    /// switches to the Lac scene.
    /// </summary>
    public void Dialog2(Toy toy)
    {
        TweenCallback phrase2 = delegate
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle4.ToString(), true);
            FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.Lac);
        };
        TweenCallback phrase1 = delegate
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SayMiddle1.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle1.ToString(), true);

            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaGH_4, true), phrase2);
        };

        DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaHP_91, true), phrase1);
    }

    /// <summary>
    /// The hippo says hp-90, then the main character says gh-3. Only after both delays does the toy
    /// get marked, DataManager.SetREstart(true) get called, and OnOverShadow receive
    /// toy.ToyOnTable's index.
    /// </summary>
    public void Dialog(Toy toy)
    {
        TweenCallback phrase2 = delegate
        {
            toy.Marked = true;
            DataManager.SetREstart(true);
            PuzzlesController.Instance.OnOverShadow(toy.ToyOnTable.etIndex());
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle4.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);

        };
        TweenCallback phrase1 = delegate
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SayMiddle1.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle1.ToString(), true);

            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaGH_3, true), phrase2);
        };
        CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);

        DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaHP_90, true), phrase1);

    }

    /// <summary>
    /// Slides Table to (0, 4.25, 0.2) over 1 s and activates PlaceHolders only when the slide
    /// completes. Without a Table nothing happens. It may run more than once; stopSound calls it
    /// again after killing tweens.
    /// </summary>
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
    /// Loops the hippo's SayCycle for the delay playSound returns for aClip, then puts the hippo
    /// back on Idle1.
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

    /// <summary>
    /// Unsubscribing keeps the static EasyTouch event from calling this component while it is
    /// disabled.
    /// </summary>
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchDown;
    }

    void OnTouchDown(Gesture gesture)
    {
        print("Skip to Touch");
        stopSound();
    }

    /// <summary>
    /// Skips the intro line now playing and restarts the chain at the next one. Its callbacks are
    /// numbered one higher than OnStart's: phrase2 plays gh-1, phrase3 plays hp-83, phrase4 plays
    /// gh-2 and phrase5 finishes. For example, a touch during gh-1 (NamePhrase phrase2) stops it
    /// and starts hp-83 straight away.
    /// </summary>
    void stopSound()
    {
        if (skip != 1) return;

        TweenCallback phrase5 = delegate
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle4.ToString(), true);
            IsPeppePlay = true;
            skip = 2;
            PuzzlesController.Instance.ChangeShine();
        };
        TweenCallback phrase4 = delegate
        {
            NamePhrase = NamesPhrase.phrase4;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SayMiddle1.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);

            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaGH_2), phrase5);
        };
        TweenCallback phrase3 = delegate
        {
            NamePhrase = NamesPhrase.phrase3;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.Idle4.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);

            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaHP_83), phrase4);
        };
        TweenCallback phrase2 = delegate
        {
            NamePhrase = NamesPhrase.phrase2;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.SayMiddle1.ToString(), true);

            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaGH_1), phrase3);
            MoveTopPanelka();
        };

        if(skip == 1){
            // KillAll stops every DOTween tween, including the pending DelayedCall chain and any
            // table slide, so the old chain cannot fire alongside the new one.
            DOTween.KillAll();
            PuzzlesController.Instance.stopSound();
        }

        // Called again because KillAll may have stopped the slide before PlaceHolders was
        // activated.
        MoveTopPanelka();

        if (NamePhrase == NamesPhrase.phrase1){
            // The next step runs through DOTween with no wait rather than inline.
            DOVirtual.DelayedCall(0, phrase2);
        } else if(NamePhrase == NamesPhrase.phrase2){
            DOVirtual.DelayedCall(0, phrase3);
        } else if(NamePhrase == NamesPhrase.phrase3){
            DOVirtual.DelayedCall(0, phrase4);
        } else if(NamePhrase == NamesPhrase.phrase4){
            DOVirtual.DelayedCall(0, phrase5);
        }
    }

    /// <summary>
    /// Activates PlaceHolders without moving the table.
    /// </summary>
    void gh()
    {
        PlaceHolders.SetActive(true);
    }
}
