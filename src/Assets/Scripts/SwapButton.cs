using UnityEngine;

/// <summary>
/// A button that shrinks while pressed and runs its call when clicked
/// </summary>
public class SwapButton : BaseEntity
{
    public bool CanTween;
    public TweenScale myTweener;
    public EventDelegate onClick;

    public override void OnTouched(Vector3 position)
    {
        if (CanTween)
            myTweener.PlayForward();
    }

    public override void OnDropped(Vector3 position)
    {
        if (CanTween)
            myTweener.PlayReverse();
    }

    public override void OnClick()
    {
        onClick.Execute();
    }
}
