/*
 * Runs a scripted dialogue between the hippo and the cook. The hippo walks to the finishRun point,
 * then four language-specific clips play in turn (hippo, cook, hippo, cook), and each switches
 * both skeletons' looping track-1 animations. Each step waits for the float returned by playSound
 * before calling the next. The first step also shows the album and hides it four seconds later.
 * The last step sets both characters to idle, records the first run and loads the game menu.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using DG.Tweening;
using FenveFen;

public class PlayAnimationsHippo : MonoBehaviour
{
    /// <summary>
    /// Only the member names matter here: their ToString values are Spine animation names, so the
    /// two enums can give the same name different numbers.
    /// </summary>
    public enum NamesAnimationsHippo
    {
        None = 0,
        Check = 1,
        HandWaveShort = 2,
        Happy = 3,
        Idle1 = 4,
        Idle2 = 5,
        Idle3 = 6,
        IdleLong1 = 7,
        Run = 8,
        Sad = 9,
        Say = 10,
        SayCycle = 11,
        Walk = 12
    }

    public enum NamesAnimationsMama
    {
        None = 0,
        Check = 1,
        Cooking = 2,
        CookingEat = 3,
        CookingPepper = 4,
        CookingSalt = 5,
        HandWaveCycle = 6,
        HandWaveShort = 7,
        Idle1 = 8,
        Idle2 = 9,
        Idle3 = 10,
        Sad = 11,
        Say = 12,
        SayCycle = 13,
        Walk = 14
    }
    public SkeletonAnimation CharacterAnimationHippo;
    public SkeletonAnimation CharacterAnimation;

    public Transform finishRun;
    public Vector2 playerpos;

    public AudioClip phrasaHP_1;
    public AudioClip phrasaHP_2;
    public AudioClip phrasaMH_1;
    public AudioClip phrasaMH_2;

    GameObject go;

    void Awake()
    {
        InitSounds();
    }


    /// <summary>
    /// Loads the clips from a per-language folder, for example Sounds/Multilanguage/&lt;language
    /// name&gt;/hp-1, replacing any clips set in the Inspector. A missing or non-audio resource
    /// leaves the field null. Awake runs this so the clips are ready before Start.
    /// </summary>
    void InitSounds()
    {
        phrasaHP_1 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/hp-1") as AudioClip;
        phrasaHP_2 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/hp-2") as AudioClip;
        phrasaMH_1 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/mh-1") as AudioClip;
        phrasaMH_2 = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/mh-2") as AudioClip; ;
    }

    void Start()
    {
        print("deviceUniqueIdentifier: " + SystemInfo.deviceUniqueIdentifier);
        // The Vector2 drops finishRun's z, so the DOMove below ends at z = 0.
        playerpos = new Vector2(finishRun.position.x, finishRun.position.y);

        // The steps are declared last to first so that each lambda can capture the next step,
        // which is already assigned.
        TweenCallback phrase4 = () =>
        {
            CharacterAnimation.state.SetAnimation(1, NamesAnimationsMama.Idle1.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle1.ToString(), true);
            DataManager.SetFirstRun(true);
            SceneLoader.Instance.SwitchToScene(Scenes.GameMenu);
        };


        TweenCallback phrase3 = () =>
        {
            CharacterAnimation.state.SetAnimation(1, NamesAnimationsMama.SayCycle.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle2.ToString(), true);
            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaMH_2, false), phrase4);

        };

        TweenCallback phrase2 = () =>
        {
            CharacterAnimation.state.SetAnimation(1, NamesAnimationsMama.Idle1.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.SayCycle.ToString(), true);
            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaHP_2, false), phrase3);
        };


        TweenCallback phrase1 = () =>
        {
            ShowAlbum();
            StartCoroutine("HideAlbum");
            CharacterAnimation.state.SetAnimation(1, NamesAnimationsMama.SayCycle.ToString(), true);
            CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Idle2.ToString(), true);
            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaMH_1, false), phrase2);

        };



        CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.Walk.ToString(), true);
        CharacterAnimation.state.SetAnimation(1, NamesAnimationsMama.Cooking.ToString(), true);

        // Moves this component's own GameObject to the point over one second while the hippo plays
        // Walk. On arrival the hippo starts talking and the phrase chain begins.
        transform.DOMove(playerpos, 1f, false).OnComplete(() =>
        {
            CharacterAnimationHippo.state.SetAnimation(1, NamesAnimationsHippo.SayCycle.ToString(), true);
            DOVirtual.DelayedCall(PuzzlesController.Instance.playSound(phrasaHP_1, false), phrase1);
        });


    }

    private void ShowAlbum()
    {
        go = PlaygroundController.Instance.Album;
        PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().ShowAlbum();
    }


    /// <summary>
    /// Runs four seconds after ShowAlbum starts it and hides the album only if ShowAlbum has set
    /// go.
    /// </summary>
    private IEnumerator HideAlbum()
    {
        yield return new WaitForSeconds(4f);

        if (go != null)
        {
            PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>().HideAlbum();
        }
    }
}
