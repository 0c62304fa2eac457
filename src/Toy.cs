/*
 * Pairs a draggable piece on the table (ToyScript) with its target outline on screen
 * (ToyShadowScript) and decides whether a drop lands close enough. Init loads language-specific
 * clips, parents both parts and gives them the same index. The IsOverShadow checks test the
 * piece's position against a box around a target, vibrating and returning true on a hit. MarkAsWin
 * then snaps the piece into the outline, speaks the show phrase and either hands off to a dialog
 * or marks the toy done. The Hint coroutine speaks the help phrase after timeHelp seconds unless
 * MarkAsWin stops it first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Toy : MonoBehaviour {

    public bool Marked;
    [Header("Copiya is?")]
    public bool MarkedCopy;
    [Header("Hotovuy dja peremishchennya")]
    public bool isNotReady;
    [Header("Chu e dialog dja peremishchennya")]
    public bool isDialog;
    public PlayAnimationsHippoMajak playMajak;
    [Header("")]
    public ToyScript ToyOnTable;
    public ToyShadowScript ToyOnScreen;
    public SpriteRenderer Light;
    public SpriteRenderer LightParent;
    [Header("Zvyku")]
    public AudioClip phraseShow;
    public AudioClip phraseHelp;
    public AudioClip phraseHelpIsNotReady;

    /// <summary>
    /// Set by ShineToy for two seconds; while true, FixedUpdate returns at once.
    /// </summary>
    private bool fixedUpdateStoped;

    [Header("Chas pislja jakok bude ozvychena dopomoga")]
    public float timeHelp = 15f;

    /// <summary>
    /// Replaces each assigned clip with the clip of the same name from the current language's
    /// Resources folder; a field left null stays null, and a name not found there leaves the field
    /// null.
    /// </summary>
    void initSounds()
    {
        if (phraseShow != null)
        {
            phraseShow = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/" + phraseShow.name.ToString()) as AudioClip;
        }
        if (phraseHelp != null)
        {
            phraseHelp = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/" + phraseHelp.name.ToString()) as AudioClip;
        }
        if (phraseHelpIsNotReady != null)
        {
            phraseHelpIsNotReady = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/" + phraseHelpIsNotReady.name.ToString()) as AudioClip;
        }
    }

    /// <summary>
    /// Both parts get the same Index, so the piece and its outline report the same number. A
    /// ClickToDrop on LightParent or any of its ancestors is switched off.
    /// </summary>
    public void Init(Transform TableParrent, Transform ToysParrent, int Index)
    {
        initSounds();
        ToyOnTable.SetPosition(TableParrent, Index);
        ToyOnScreen.SetPosition(ToysParrent, Index);
        ToyOnTable.SetIndex(Index);
        ToyOnScreen.SetIndex(Index);
        if (LightParent != null && LightParent.gameObject.GetComponentInParent<ClickToDrop>() != null)
        {
            LightParent.gameObject.GetComponentInParent<ClickToDrop>().enabled = false;
        }
    }

    public bool IsMarked()
    {
        return Marked;
    }

    public bool IsMarkedCopy()
    {
        return MarkedCopy;
    }

    /// <summary>
    /// Color is a struct, so a copy is edited and written back; only alpha changes, to fully
    /// opaque.
    /// </summary>
    void ShineToy()
    {
        print("ShineToy");
        fixedUpdateStoped = true;
        Color temp = Light.color;
        temp.a = 1f;
        Light.color = temp;
        StartCoroutine(SetFixedUpdateStoped());
    }

    IEnumerator SetFixedUpdateStoped()
    {
        yield return new WaitForSeconds(2f);
        fixedUpdateStoped = false;
    }

    /// <summary>
    /// Shading falls from 1 at a tenth of the outline's width to 0 at half its width, e.g. width 2
    /// gives radius 1 and shift 0.2, so a distance of 0.5 yields (1 - 0.5) / (1 - 0.2) = 0.625.
    /// </summary>
    void FixedUpdate()
    {
        if (fixedUpdateStoped) return;
        Vector3 ToyOnTablePos = ToyOnTable.GetPosition();
        Vector3 ToyOnScreenPos = ToyOnScreen.GetPosition();
        Vector2 ToyOnScreenSize = ToyOnScreen.GetSize();

        float radius = ToyOnScreenSize.x * 0.5f;
        float valueOfShift = ToyOnScreenSize.x * 0.1f;

        float distance = Vector2.Distance(ToyOnTablePos, ToyOnScreenPos);
        float valueOfshading = (radius - distance) / (radius - valueOfShift);
    }

    /// <summary>
    /// The hit box reaches 1.5 outline sizes to each side of the outline's centre, with strict
    /// bounds: with the outline at (0,0) and size (1,1), a piece at (1.4, -1.2) hits while (1.5, 0)
    /// misses.
    /// </summary>
    public bool IsOverShadow()
    {
        Vector3 ToyOnTablePos = ToyOnTable.GetPosition();
        Vector3 ToyOnScreenPos = ToyOnScreen.GetPosition();
        Vector2 ToyOnScreenSize = ToyOnScreen.GetSize();

        Vector2 radX = new Vector2(ToyOnScreenPos.x - ToyOnScreenSize.x * 1.5f, ToyOnScreenPos.x + ToyOnScreenSize.x * 1.5f);
        Vector2 radY = new Vector2(ToyOnScreenPos.y - ToyOnScreenSize.y * 1.5f, ToyOnScreenPos.y + ToyOnScreenSize.y * 1.5f);

        if ((ToyOnTablePos.x < radX.y) && (ToyOnTablePos.x > radX.x) && (ToyOnTablePos.y > radY.x) && (ToyOnTablePos.y < radY.y))
        {
            Vibration.Vibrate(30L);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The target centre is fixed at (4,-4,0) instead of the outline's position, and the box
    /// reaches 5.5 sizes upward but only 1.5 downward; on a hit HippoScript also says the "hp-13"
    /// clip for the current language.
    /// </summary>
    public bool IsOverShadowInHippo()
    {
        print("IsOverShadowInHippo");
        Vector3 ToyOnTablePos = ToyOnTable.GetPosition();
        Vector3 ToyOnScreenPos = new Vector3(4f, -4f, 0f);
        Vector2 ToyOnScreenSize = ToyOnScreen.GetSize();

        Vector2 radX = new Vector2(ToyOnScreenPos.x - ToyOnScreenSize.x * 1.5f, ToyOnScreenPos.x + ToyOnScreenSize.x * 1.5f);
        Vector2 radY = new Vector2(ToyOnScreenPos.y - ToyOnScreenSize.y * 1.5f, ToyOnScreenPos.y + ToyOnScreenSize.y * 5.5f);

        if ((ToyOnTablePos.x < radX.y) && (ToyOnTablePos.x > radX.x) && (ToyOnTablePos.y > radY.x) && (ToyOnTablePos.y < radY.y))
        {
            Vibration.Vibrate(30L);
            AudioClip Phrase = (AudioClip)Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/hp-13");
            PuzzlesController.Instance.HippoScript.Says(Phrase);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same asymmetric box as the hippo check, but centred on PlaygroundController's position for
    /// value; a hit also calls SetSprite(value) and plays the "knopka 1-2-3" stream.
    /// </summary>
    public bool IsOverShadowInAlbum(int value)
    {
        Vector3 ToyOnTablePos = ToyOnTable.GetPosition();
        Vector3 ToyOnScreenPos = PlaygroundController.Instance.GetPosition(value);
        Vector2 ToyOnScreenSize = ToyOnScreen.GetSize();

        Vector2 radX = new Vector2(ToyOnScreenPos.x - ToyOnScreenSize.x * 1.5f, ToyOnScreenPos.x + ToyOnScreenSize.x * 1.5f);
        Vector2 radY = new Vector2(ToyOnScreenPos.y - ToyOnScreenSize.y * 1.5f, ToyOnScreenPos.y + ToyOnScreenSize.y * 5.5f);

        if ((ToyOnTablePos.x < radX.y) && (ToyOnTablePos.x > radX.x) && (ToyOnTablePos.y > radY.x) && (ToyOnTablePos.y < radY.y))
        {
            Vibration.Vibrate(30L);
            PlaygroundController.Instance.SetSprite(value);
            AudioController.PlayStream("knopka 1-2-3", false, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the outline's position, not the piece's.
    /// </summary>
    public Vector3 GetPos()
    {
        return ToyOnScreen.GetPosition();
    }

    /// <summary>
    /// Tweens the piece back to its parent's local origin over one second.
    /// </summary>
    public void ReturnToTable(Transform placehldr)
    {
        ToyOnTable.SwimBackOnTable(Vector3.one * 1.0f, 1.0f);
    }

    public void MarkAsWin(bool soundsPlay = true)
    {
        // StopCoroutine by name only stops coroutines started by name, which is how
        // StartCorutineSoundHelp starts Hint.
        StopCoroutine("Hint");
        // SetWinPosition reparents the piece under the outline and sets its winner flag, so later
        // touches on it are ignored.
        ToyOnTable.SetWinPosition(ToyOnScreen.gameObject.transform, 0.0f);
        if (phraseShow != null && !isNotReady && soundsPlay)
        {
            PuzzlesController.Instance.HippoScript.Says(phraseShow);
        }
        // The first win on a dialog toy hands control to playMajak.Dialog and leaves Marked false
        // and Light on; only a non-dialog or already-marked toy is marked here.
        if (isDialog && !Marked)
        {
            playMajak.Dialog(this);
        }
        else
        {
            Marked = true;
            Light.gameObject.SetActive(false);
            // rotation.z is a quaternion component, not an angle; any nonzero value resets the
            // piece to no rotation.
            if (ToyOnTable.transform.rotation.z != 0)
            {
                ToyOnTable.transform.rotation = Quaternion.identity;
            }

        }
        // Runs in both branches, playing "Close" on a PlayAnimation found on LightParent or its
        // ancestors.
        if (LightParent != null && LightParent.gameObject.GetComponentInParent<PlayAnimation>() != null)
        {
            LightParent.gameObject.GetComponentInParent<PlayAnimation>().PlayAnimClose("Close");
        }
    }

    public void MarkAsCopy()
    {
        MarkedCopy = true;
    }

    /// <summary>
    /// A short win bounce of the toy on the table, after delay seconds.
    /// </summary>
    public void WinAnim(float duration, float delay)
    {
        // One vibration with elasticity 1 gives a single swell of 0.2 and back.
        ToyOnTable.transform.DOPunchScale(Vector3.one * 0.2f, duration, 1, 1f).SetDelay(delay);
    }

    public void hideToyOnTable()
    {
        ToyOnTable.gameObject.SetActive(false);
    }

    public void StartCorutineSoundHelp()
    {
        StartCoroutine("Hint");
    }

    /// <summary>
    /// Waits timeHelp seconds, 15 by default, then has HippoScript say phraseHelp.
    /// </summary>
    public IEnumerator Hint()
    {
        yield return new WaitForSeconds(timeHelp);
        PuzzlesController.Instance.HippoScript.Says(phraseHelp);
    }
}
