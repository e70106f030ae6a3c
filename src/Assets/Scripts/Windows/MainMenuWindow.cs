/*
 * Drives the main menu. Each entry resets the logo and buttons, shows the splash screen and runs a
 * coroutine that brings in the logo, three buttons and the remove-ads panel one after another,
 * then arms the play button's press scale. The navigation buttons act only once
 * GameManager.HasFinishedLoading is set. PlayGame resets the world on every run except the first.
 */
using UnityEngine;
using System.Collections;

public class MainMenuWindow : WindowBase
{
    public GameObject SplashScreenGO;

    public LeTweensBase LogoTween;
    public SwapButton PlayButton;

    public LeTweensBase[] ButtonsLeTween;

    public TweenPosition RemoveAdsTween;
    /// <summary>
    /// Finish callback created once in OnEnter and reused, so EndTween can remove that same
    /// instance.
    /// </summary>
    private EventDelegate del;

    /// <summary>
    /// Stays true until the first OnEnter creates del.
    /// </summary>
    private bool oneShoot = true;

    /// <summary>
    /// The world is still fresh before the first run, so PlayGame skips the reset then.
    /// </summary>
    private bool firstRun = true;

    /// <summary>
    /// The first button is the play button. It is scaled to zero and its press tweening stays off
    /// until Tweens ends, while the other buttons return to the first point in their
    /// PositionsPoins.
    /// </summary>
    public void ResetAll()
    {
        LogoTween.transform.localScale = Vector3.zero;
        short k = 0;
        foreach(LeTweensBase tween in ButtonsLeTween)
        {
            if(k == 0)
            {
                PlayButton.CanTween = false;
                tween.transform.localScale = Vector3.zero;
            }            
            else
                tween.transform.position = tween.PositionsPoins[0];
            k++;
        }

        RemoveAdsTween.transform.position = RemoveAdsTween.from;
    }
    #region Initializers
    /// <summary>
    /// Instantiates the window
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
    }
    #endregion

    #region Callbacks
    /// <summary>
    /// Resets the menu and plays the logo and buttons animations
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        ResetAll();

        SplashScreenGO.SetActive(true);

        if (oneShoot)
            del = new EventDelegate(ButtonsLeTween[0], "LeTween");

        oneShoot = false;
        // Each entry registers del on the first button's scale tween, so that button's "LeTween"
        // method runs when the scale finishes.
        ButtonsLeTween[0].mT_Scale.AddOnFinished(del);
        StartCoroutine("Tweens");
    }


    /// <summary>
    /// Stages are separated by delays of 0.4, 0.3, 0.3 and 0.2 s. ButtonsLeTween needs at least
    /// three entries.
    /// </summary>
    private IEnumerator Tweens()
    {
        LogoTween.OnEnter();

        yield return new WaitForSeconds(0.4f);

        ButtonsLeTween[0].OnEnter();

        yield return new WaitForSeconds(0.3f);

        ButtonsLeTween[1].OnEnter();

        yield return new WaitForSeconds(0.3f);

        ButtonsLeTween[2].OnEnter();

        yield return new WaitForSeconds(0.2f);

        if (!RemoveAdsTween.playedReverse)
        {
            RemoveAdsTween.ResetToBeginning();
        }
        RemoveAdsTween.PlayForward();

        // The play button's press scale runs from its current scale down to 85 %.
        PlayButton.myTweener.from = PlayButton.transform.localScale;
        PlayButton.myTweener.to = Vector3.one*0.85f;
        if (!PlayButton.myTweener.playedReverse)
        {
            PlayButton.myTweener.ResetToBeginning();
        }

        PlayButton.CanTween = true;
    }

    public void EndTween()
    {
        ButtonsLeTween[0].mT_Scale.RemoveOnFinished(del);
    }


    /// <summary>
    /// Hides the splash screen
    /// </summary>
    public override void OnExit()
    {
        SplashScreenGO.SetActive(false);
        base.OnExit();
    }

    public override void Close()
    {
        base.Close();
    }
    #endregion

    #region Show another windows

    /// <summary>
    /// Load the game character Selection screen
    /// </summary>
    public void OpenCharSelection()
    {
        if (GameManager.HasFinishedLoading)
        {
            Singleton<WindowManager>.GetInstance().ShowWindow(WINDOWSTYPES.SHOP);
            Close();
        }
    }

    /// <summary>
    /// Load the options window and shows it on top
    /// </summary>
    public void OpenOptions()
    {
        if (GameManager.HasFinishedLoading)
        {
            Singleton<WindowManager>.GetInstance().ShowWindow(WINDOWSTYPES.OPTIONS);
        }
    }

    /// <summary>
    /// Run the game after hiding all de windows
    /// </summary>
    public void PlayGame()
    {
        if (GameManager.HasFinishedLoading)
        {

            // Later runs despawn the pools and reset the world first, as Replay does in the
            // game-over window.
            if (!firstRun)
            {
                Singleton<EntityManager>.GetInstance().DespawnAllPools();
                Singleton<IngameManager>.GetInstance().ResetWorld();
            }
            firstRun = false;
            Singleton<IngameManager>.GetInstance().Initialize(false);
            Close();
        }
    }
    #endregion
}
