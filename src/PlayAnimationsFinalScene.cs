/*
 * Plays the closing scene: it stops streamed audio, starts background music and starts each of
 * seven Spine characters on its own one-shot animation on track 0. All skeletons send their events
 * to one shared handler. That handler plays sounds, changes the raccoon's drawing order, or on the
 * cheese event waits for a sound and then calls Flashlight. Flashlight fades a white overlay,
 * shows the photo and one second later loads the game menu.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;
using DG.Tweening;
using FenveFen;

public class PlayAnimationsFinalScene : MonoBehaviour
{
    /// <summary>
    /// Each member's ToString is the Spine animation name passed to SetAnimation and checked in
    /// OnEnd, so renaming a member breaks the lookup.
    /// </summary>
    public enum NamesAnimations
    {
	    CatAnimation = 0,
        DogAnimation = 1,
        HippoAnimation = 2,
        TeacherAnimation = 3,
        GiraffeAnimation = 4,
        PandaAnimation = 5,
        RaccoonAnimation = 6,
        Idle = 7
    }

    public SkeletonAnimation CharacterAnimationCat;
    public SkeletonAnimation CharacterAnimationDog;
    public SkeletonAnimation CharacterAnimationHippo;
    public SkeletonAnimation CharacterAnimationTeacher;
	public SkeletonAnimation CharacterAnimationGirafaBoy;
    public SkeletonAnimation CharacterAnimationPanda;
    public SkeletonAnimation CharacterAnimationRacconBoy;

    [SerializeField]
    private SpriteRenderer m_Flashlight;
    public GameObject foto;


    /// <summary>
    /// SpineEvent lets these strings be picked from the skeleton's event names in the Inspector.
    /// HandleEvent compares them with each fired event's name, so the Inspector value decides what
    /// matches, not the default here.
    /// </summary>
    [SpineEvent]
    public string CheeseEvent = "CheeseEvent";
    [SpineEvent]
    public string HoorayEvent = "HoorayEvent";
    [SpineEvent]
    public string WhistleEvent = "WhistleEvent";
    [SpineEvent]
    public string Saying1Event = "Saying1Event";
    [SpineEvent]
    public string Saying2Event = "Saying2Event";
    [SpineEvent]
    public string FirstOrder = "FirstOrder";
    [SpineEvent]
    public string SecondOrder = "SecondOrder";
    [SpineEvent]
    public string Applause = "Applause1";

    private string BackMusic = "GameBackground";

    void Start()
    {
        AudioController.StopStreams2();
        AudioController.PlayMusic(BackMusic);

        // Each block runs only for an assigned skeleton: it starts that character's one-shot
        // animation on track 0 and routes its Spine events to HandleEvent.
        if (CharacterAnimationCat)
        {
            CharacterAnimationCat.state.SetAnimation(0, NamesAnimations.CatAnimation.ToString(), false);
            CharacterAnimationCat.state.Event += HandleEvent;
        }

        if (CharacterAnimationDog)
        {
            CharacterAnimationDog.state.SetAnimation(0, NamesAnimations.DogAnimation.ToString(), false);
            CharacterAnimationDog.state.Event += HandleEvent;
        }

        if (CharacterAnimationHippo)
        {
            CharacterAnimationHippo.state.SetAnimation(0, NamesAnimations.HippoAnimation.ToString(), false);
            CharacterAnimationHippo.state.Event += HandleEvent;
        }

        if (CharacterAnimationTeacher)
        {
            CharacterAnimationTeacher.state.SetAnimation(0, NamesAnimations.TeacherAnimation.ToString(), false);
            CharacterAnimationTeacher.state.Event += HandleEvent;
            // Only the teacher gets an End listener, so OnEnd hears just the teacher's tracks.
            CharacterAnimationTeacher.state.End += OnEnd;
        }

		if (CharacterAnimationGirafaBoy)
		{
		    CharacterAnimationGirafaBoy.state.SetAnimation(0,NamesAnimations.GiraffeAnimation.ToString(),false);
            CharacterAnimationGirafaBoy.state.Event += HandleEvent;
        }

        if (CharacterAnimationPanda)
        {
            CharacterAnimationPanda.state.SetAnimation(0, NamesAnimations.PandaAnimation.ToString(), false);
            CharacterAnimationPanda.state.Event += HandleEvent;
        }

        if (CharacterAnimationRacconBoy)
        {
            CharacterAnimationRacconBoy.state.SetAnimation(0, NamesAnimations.RaccoonAnimation.ToString(), false);
            CharacterAnimationRacconBoy.state.Event += HandleEvent;
        }


        CharacterAnimationCat.state.SetAnimation(0, NamesAnimations.CatAnimation.ToString(), false);
        CharacterAnimationDog.state.SetAnimation(0, NamesAnimations.DogAnimation.ToString(), false);
        CharacterAnimationHippo.state.SetAnimation(0, NamesAnimations.HippoAnimation.ToString(), false);
        CharacterAnimationTeacher.state.SetAnimation(0, NamesAnimations.TeacherAnimation.ToString(), false);
        CharacterAnimationGirafaBoy.state.SetAnimation(0, NamesAnimations.GiraffeAnimation.ToString(), false);
        CharacterAnimationPanda.state.SetAnimation(0, NamesAnimations.PandaAnimation.ToString(), false);
        CharacterAnimationRacconBoy.state.SetAnimation(0, NamesAnimations.RaccoonAnimation.ToString(), false);
    }

    /// <summary>
    /// Makes the overlay opaque white, then fades its alpha to zero over 0.6 seconds. Only when
    /// that tween finishes does the photo appear and the one-second wait before the menu begin.
    /// </summary>
    public void Flashlight()
    {
        m_Flashlight.color = Color.white;
        m_Flashlight.DOColor(new Color(1, 1, 1, 0), 0.6f).OnComplete(() =>
        {
            ActiveFoto();
            StartCoroutine(SwitchScene());
        });
    }

    private IEnumerator SwitchScene()
    {
        yield return new WaitForSeconds(1f);
        SceneLoader.Instance.SwitchToScene(Scenes.GameMenu);
    }

    public void ActiveFoto()
    {
        foto.SetActive(true);
    }

    /// <summary>
    /// Every skeleton's Event calls this handler. The else-if chain acts only on the first field
    /// that matches the event name, so if two fields hold the same name, the later one is never
    /// reached.
    /// </summary>
    void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        TweenCallback flash = Flashlight;

        // Hooray plays its sound only when it fires from an entry whose animation is CatAnimation.
        // The same event from any other character falls through to the remaining checks.
        if (e.Data.Name == this.HoorayEvent && entry.animation.name == "CatAnimation")
        {
            AudioController.PlaySound("hp-93");
        }
        else if (e.Data.Name == this.CheeseEvent)
        {
            // The value PlaySound returns is the delay in seconds before Flashlight runs. For
            // example, if it returns 2, the flash starts at 2 s, the photo appears at 2.6 s and
            // the menu loads at 3.6 s.
            DOVirtual.DelayedCall(AudioController.PlaySound("kf-2"), flash);
        }
        else if(e.Data.Name == this.WhistleEvent)
        {
            AudioController.PlaySound("ovation_1_4s");
        }
        else if (e.Data.Name == this.Saying1Event)
        {
            AudioController.PlaySound("tc-1");
        }
        else if (e.Data.Name == this.Saying2Event)
        {
            AudioController.PlaySound("tc-2");
        }
        else if (e.Data.Name == this.FirstOrder)
        {
            // A drawing order of 3 or 6 puts the raccoon behind or in front of renderers on the
            // same sorting layer whose orders lie between the two.
            CharacterAnimationRacconBoy.gameObject.GetComponent<MeshRenderer>().sortingOrder = 3;
        }
        else if (e.Data.Name == this.SecondOrder)
        {
            CharacterAnimationRacconBoy.gameObject.GetComponent<MeshRenderer>().sortingOrder = 6;
        }
        else if (e.Data.Name == this.Applause)
        {
            AudioController.PlaySound("applause_1s");
        }

    }

    void OnEnd(TrackEntry trackEntry)
    {
        if (trackEntry.animation.name == NamesAnimations.CatAnimation.ToString() ||
            trackEntry.animation.name == NamesAnimations.DogAnimation.ToString() ||
            trackEntry.animation.name == NamesAnimations.HippoAnimation.ToString() ||
            trackEntry.animation.name == NamesAnimations.PandaAnimation.ToString() ||
            trackEntry.animation.name == NamesAnimations.RaccoonAnimation.ToString() ||
            trackEntry.animation.name == NamesAnimations.TeacherAnimation.ToString() ||
            trackEntry.animation.name == NamesAnimations.GiraffeAnimation.ToString())
        {
            
            print("OnEnd");
        }
    }


    /// <summary>
    /// Shows the photo and starts SwitchScene by name, without the overlay fade that Flashlight
    /// runs first.
    /// </summary>
    void fm()
    {
        ActiveFoto();
        StartCoroutine("SwitchScene");
       
    }
}
