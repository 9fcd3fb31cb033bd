namespace MagneticWars
{
    // Sizes used by the level definitions: the spawn line just right of the
    // screen, the screen height and the margin above and below the grid.
    static class GameConstants
    {
        public const int VirtualWidth = 1300;
        public const int VirtualHeight = 720;
        /// <summary>
        /// 720 − 2 × 82 leaves 556 for the grid.
        /// </summary>
        public const int VerticalMargin = 82;
    }
}
