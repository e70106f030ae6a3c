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
        if (mT_Scale != null)
        {
            LeTween();
            return;
        }
        mT_Position.from = PositionsPoins[0];
        mT_Position.to = PositionsPoins[1];
        if (!mT_Position.playedReverse)
            mT_Position.ResetToBeginning();
        mT_Position.PlayForward();
    }

    public void OnExit()
    {
        if (mT_Scale != null)
            mT_Scale.PlayReverse();
        else
            mT_Position.PlayReverse();
    }

    /// <summary>
    /// Plays the scale once more
    /// </summary>
    public void LeTween()
    {
        if (!mT_Scale.playedReverse)
            mT_Scale.ResetToBeginning();
        mT_Scale.PlayForward();
    }
}
