namespace MagneticWars
{
    // The difficulties a level can be played on, from the easiest to the hardest.
    public enum Difficulty
    {
        Easy,
        Normal,
        Hard,
        Impossible,
    }
}
