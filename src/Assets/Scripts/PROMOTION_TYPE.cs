/// <summary>
/// The promo offered on the game over window
/// </summary>
public enum PROMOTION_TYPE
{
    GIFT,
    RATE,
    WATCH
}
