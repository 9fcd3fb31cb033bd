using System.Collections.Generic;

namespace MagneticWars {
    /// <summary>
    /// This structure represents a single high score entry.
    /// </summary>
    public struct Highscore {
        /// <summary>
        /// The name of the player who made the high score.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The score value of the high score.
        /// </summary>
        public int Score { get; set; }

        public Highscore(string name, int score)
 : this()
{

{
Name = name;
Score = score;
}
}
}

/// <summary>
    /// A LevelScores represents the highscores in a single level
    /// </summary>
    public class LevelScores {
        /// <summary>
        /// Null after the parameterless constructor until Scores is assigned, so AddScore on such
        /// an instance fails until then.
        /// </summary>
        private List<Highscore> scores;

        /// <summary>
        /// The scores of the level
        /// </summary>
        public Highscore[] Scores {
            get {
                // Returns a copy, and Highscore is a struct, so editing the returned array never
                // changes the stored list.
                return scores.ToArray();
            }
            set {
                // Replaces the whole list as given, with no trimming to NumberOfScores and no
                // sorting.
                scores = new List<Highscore>(value.Length);
                scores.AddRange(value);
            }
        }
        /// <summary>
        /// The number of scores the level has (to add easily more or less scores)
        /// </summary>
        public int NumberOfScores { get; set; }

        public LevelScores()
 {

{
}
}
public LevelScores(int numberOfScores)

{
scores = new List<Highscore>();
NumberOfScores = numberOfScores;
}

/// <summary>
        /// Adds a new Highscore to the list if the score is good enough
        /// </summary>
        /// <returns>Returns the position this score has in the new highscore list, or 0 if it isn't added</returns>
        public int AddScore(Highscore highscore) {
            // The first score on an empty board is added at rank 1 whatever its value.
            if (scores.Count == 0) {
                scores.Add(highscore);
                return 1;
            }
            int ranking = 0;
            for (int i = 0; i < scores.Count; i++) {
                // Strictly greater, so a tie ranks below the equal scores already present.
                if (highscore.Score > scores[i].Score) {
                    scores.Insert(i, highscore);
                    ranking = i + 1;
                    break;
                } else if (i == scores.Count - 1 && i < 
NumberOfScores - 1) {
                    // Appends only when the new score beat none and the board still has room: with
                    // 3 entries and NumberOfScores 15, i is 2 here and the rank is 4.
                    scores.Add(highscore);
                    ranking = i + 2;
                    break;
                }
            }
            // An insert into a full board leaves NumberOfScores + 1 entries, so the lowest one is
            // dropped.
            if (scores.Count > NumberOfScores)
 scores.RemoveAt(scores.Count - 1);
            // Stays 0 when the score beat nobody and the board was already full.
            return ranking;
        }
    }
/// <summary>
/// Four boards per level, one per difficulty, each indexed [level - 1][players - 1].
/// </summary>
public class Highscores {
        /// <summary>
        /// Every board created here holds at most 15 entries.
        /// </summary>
        private const int numberOfScores = 15;
        /// <summary>
        /// A two dimensional array with menu highscores, first array 
        /// levelnumber, second array number of players -1
        /// </summary>
        public LevelScores[][] EasyScoreBoard { get; set; }
        public LevelScores[][] NormalScoreBoard { get; set; }
        public LevelScores[][] HardScoreBoard { get; set; }
        public LevelScores[][] ImpossibleScoreBoard { get; set; }

        public Highscores() {

        }
/// <summary>
/// Each level gets exactly two boards per difficulty, one for one player and one for two players.
/// </summary>
public Highscores(int numberOfLevels) {
            EasyScoreBoard = new LevelScores[numberOfLevels][];
            NormalScoreBoard = new LevelScores[numberOfLevels][];
            HardScoreBoard = new LevelScores[numberOfLevels][];
            ImpossibleScoreBoard = new LevelScores[numberOfLevels][];
            for (int i = 0; i < numberOfLevels; i++) {
                EasyScoreBoard[i] = new LevelScores[2];
                NormalScoreBoard[i] = new LevelScores[2];
                HardScoreBoard[i] = new LevelScores[2];
                ImpossibleScoreBoard[i] = new LevelScores[2];
                for (int j = 0; j < 2; j++) {
                    EasyScoreBoard[i][j] = new LevelScores(
numberOfScores);
                    NormalScoreBoard[i][j] = new LevelScores(
numberOfScores);
                    HardScoreBoard[i][j] = new LevelScores(
numberOfScores);
                    ImpossibleScoreBoard[i][j] = new LevelScores(
numberOfScores);
                }
            }
        }
	/// <summary>
        /// Returns the highscores wanted
        /// </summary>
        /// <param name="levelNumber">The number of the level</param>
        /// <param name="numberOfPlayers">the number of players (1-2)</param>
        /// <param name="difficulty">the difficulty</param>
        /// <returns>Returns the highscores</returns>
        public Highscore[] GetHighscores(int levelNumber, int 
numberOfPlayers, Difficulty difficulty) {
            // Both numbers are 1-based; values outside 1..levels and 1..2 throw. Any difficulty
            // not matched below falls through to Impossible.
            if (difficulty == Difficulty.Easy)
 return EasyScoreBoard[levelNumber-1][numberOfPlayers-1].Scores;
            else if (difficulty == Difficulty.Normal)
 return NormalScoreBoard[levelNumber-1][numberOfPlayers-1].Scores;
            else if (difficulty == Difficulty.Hard)
 return HardScoreBoard[levelNumber - 1][numberOfPlayers - 1].Scores;
            return ImpossibleScoreBoard[levelNumber -1][numberOfPlayers - 1].Scores;
        }
	/// <summary>
        /// Adds a new score to the correct highscore list
        /// </summary>
        /// <param name="levelNumber">The level number</param>
        /// <param name="numberOfPlayers">The number of players (1-2)</param>
        /// <param name="difficulty">The difficulty</param>
        /// <param name="highscore">The new highscore</param>
        /// <returns>The index of this new highscore. 0 if not added</returns>
        public int AddHighscore(int levelNumber, int numberOfPlayers, 
Difficulty difficulty, Highscore highscore) {
            // Same 1-based indexing and Impossible fallback as GetHighscores.
            if (difficulty == Difficulty.Easy)
 return EasyScoreBoard[levelNumber-1][numberOfPlayers-1].AddScore(highscore);
            else if (difficulty == Difficulty.Normal) return 
NormalScoreBoard[levelNumber-1][numberOfPlayers-1].AddScore(highscore);
            else if (difficulty == Difficulty.Hard)
 return HardScoreBoard[levelNumber - 1][numberOfPlayers - 1].AddScore(highscore);
            return ImpossibleScoreBoard[levelNumber -1][numberOfPlayers - 1].
AddScore(highscore);
        }
    }
}
