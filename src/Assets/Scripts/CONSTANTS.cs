public static class CONSTANTS
{
    /// <summary>
    /// Minutes until the next surprise gift
    /// </summary>
    public const int MINUTES_SURPRISE = 30;

    /// <summary>
    /// The characters' sprite names in unlock order; the first two are free
    /// </summary>
    public static readonly string[] CHAR_UNLOCK_KEYS = { "Runner", "Ninja", "Robot", "Viking", "Knight", "Cowboy",
                                                         "Astronaut", "Wizard", "Samurai", "Zombie", "Chef", "Clown",
                                                         "Diver", "Pilot", "Mummy", "Yeti", "Dragon" };
}
