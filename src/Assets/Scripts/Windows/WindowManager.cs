using UnityEngine;

/// <summary>
/// Holds the scene's windows and shows them
/// </summary>
public class WindowManager : Singleton<WindowManager>
{
    public static bool NoTweens;

    /// <summary>
    /// The window of each WINDOWSTYPES value, in its order
    /// </summary>
    public WindowBase[] Windows;

    public PickCharacter_Window AllCharactersWindow;

    protected WindowManager() { }

    /// <summary>
    /// Initializes every window and hides it
    /// </summary>
    public void Initialize()
    {
        foreach (WindowBase window in Windows)
        {
            window.Initialize();
            window.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows a window over the others
    /// </summary>
    public void ShowWindow(WINDOWSTYPES type)
    {
        // The enum value indexes Windows, so the array must follow WINDOWSTYPES order; a shorter
        // array throws IndexOutOfRangeException.
        WindowBase window = Windows[(int)type];
        // Other windows are not hidden here; the window is active before OnEnter runs.
        window.gameObject.SetActive(true);
        window.OnEnter();
    }
}
