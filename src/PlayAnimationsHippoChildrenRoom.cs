/*
 * Stages the children's-room scene: the album shows for three seconds and hides, Hippo walks to
 * finishRun, and a chain of five callbacks then alternates Hippo's spoken lines with the second
 * character's red-car and green-car animations. Each callback sets NamePhrase and schedules the
 * next one with DOVirtual.DelayedCall; after a spoken line, the delay is the value
 * PuzzlesController.playSound returns. While skip is 1, a touch kills every tween and jumps to the
 * step after the current NamePhrase. Separately, OnEnd listens to CharacterAnimation's End event
 * and chains that character's play, idle and candy animations, steered by IsPeppeRun, IsPeppePlay
 * and IsWillCandy.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using UnityEngine;

/// <summary>
/// Анимации Хипо - Детская комната
/// </summary>
public class PlayAnimationsHippoChildrenRoom : PlayAnimationBase
{
    /// <summary>
    /// Each member's ToString() is passed to Spine as an animation name for
    /// CharacterAnimationHippo, so the spelling must match the skeleton data exactly.
    /// </summary>
    public enum NamesAnimationsHippo
    {
        None,
        Check,
        HandWaveShort,
        Happy,
        Idle1,
        Idle2,
        PRCandy,
        PRCandyIdle,
        PRCandyIdle2,
        PRCandyIdle3,
        PRGreenCarIdle,
        PRGreenOnFloor,
        PRIdle,
        PRPlay,
        PRPlayStart,
        PRPlayToIdle,
        PRRedCar,
        PRRedCarIdle,
        PRRedOnFloor,
        PRRedToGreen,
        Run,
        Sad,
        Say,
        SayCycle,
        Walk
    }

    /// <summary>
    /// Used for CharacterAnimation; OnEnd compares the ending animation's name with these strings,
    /// so renaming a member changes which branch fires.
    /// </summary>
    public enum NamesAnimations
    {
        None,
        Check,
        HandWaveShort,
        Happy,
        Idle1,
        Idle2,
        PRCandy,
        PRCandyIdle,
        PRCandyIdle2,
        PRCandyIdle3,
        PRGreenCarIdle,
        PRGreenOnFloor,
        PRIdle,
        PRPlay,
        PRPlayStart,
        PRPlayToIdle,
        PRRedCar,
        PRRedCarIdle,
        PRRedOnFloor,
        PRRedToGreen,
        Run,
        Sad,
        Say,
        SayCycle,
        Walk
    }

    /// <summary>
    /// Marks the current step of the intro chain, which stopSound reads. Because phrase1 is the
    /// default value, a touch during the opening hp-3 line already sees phrase1 and jumps to
    /// phrase2.
    /// </summary>
    public enum NamesPhrase
    {
        phrase1,
        phrase2,
        phrase3,
        phrase4,
        phrase5,
        phrase6
    }

    /// <summary>
    /// Hippo's skeleton; in this scene all of Hippo's animations run on track 0.
    /// </summary>
    public SkeletonAnimation CharacterAnimationHippo;

    public SkeletonAnimation CharacterAnimation;
    public Transform finishRun;
    /// <summary>
    /// Copied from finishRun's x and y. DOMove takes a Vector3, so the implicit conversion moves
    /// the object to z = 0.
    /// </summary>
    public Vector2 playerpos;
    /// <summary>
    /// True only while the walk-in tween runs; while it is set, OnEnd restarts PRPlay each time it
    /// ends.
    /// </summary>
    public bool IsPeppeRun;

    /// <summary>
    /// Set by phrase5. From then on, a finished PRPlay restarts with a random sound unless
    /// IsWillCandy is set.
    /// </summary>
    public bool IsPeppePlay;
    /// <summary>
    /// Stream and sound keys for AudioController, passed with ToString(). getDji never picks dzi4;
    /// OnEnd plays dzi4 during the candy loop.
    /// </summary>
    public enum Dji
    {
        dzi1,
        dzi2,
        dzi3,
        dzi4,
        dzi5,
        dzi6
    }

    /// <summary>
    /// Set through WillCandy. When true, PRPlay ends into PRPlayToIdle and then the candy
    /// animations, not into another PRPlay.
    /// </summary>
    public bool IsWillCandy;
    public AudioClip phrasaHP_3, phrasaHP_4, phrasaHP_12;
    public GameObject Table, PlaceHolders;

    // Рандомный звук
    private int k;

    /// <summary>
    /// Fixed steps between random sounds. For example, 180 steps is 3.6 s at Unity's default fixed
    /// timestep of 0.02 s.
    /// </summary>
    public int timerPause = 180;
    /// <summary>
    /// Counts down to 0, one step per FixedUpdate; getDji gives a sound name only when it reaches
    /// 0.
    /// </summary>
    public int timer;

    public NamesPhrase NamePhrase;
    /// <summary>
    /// 0 until Hippo arrives, 1 while the intro can be skipped by touch, and 2 after phrase5. Only
    /// phrase5 sets 2, so repeated touches skip one step at a time through phrases 1 to 4.
    /// </summary>
    private int skip;

    private void Awake()
    {
        initSounds();
    }

    /// <summary>
    /// Resources.Load returns null for a missing path and the as-cast gives null for an asset that
    /// is not a clip, so a language folder without hp-3, hp-4 or hp-12 leaves that field null.
    /// </summary>
    private void initSounds()
    {
        phrasaHP_3 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/" + "hp-3") as AudioClip;
        phrasaHP_4 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/" + "hp-4") as AudioClip;
        phrasaHP_12 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/" + "hp-12") as AudioClip;

    }

    private void Start()
    {
        PlaygroundController.Instance.Album
            .GetComponent<PlayAnimationAlbum>()
            .ShowAlbum();

        StartCoroutine(HideAlbum());
    }

    /// <summary>
    /// Runs at the fixed timestep, so timer measures physics steps, not rendered frames.
    /// </summary>
    private void FixedUpdate()
    {
        if (timer > 0)
            timer--;
    }

    private IEnumerator HideAlbum()
    {
        yield return new WaitForSeconds(3f);

        PlaygroundController.Instance.Album.
            GetComponent<PlayAnimationAlbum>().
            HideAlbum();

        OnStart();
    }

    /// <summary>
    /// The callbacks are declared from last to first because each lambda uses the next one, and a
    /// local must be assigned before a lambda reads it. The chain runs phrase1, then phrase2 after
    /// 0.633 s, phrase3 after the hp-4 line, phrase4 after 1.2 s, and phrase5 after 2 s. Each call
    /// adds another OnEnd subscription to End.
    /// </summary>
    public void OnStart()
    {
        playerpos = new Vector2(finishRun.position.x, finishRun.position.y);
        // Final step. Setting skip to 2 ends touch skipping, and the end of PRGreenOnFloor leads
        // through PRPlayStart into the PRPlay loop that IsPeppePlay keeps going.
        TweenCallback phrase5 = () =>
        {
            NamePhrase = NamesPhrase.phrase5;
            skip = 2;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRGreenOnFloor.ToString(), false);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
            IsPeppePlay = true;
            PuzzlesController.Instance.ChangeShine();
        };
        // PRGreenCarIdle goes on track 1, layered over whatever track 0 is playing.
        TweenCallback phrase4 = () =>
        {
            NamePhrase = NamesPhrase.phrase4;
            AudioController.PlayStream(Dji.dzi3.ToString(), false, false);
            AudioController.PlayStream(Dji.dzi1.ToString(), false, false);
            CharacterAnimation.state.SetAnimation(1, NamesAnimations.PRGreenCarIdle.ToString(), false);
            DOVirtual.DelayedCall(2f, phrase5, false);
        };
        TweenCallback phrase3 = () =>
        {
            NamePhrase = NamesPhrase.phrase3;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRRedToGreen.ToString(), false);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
            DOVirtual.DelayedCall(1.2f, phrase4, false);
        };
        TweenCallback phrase2 = () =>
        {
            NamePhrase = NamesPhrase.phrase2;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRRedCarIdle.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);
            DOVirtual.DelayedCall(PuzzlesController.Instance.
              playSound(phrasaHP_4, false), phrase3, false);
        };

        // Also sends the table up through MoveTopPanelka; 0.633 s later Hippo starts the hp-4
        // line.
        TweenCallback phrase1 = () =>
        {
            NamePhrase = NamesPhrase.phrase1;
            AudioController.PlayStream(Dji.dzi3.ToString(), false, false);
            AudioController.PlayStream(Dji.dzi1.ToString(), false, false);
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRRedCar.ToString(), false);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
            DOVirtual.DelayedCall(0.633f, phrase2, false);
            MoveTopPanelka();
        };
        CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Walk.ToString(), true);
        CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRPlay.ToString(), false);
        // dzi1 plays as a stream for the whole walk and is stopped by the same key when the tween
        // completes.
        AudioController.PlayStream(Dji.dzi1.ToString(), true, false);
        IsPeppeRun = true;
        CharacterAnimation.state.End += OnEnd;

        // One-second move. Before it completes skip is 0, so touches do nothing; on arrival skip
        // becomes 1 and Hippo speaks hp-3 before phrase1 runs.
        transform.DOMove(playerpos, 1).OnComplete(() =>
        {
            skip = 1;
            IsPeppeRun = false;
            AudioController.StopStream(Dji.dzi1.ToString());
            StartCoroutine(XaXaDji());
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);
            DOVirtual.DelayedCall(PuzzlesController.Instance.
                playSound(phrasaHP_3, false), phrase1, false);
        });
    }

    /// <summary>
    /// Plays dzi2 once, three seconds after Hippo arrives, independent of the phrase chain.
    /// </summary>
    private IEnumerator XaXaDji()
    {
        yield return new WaitForSeconds(3);
        AudioController.PlayStream(Dji.dzi2.ToString(), false, false);
    }

    /// <summary>
    /// Returns a sound name at most once per timerPause fixed steps and restarts the countdown;
    /// otherwise returns string.Empty. The integer Random.Range excludes its upper bound, so k is 1
    /// to 5, mapped to dzi1, dzi2, dzi3, dzi5 and dzi6.
    /// </summary>
    public string getDji()
    {
        if (timer == 0)
        {
            timer = timerPause;
            k = Random.Range(1, 6);
            if (k == 1)
                return Dji.dzi1.ToString();
            if (k == 2)
                return Dji.dzi2.ToString();
            if (k == 3)
                return Dji.dzi3.ToString();
            if (k == 4)
                return Dji.dzi5.ToString();
            if (k == 5)
                return Dji.dzi6.ToString();
            return Dji.dzi1.ToString();
        }
	return string.Empty;
    }

    /// <summary>
    /// Called on every PRPlay repeat; the timer in getDji limits how often a real sound name is
    /// passed on.
    /// </summary>
    public void playRandonSound()
    {
        AudioController.PlaySound(getDji());
    }

    /// <summary>
    /// Picks CharacterAnimation's next animation from the name of the one ending. For example, with
    /// IsWillCandy true, PRPlay leads to PRPlayToIdle, then PRCandyIdle2 with hp-12, then
    /// PRCandyIdle repeating with dzi4. Once IsWillCandy is false, PRCandyIdle ends into
    /// PRPlayStart and then PRPlay.
    /// </summary>
    public void OnEnd(Spine.TrackEntry trackEntry)
    {
        // A PRPlay end that fails this test always passes the next one (IsWillCandy is true, or
        // neither flag is set so IsPeppeRun is false), so PRPlay leads either to itself or to
        // PRPlayToIdle.
        if (trackEntry.animation.name == NamesAnimations.PRPlay.ToString() && (IsPeppeRun || IsPeppePlay) && !IsWillCandy)
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRPlay.ToString(), false);

            playRandonSound();
        }
        else if (trackEntry.animation.name == NamesAnimations.PRPlay.ToString() && (!IsPeppeRun || IsWillCandy))
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRPlayToIdle.ToString(), false);
        }
        else if (trackEntry.animation.name == NamesAnimations.PRPlayToIdle.ToString())
        {
            if (IsWillCandy)
            {
                CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRCandyIdle2.ToString(), false);
                // hp-12 is played with an empty completion callback, so nothing is scheduled after
                // the line.
                TweenCallback empty = () =>
                {
                };
                DOVirtual.DelayedCall(PuzzlesController.Instance.
               playSound(phrasaHP_12, false), empty, false);
            }
            else
            {
                CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRIdle.ToString(), true);
            }
        }
        else if (trackEntry.animation.name == NamesAnimations.PRGreenOnFloor.ToString())
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRPlayStart.ToString(), false);
        }
        else if (trackEntry.animation.name == NamesAnimations.PRPlayStart.ToString())
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRPlay.ToString(), false);
        }
        else if (trackEntry.animation.name == NamesAnimations.PRCandyIdle2.ToString())
        {
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRCandyIdle.ToString(), false);
        }
        else if (trackEntry.animation.name == NamesAnimations.PRCandyIdle.ToString())
        {
            if (IsWillCandy)
            {
                AudioController.PlayStream(Dji.dzi4.ToString(), false, false);
                CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRCandyIdle.ToString(), false);
            }
            else
            {
                CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRPlayStart.ToString(), false);
            }
        }
    }

    /// <summary>
    /// Does nothing when Table is unassigned. Otherwise moves Table to world point (0, 4.25, 0.2)
    /// over one second, and activates PlaceHolders only when the move completes.
    /// </summary>
    public void MoveTopPanelka()
    {
        if (Table != null)
        {
            Table.transform.DOMove(new Vector3(0, 4.25f, 0.2f), 1).OnComplete(() =>
            {
                PlaceHolders.SetActive(true);
            });
        }
    }

    public void WillCandy(bool value)
    {
        IsWillCandy = value;
    }

    /// <summary>
    /// Hippo loops Say until the delay returned by playSound for aClip runs out, then goes back to
    /// Idle1.
    /// </summary>
    public override void Says(AudioClip aClip)
    {
        TweenCallback phrase1 = () =>
        {
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle1.ToString(), true);
        };
        CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Say.ToString(), true);

        DOVirtual.DelayedCall(PuzzlesController.Instance.
            playSound(aClip, true), phrase1, false);
    }


    /// <summary>
    /// The touch handler is attached only while the component is enabled, so a disabled or
    /// destroyed object receives no touches.
    /// </summary>
    private void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchDown;
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchDown;
    }

    private void OnTouchDown(Gesture gesture)
    {
        print("Skip to Touch");
        stopSound();

    }

    /// <summary>
    /// Acts only when skip is 1. Its copies of phrase2 to phrase5 match OnStart's, except that
    /// phrase4 plays no dzi sounds. DOTween.KillAll cancels the pending DelayedCall, so the old
    /// step never fires twice, and it also cancels any running Table move, which MoveTopPanelka
    /// then starts again.
    /// </summary>
    private void stopSound()
    {
        if (skip != 1)
        {
            return;
        }
        TweenCallback phrase5 = () =>
        {
            NamePhrase = NamesPhrase.phrase5;
            skip = 2;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRGreenOnFloor.ToString(), false);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
            IsPeppePlay = true;
            PuzzlesController.Instance.ChangeShine();
        };
        TweenCallback phrase4 = () =>
        {
            NamePhrase = NamesPhrase.phrase4;
            CharacterAnimation.state.SetAnimation(1, NamesAnimations.PRGreenCarIdle.ToString(), false);
            DOVirtual.DelayedCall(2f, phrase5, false);
        };
        TweenCallback phrase3 = () =>
        {
            NamePhrase = NamesPhrase.phrase3;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRRedToGreen.ToString(), false);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.Idle2.ToString(), true);
            DOVirtual.DelayedCall(1.2f, phrase4, false);
        };
        TweenCallback phrase2 = () =>
        {
            NamePhrase = NamesPhrase.phrase2;
            CharacterAnimation.state.SetAnimation(0, NamesAnimations.PRRedCarIdle.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimationsHippo.SayCycle.ToString(), true);
            DOVirtual.DelayedCall(PuzzlesController.Instance.
              playSound(phrasaHP_4, false), phrase3, false);
        };

        if (skip == 1)
        {
            DOTween.KillAll();
            PuzzlesController.Instance.stopSound();
        }
        MoveTopPanelka();
        // For example, a touch during the hp-4 line (NamePhrase is phrase2) starts phrase3 at
        // once. After phrase5, skip is 2, so the method returns before reaching this point.
        if (NamePhrase == NamesPhrase.phrase1)
        {
            DOVirtual.DelayedCall(0, phrase2, false);
        }
        else if (NamePhrase == NamesPhrase.phrase2)
        {
            DOVirtual.DelayedCall(0, phrase3, false);
        }
        else if (NamePhrase == NamesPhrase.phrase3)
        {
            DOVirtual.DelayedCall(0, phrase4, false);
        }
        else if (NamePhrase == NamesPhrase.phrase4)
        {
            DOVirtual.DelayedCall(0, phrase5, false);
        };


    }
}
