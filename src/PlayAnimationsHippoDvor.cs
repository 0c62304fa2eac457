/*
 * Stages the yard scene: the album shows for four seconds and hides, and one second later Hippo
 * walks to finishRun and speaks the hp-72 line. Hippo then idles while the puzzle shine changes
 * and the table moves up. skip controls touch skipping: a touch while the line plays (skip is 1)
 * kills all tweens, stops the sound and runs the closing step at once. Hippo's animations here all
 * use track 1.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using UnityEngine;

/// <summary>
/// Анимации Хипо - Двор
/// </summary>
public class PlayAnimationsHippoDvor : PlayAnimationBase
{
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
    public AudioClip phrasa1;
    public GameObject Table, PlaceHolders;
    public NamesPhrase NamePhrase;
    /// <summary>
    /// 0 before Hippo arrives, 1 during the hp-72 line, and 2 after the closing step; stopSound
    /// acts only at 1.
    /// </summary>
    private int skip;

    private void Awake()
    {
        initSounds();
    }

    private void initSounds()
    {
        // Resources.Load returns null for a missing path, so a language without hp-72 leaves
        // phrasa1 null.
        phrasa1 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/" + "hp-72") as AudioClip;
    }

    private void Start()
    {
        PlaygroundController.Instance.Album
            .GetComponent<PlayAnimationAlbum>()
            .ShowAlbum();

        StartCoroutine(HideAlbum());
    }

    /// <summary>
    /// Waits 4 s with the album shown, hides it, then waits 1 s more before the walk-in.
    /// </summary>
    private IEnumerator HideAlbum()
    {
        yield return new WaitForSeconds(4f);
        PlaygroundController.Instance.Album.
         GetComponent<PlayAnimationAlbum>().
         HideAlbum();

        yield return new WaitForSeconds(1);
        OnStart();

    }

    private void OnStart()
    {
        playerpos = new Vector2(finishRun.position.x, finishRun.position.y);
        // Closing step, run after the delay that playSound returns for hp-72. It ends skipping,
        // idles Hippo, changes the shine and sends the table up.
        TweenCallback phrase1 = () =>
        {
            skip = 2;
            CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle1.ToString(), true);
            PuzzlesController.Instance.ChangeShine();
            MoveTopPanelka();
        };
        CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Walk.ToString(), true);

        // playerpos converts to a Vector3 with z = 0 for DOMove; skip becomes 1 only on arrival,
        // so touches during the walk are ignored.
        transform.DOMove(playerpos, 1).OnComplete(() =>
        {
            skip = 1;
            CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Say.ToString(), true);
            DOVirtual.DelayedCall(PuzzlesController.Instance.
              playSound(phrasa1, false), phrase1, false);
        });

    }

    /// <summary>
    /// Does nothing without a Table; otherwise PlaceHolders activates only after the one-second
    /// move to (0, 4.25, 0.2) completes.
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


    public override void Says(AudioClip aClip)
    {
        TweenCallback phrase1 = () =>
        {
            CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle1.ToString(), true);
        };
        CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Say.ToString(), true);

        DOVirtual.DelayedCall(PuzzlesController.Instance.
            playSound(aClip, true), phrase1, false);
    }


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
    /// KillAll also cancels the pending DelayedCall to the closing step, so that step runs once.
    /// This copy idles Hippo with Idle2 instead of Idle1.
    /// </summary>
    private void stopSound()
    {
        if (skip != 1)
        {
            return;
        }
        TweenCallback phrase1 = () =>
        {
            skip = 2;
            NamePhrase = NamesPhrase.phrase1;
            CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle2.ToString(), true);
            PuzzlesController.Instance.ChangeShine();
            MoveTopPanelka();
        };
        if (skip == 1)
        {
            DOTween.KillAll();
            PuzzlesController.Instance.stopSound();
        }
        if (NamePhrase == NamesPhrase.phrase1)
        {
            DOVirtual.DelayedCall(0, phrase1, false);
        };
    }
}
