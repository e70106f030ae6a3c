using UnityEngine;

/// <summary>
/// The character selection
/// </summary>
public class PickCharacter_Window : WindowBase
{
    /// <summary>
    /// Every character's sprite
    /// </summary>
    public Sprite[] mA_AllCharactersSprites;

    /// <summary>
    /// The character won becomes the one the player runs with
    /// </summary>
    public void UnlockCharacter(string key)
    {
        // No sprite named key leaves both the stored and the shown sprite unchanged; with
        // duplicate names the last match wins.
        foreach (Sprite sprite in mA_AllCharactersSprites)
        {
            if (sprite.name == key)
            {
                Singleton<IngameManager>.GetInstance().mC_CurrentSprite = sprite;
                Singleton<IngameManager>.GetInstance().playerController.myRenderer.sprite = sprite;
            }
        }
    }

    /// <summary>
    /// Back to the main menu, which closed itself to open this window
    /// </summary>
    public override void Close()
    {
        base.Close();
        // The main menu opens whichever window opened this one.
        Singleton<WindowManager>.GetInstance().ShowWindow(WINDOWSTYPES.MAIN_MENU);
    }
}
