using UnityEngine;

/// <summary>
/// Base of the windows shown by WindowManager
/// </summary>
public class WindowBase : MonoBehaviour
{
    public virtual void Initialize()
    {
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnExit()
    {
    }

    /// <summary>
    /// Hides the window
    /// </summary>
    public virtual void Close()
    {
        // OnExit runs while the window is still active.
        OnExit();
        gameObject.SetActive(false);
    }
}
