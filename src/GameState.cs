namespace MagneticWars
{
    // Enum describes what the game is doing. Inactive means that no one is playing.
    enum GameState
    {
        Inactive,
        StartScreen,
        Playing,
        /// <summary>
        /// GameplayScreen.Update switches between Playing and Paused as another screen takes or
        /// releases focus.
        /// </summary>
        Paused,
        LevelCompleted,
        GameOver,
    }
}
