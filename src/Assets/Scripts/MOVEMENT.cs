/// <summary>
/// The player's moves asked by the controls
/// </summary>
public enum MOVEMENT
{
    LEFT,
    RIGHT,
    UP,
    DOWN
}
