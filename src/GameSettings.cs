/*
 * Holds difficulty multipliers as static lookups. Each method switches on the screen's difficulty,
 * and a value outside the four listed cases falls through to 1.0. Hard and Impossible return 1.0
 * everywhere, so only Easy and Normal change anything.
 */
namespace MagneticWars
{
    internal static class GameSettings
    {
        /// <summary>
        /// Public and not readonly, so any code can change it at run time.
        /// </summary>
        public static int NumberOfLevels = 10;
        /// <summary>
        /// Returns 2.0 on Easy and 1.5 on Normal, so a value of 10 scaled by it becomes 20 or 15;
        /// otherwise 1.0.
        /// </summary>
        public static float PlayerDamageModifier(GameplayScreen screen)
        {
            Difficulty difficulty = screen.Difficulty;
            int players = screen.LogicalPlayers.Length;

            switch (difficulty)
            {
                case Difficulty.Easy:
                    return 2.0f;
                case Difficulty.Normal:
                    return 1.5f;
                case Difficulty.Hard:
                    return 1.0f;
                case Difficulty.Impossible:
                    return 1.0f;
                default:
                    break;
            }
            return 1.0f;
        }

        /// <summary>
        /// Returns 0.25 on Easy and 0.5 on Normal, so a value of 10 scaled by it becomes 2.5 or 5.
        /// </summary>
        public static float EnemyDamageModifier(GameplayScreen screen)
        {
            Difficulty difficulty = screen.Difficulty;
            int players = screen.LogicalPlayers.Length;

            switch (difficulty)
            {
                case Difficulty.Easy:
                    return 0.25f;
                case Difficulty.Normal:
                    return 0.5f;
                case Difficulty.Hard:
                    return 1.0f;
                case Difficulty.Impossible:
                    return 1.0f;
                default:
                    break;
            }
            return 1.0f;
        }

        /// <summary>
        /// Returns the same values as EnemyDamageModifier: 0.25, 0.5, then 1.0.
        /// </summary>
        public static float PlayerCrashDamageModifier(GameplayScreen screen)
        {
            Difficulty difficulty = screen.Difficulty;

            switch (difficulty)
            {
                case Difficulty.Easy:
                    return 0.25f;
                case Difficulty.Normal:
                    return 0.5f;
                case Difficulty.Hard:
                    return 1.0f;
                case Difficulty.Impossible:
                    return 1.0f;
                default:
                    break;
            }
            return 1.0f;
        }

        /// <summary>
        /// Returns 1.0 for every difficulty, so scaling by it leaves the value unchanged.
        /// </summary>
        public static float EnemyCrashDamageModifier(GameplayScreen screen)
        {
            Difficulty difficulty = screen.Difficulty;

            switch (difficulty)
            {
                case Difficulty.Easy:
                    return 1.0f;
                case Difficulty.Normal:
                    return 1.0f;
                case Difficulty.Hard:
                    return 1.0f;
                case Difficulty.Impossible:
                    return 1.0f;
                default:
                    break;
            }
            return 1.0f;
        }

        /// <summary>
        /// Returns a double: 2.0 on Easy, 1.5 on Normal and 1.0 otherwise. The final 1.0f is
        /// widened to double.
        /// </summary>
        public static double PlayerCrashTimeModifier(GameplayScreen screen)
        {
            Difficulty difficulty = screen.Difficulty;
            int players = screen.LogicalPlayers.Length;

            switch (difficulty)
            {
                case Difficulty.Easy:
                    return 2.0;
                case Difficulty.Normal:
                    return 1.5;
                case Difficulty.Hard:
                    return 1.0;
                case Difficulty.Impossible:
                    return 1.0;
                default:
                    break;
            }
            return 1.0f;
        }
    }
}
