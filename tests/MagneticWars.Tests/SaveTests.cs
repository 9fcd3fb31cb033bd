/*
 * Checks that progress and highscores written through SaveManager land under
 * StorageDevice.SaveFolder and load back. It also checks that GameProgress.IsAllowedToPlay keeps
 * the trial and Impossible limits. InitializeSaveManager starts loading for player One and runs up
 * to 10 frames, failing unless loading finished with a storage device. The GameProgress tests
 * build fresh objects and need no saves.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace MagneticWars.Tests
{
    public class SaveTests
    {
        // What StartScreen does on Start: SaveManager finds the profile, gets the device and loads.
        static SaveManager InitializeSaveManager()
        {
            // This is the shared SaveManager; calling Initialize on it again later reloads from
            // the save folder.
            SaveManager saveManager = TestGame.ScreenManager.SaveManager;
            saveManager.Initialize(PlayerIndex.One);
            for (int i = 0; i < 10 && !saveManager.IsInitialized; i++)
                TestGame.Step();
            Assert.True(saveManager.IsInitialized);
            Assert.True(saveManager.HasValidStorageDevice);
            return saveManager;
        }

        [Fact]
        public void ProgressAndHighscoresSavedToTheSaveFolderLoadBack()
        {
            SaveManager saveManager = InitializeSaveManager();
            try
            {
                // Level 2, count 1 and Normal are used for both progress and highscores.
                saveManager.GameProgress.SetCompletedLevel(2, 1, Difficulty.Normal);
                saveManager.Highscores.AddHighscore(2, 1, Difficulty.Normal, new Highscore("Tester", 1234));
                Assert.True(saveManager.SaveGameProgress());
                Assert.True(saveManager.SaveHighscores());
                // Highscores go to highscores.xml in their own container folder under SaveFolder.
                Assert.True(File.Exists(Path.Combine(StorageDevice.SaveFolder,
                    "MagneticWars - Highscores", "highscores.xml")));

                // A second initialize loads back what was just written.
                saveManager = InitializeSaveManager();

                Assert.True(saveManager.GameProgress.GetCompletedLevel(2, 1, Difficulty.Normal));
                // Only count 1 was set, so count 2 stays incomplete.
                Assert.False(saveManager.GameProgress.GetCompletedLevel(2, 2, Difficulty.Normal));
                Highscore[] scores = saveManager.Highscores.GetHighscores(2, 1, Difficulty.Normal);
                Assert.Equal("Tester", scores[0].Name);
                Assert.Equal(1234, scores[0].Score);
            }
            finally
            {
                // Leave a fresh save folder for the other tests.
                saveManager.DeleteGameProgress();
                saveManager.DeleteHighscores();
            }
        }

        [Fact]
        public void TrialAllowsOnlyTheFirstFourLevelsBelowImpossible()
        {
            // A new GameProgress with nothing completed.
            GameProgress progress = new GameProgress(GameSettings.NumberOfLevels);
            string message = string.Empty;

            // The test expects trial mode to be on.
            Assert.True(Guide.IsTrialMode);
            // Up to level 4 is allowed on Hard, Impossible is refused even for level 1, and level
            // 5 is refused on any difficulty; the ref overload also returns the reason.
            Assert.True(progress.IsAllowedToPlay(4, 1, Difficulty.Hard));
            Assert.False(progress.IsAllowedToPlay(1, 1, Difficulty.Impossible));
            Assert.False(progress.IsAllowedToPlay(5, 1, Difficulty.Easy, ref message));
            Assert.Equal(Strings.canNotBePlayedInTrialMode, message);
        }

        [Fact]
        public void FullGameAllowsImpossibleOnlyAfterEveryLevelOnHard()
        {
            GameProgress progress = new GameProgress(GameSettings.NumberOfLevels);
            string message = string.Empty;

            // Turned off here and set back to true in finally.
            Guide.SimulateTrialMode = false;
            try
            {
                // In the full game, level 10 is open on Hard, while Impossible first gives the
                // hard-levels message.
                Assert.True(progress.IsAllowedToPlay(10, 1, Difficulty.Hard));
                Assert.False(progress.IsAllowedToPlay(1, 1, Difficulty.Impossible, ref message));
                Assert.Equal(Strings.haveNotCompletedHardLevels, message);

                // Completing each level on Hard for count 1 opens Impossible for count 1 only;
                // count 2 has no Hard completions.
                for (int level = 1; level <= GameSettings.NumberOfLevels; level++)
                    progress.SetCompletedLevel(level, 1, Difficulty.Hard);

                Assert.True(progress.IsAllowedToPlay(1, 1, Difficulty.Impossible));
                Assert.False(progress.IsAllowedToPlay(1, 2, Difficulty.Impossible));
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
