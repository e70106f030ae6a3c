/*
 * Runs the options overlay. Initialize turns viewport points into local start and end positions
 * for the sliding back button and the button group. OnEnter fades in the background, slides both
 * in and shows the music and sound icons from GameManager's flags. StartHiding plays everything in
 * reverse and registers CloseDel so the window closes when the button group finishes; OnExit
 * removes that callback so the next forward play does not close the window. The toggle methods
 * flip a setting in GameManager and show the state it returns.
 */
using UnityEngine;

/// <summary>
/// Logic for the options Window
/// </summary>
public class OptionsWindow : WindowBase
{
    public TweenPosition BackButtonTween;
    public TweenPosition AllButtonsTween;
    public TweenColor BlackBg;
    public UISprite MusicButton;
    public UISprite SoundsButton;

    public UIButton Music;
    public UIButton Sound;

    EventDelegate CloseDel;


    public override void Initialize()
    {
        base.Initialize();
        // Kept as a field so the same delegate can be added in StartHiding and removed in OnExit.
        CloseDel = new EventDelegate(this, "Close");
        // Viewport x -0.15 is just past the left edge and 0.15 is inside it, both at 85 % height.
        // Each point is applied as a world position and read back as the localPosition the tween
        // uses, which leaves the button at the hidden point.
        Vector3 pos = UICamera.mainCamera.ViewportToWorldPoint(new Vector3(-0.15f, 0.85f));
        Vector3 shownPos = UICamera.mainCamera.ViewportToWorldPoint(new Vector3(0.15f, 0.85f));
        BackButtonTween.transform.position = shownPos;
        BackButtonTween.to = BackButtonTween.transform.localPosition;
        BackButtonTween.transform.position = pos;
        BackButtonTween.from = BackButtonTween.transform.localPosition;
        // The button group starts half a screen above the top; its end position is not set here.
        pos = UICamera.mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 1.5f));
        AllButtonsTween.transform.position = pos;
        AllButtonsTween.from = AllButtonsTween.transform.localPosition;
    }

    #region Callbacks
    public override void OnEnter()
    {
        base.OnEnter();

        if (!BlackBg.playedReverse)
        {
            BlackBg.ResetToBeginning();
        }
        BlackBg.PlayForward();

        if (!BackButtonTween.playedReverse)
        {
            BackButtonTween.ResetToBeginning();
        }
        BackButtonTween.PlayForward();

        if (!AllButtonsTween.playedReverse)
        {
            AllButtonsTween.ResetToBeginning();
        }
        AllButtonsTween.PlayForward();


        // The sprite name and the button's normal and pressed sprites are set together, so the
        // icon keeps its state while pressed.
        if (Singleton<GameManager>.GetInstance().mB_Music)
        {
            Debug.Log("Music On");
            MusicButton.spriteName = "music_on";
            Music.normalSprite = "music_on";
            Music.pressedSprite = "music_on";
        }
        else
        {

            MusicButton.spriteName = "music_off";
            Music.normalSprite = "music_off";
            Music.pressedSprite = "music_off";
        }
        if (Singleton<GameManager>.GetInstance().mB_Sounds)
        {
            Debug.Log("Sound On");
            SoundsButton.spriteName = "sound_on";
            Sound.normalSprite = "sound_on";
            Sound.pressedSprite = "sound_on";
        }
        else
        {
            SoundsButton.spriteName = "sound_off";
            Sound.normalSprite = "sound_off";
            Sound.pressedSprite = "sound_off";
        }


    }

    public override void OnExit()
    {
        AllButtonsTween.RemoveOnFinished(CloseDel);
    }

    public override void Close()
    {
        base.Close();
    }

    public void StartHiding()
    {

        BlackBg.PlayReverse();

        BackButtonTween.PlayReverse();

        AllButtonsTween.AddOnFinished(CloseDel);
        AllButtonsTween.PlayReverse();
    }

    public void TurnMusic()
    {
        string text = "off";
        // The return value of GameManager.TurnMusic picks the icon: true gives "music_on" and
        // false gives "music_off".
        if(Singleton<GameManager>.GetInstance().TurnMusic())
        {
            text = "on";
        }

        
        string s = "music_" + text;
        MusicButton.spriteName = s;
        Music.normalSprite = s;
        Music.pressedSprite = s;

    }

    public void TurnSounds()
    {
        string text = "off";
        // The same as TurnMusic, but for sounds: a true return from TurnSounds gives "sound_on".
        if (Singleton<GameManager>.GetInstance().TurnSounds())
        {
            text = "on";
        }


        string s = "sound_" + text;

        SoundsButton.spriteName = s;

        Sound.normalSprite = s;
        Sound.pressedSprite = s;


    }
    #endregion
}
