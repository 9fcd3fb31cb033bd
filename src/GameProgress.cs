using Microsoft.Xna.Framework.GamerServices;

namespace MagneticWars
{
    /// <summary>
    /// Each table is indexed [level − 1][players − 1], and the inner length of 2 allows 1 or 2
    /// players.
    /// </summary>
    public class GameProgress
    {
        /// <summary>
        /// Finished levels on easy
        /// </summary>
        public bool[][] CompletedOnEasy { get; set; }

        /// <summary>
        /// Finished levels on normal
        /// </summary>
        public bool[][] CompletedOnNormal { get; set; }

        /// <summary>
        /// Finished levels on hard
        /// </summary>
        public bool[][] CompletedOnHard { get; set; }

        /// <summary>
        /// Finished levels on impossible
        /// </summary>
        public bool[][] CompletedOnImpossible { get; set; }


        /// <summary>
        /// This leaves every table null; they must be assigned before any other member is used.
        /// </summary>
        public GameProgress()
        { }

        public GameProgress(int numberOfLevels)
        {
            CompletedOnEasy = new bool[numberOfLevels][];
            CompletedOnNormal = new bool[numberOfLevels][];
            CompletedOnHard = new bool[numberOfLevels][];
            CompletedOnImpossible = new bool[numberOfLevels][];

            for (int i = 0; i < numberOfLevels; i++)
            {
                CompletedOnEasy[i] = new bool[2];
                CompletedOnNormal[i] = new bool[2];
                CompletedOnHard[i] = new bool[2];
                CompletedOnImpossible[i] = new bool[2];
            }
        }

        /// <summary>
        /// Defines a level as completed
        /// </summary>
        /// <param name="levelNumber">The number of the completed level</param>
        /// <param name="numberOfPlayers">The number of players in the level</param>
        /// <param name="difficulty">The difficulty of the level</param>
        public void SetCompletedLevel(int levelNumber, int numberOfPlayers, Difficulty difficulty)
        {
            // Level and player numbers are 1-based. Anything outside the arrays throws
            // IndexOutOfRangeException.
            if (difficulty == Difficulty.Easy)
                CompletedOnEasy[levelNumber - 1][numberOfPlayers - 1] = true;
            else if (difficulty == Difficulty.Normal)
                CompletedOnNormal[levelNumber - 1][numberOfPlayers - 1] = true;
            else if (difficulty == Difficulty.Hard)
                CompletedOnHard[levelNumber - 1][numberOfPlayers - 1] = true;
            else if (difficulty == Difficulty.Impossible)
                CompletedOnImpossible[levelNumber - 1][numberOfPlayers - 1] = true;
        }

        /// <summary>
        /// Say if the level has been completed
        /// </summary>
        /// <param name="levelNumber">The number of the level</param>
        /// <param name="numberOfPlayers">The nunmber of player in the level</param>
        /// <param name="difficulty">The difficulty the level is played on</param>
        /// <returns></returns>
        public bool GetCompletedLevel(int levelNumber, int numberOfPlayers, Difficulty difficulty)
        {
            // Any difficulty other than Easy, Normal or Hard reads the Impossible table. The
            // setter instead ignores such values.
            if (difficulty == Difficulty.Easy)
                return CompletedOnEasy[levelNumber - 1][numberOfPlayers - 1];
            else if (difficulty == Difficulty.Normal)
                return CompletedOnNormal[levelNumber - 1][numberOfPlayers - 1];
            else if (difficulty == Difficulty.Hard)
                return CompletedOnHard[levelNumber - 1][numberOfPlayers - 1];
            else
                return CompletedOnImpossible[levelNumber - 1][numberOfPlayers - 1];
        }

        #region Access Checking

        /// <summary>
        /// Checks if you are allowed to play a level
        /// </summary>
        /// <param name="levelNumber">The number of the level</param>
        /// <param name="numberOfPlayers">The number of players in the level</param>
        /// <param name="difficulty">The difficulty the level is played on</param>
        /// <returns>Returns weither the level can be played or not</returns>
        public bool IsAllowedToPlay(int levelNumber, int numberOfPlayers, Difficulty difficulty)
        {
            // This overload discards the denial message.
            string message = string.Empty;
            return IsAllowedToPlay(levelNumber, numberOfPlayers, difficulty, ref message);
        }

        /// <summary>
        /// Checks if you are allowed to play a level
        /// </summary>
        /// <param name="levelNumber">The number of the level</param>
        /// <param name="numberOfPlayers">The number of players in the level</param>
        /// <param name="difficulty">The difficulty the level is played on</param>
        /// <param name="message">The message which should be displayed</param>
        /// <returns>Returns weither the level can be played or not</returns>
        public bool IsAllowedToPlay(int levelNumber, int numberOfPlayers, Difficulty difficulty, ref string message)
        {
            // In trial mode only levels 1–4 below Impossible are playable, whatever has been
            // completed. This relies on the enum order.
            if (Guide.IsTrialMode)
                if (difficulty < Difficulty.Impossible && levelNumber < 5)
                    return true;
                else
                {
                    // message is written only when access is denied.
                    message = Strings.canNotBePlayedInTrialMode;
                    return false;
                }
            else
                if (difficulty == Difficulty.Impossible && !CompletedAllLevelsOnHard(numberOfPlayers))
                {
                    message = Strings.haveNotCompletedHardLevels;
                    return false;
                }
                else
                    return true;
        }

        private bool CompletedAllLevelsOnHard(int numberOfPlayers)
        {
            // For these one-dimensional arrays, GetUpperBound(0) + 1 equals Length.
            for (int i = 0; i < CompletedOnHard.GetUpperBound(0) + 1; i++)
                if (!CompletedOnHard[i][numberOfPlayers - 1])
                    return false;
            
            return true;
        }

        public bool CompletedAllLevelsOnImpossible(int numberOfPlayers)
        {
            for (int i = 0; i < CompletedOnImpossible.GetUpperBound(0) + 1; i++)
                if (!CompletedOnImpossible[i][numberOfPlayers - 1])
                    return false;
            return true;
        }

        #endregion
    }
}
