using UnityEngine;

/// <summary>
/// Plays an object in and out: a scale up from zero where it has mT_Scale, else a move between its points
/// </summary>
public class LeTweensBase : MonoBehaviour
{
    public TweenScale mT_Scale;
    public TweenPosition mT_Position;

    /// <summary>
    /// The points it moves between, the first being where it starts hidden
    /// </summary>
    public Vector3[] PositionsPoins;

    public void OnEnter()
    {
        // A move takes its ends from PositionsPoins on every entry, so changed points apply next
        // time.
        if (mT_Scale == null)
        {
            mT_Position.from = PositionsPoins[0];
            mT_Position.to = PositionsPoins[1];
        }
        PlayIn(Tween);
    }

    public void OnExit()
    {
        Tween.PlayReverse();
    }

    /// <summary>
    /// Plays the scale once more
    /// </summary>
    public void LeTween()
    {
        PlayIn(mT_Scale);
    }

    UITweener Tween
    {
        get { return mT_Scale != null ? mT_Scale : mT_Position; }
    }

    static void PlayIn(UITweener tween)
    {
        // After a reverse play the tween resumes forward from where it stands instead of jumping
        // to its start.
        if (!tween.playedReverse)
            tween.ResetToBeginning();
        tween.PlayForward();
    }
}
