/// <summary>
/// The windows of WindowManager
/// </summary>
public enum WINDOWSTYPES
{
    MAIN_MENU,
    OPTIONS,
    SHOP,
    PICK_CHARACTER,
    UNLOCKED,
    GAME_OVER
}
