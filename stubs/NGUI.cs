// Stand-in for NGUI, the UI kit of the windows, which no registry serves: labels, sprites,
// buttons and the tweens, which advance with the frames and run their onFinished calls at the end.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public float fillAmount = 1;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public string pressedSprite;
}

public static class UICamera
{
    public static RaycastHit lastHit;
    public static Camera mainCamera { get { return Camera.main; } }
}

// Calls a method of the target by name.
public class EventDelegate
{
    MonoBehaviour mTarget;
    string mMethodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public void Execute()
    {
        if (mTarget != null)
            mTarget.Call(mMethodName);
    }

    public void Clear()
    {
        mTarget = null;
        mMethodName = null;
    }
}

// Idle until played; plays over its duration, then stops and runs onFinished.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.3f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mFactor;
    float mDirection = 1;

    protected UITweener() { enabled = false; }

    public bool playedReverse { get { return mDirection < 0; } }

    protected abstract void Apply(float factor);

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }

    void Play(float direction)
    {
        mDirection = direction;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mFactor = playedReverse ? 1 : 0;
        Apply(mFactor);
    }

    public void AddOnFinished(EventDelegate del)
    {
        if (!onFinished.Contains(del))
            onFinished.Add(del);
    }

    public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

    /// <summary>
    /// The factor moves linearly and only once per play here, with none of the delay, looping style
    /// or animation curve of NGUI's tweens.
    /// </summary>
    protected void Update()
    {
        mFactor = Mathf.Clamp01(mFactor + mDirection * Time.deltaTime / duration);
        Apply(mFactor);
        if (mFactor == (playedReverse ? 0 : 1))
        {
            enabled = false;
            foreach (EventDelegate del in onFinished.ToArray())
                del.Execute();
        }
    }
}

public class TweenScale : UITweener
{
    public Vector3 from, to = Vector3.one;
    protected override void Apply(float factor) { transform.localScale = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float factor) { transform.localEulerAngles = from + (to - from) * factor; }
}

public class TweenColor : UITweener
{
    public Color from, to, value;
    /// <summary>
    /// Only this field changes here, whereas NGUI's TweenColor colours the widget, renderer or
    /// light it is on.
    /// </summary>
    protected override void Apply(float factor)
    {
        value = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
                          from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
    }
}

public class TweenFill : UITweener
{
    public float from, to = 1;
    protected override void Apply(float factor) { GetComponent<UISprite>().fillAmount = from + (to - from) * factor; }
}
