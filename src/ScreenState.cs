namespace MagneticWars
{
    // Enum describes the screen state. Screens have no transitions,
    // so a screen is either shown or hidden behind another one.
    enum ScreenState
    {
        /// <summary>
        /// Listed first, so it is the default value of an unset ScreenState.
        /// </summary>
        Active,
        Hidden,
    }
}
