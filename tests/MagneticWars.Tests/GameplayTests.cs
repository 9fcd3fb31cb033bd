/*
 * Plays whole levels and the screens around them. Levels are opened with TestGame.Play, and input
 * comes either as single presses on the top screen through TestGame.Press or as a held pad state
 * fed by Hold. Results are read from players, screens, ScreenManager.GameState and the saves.
 * Saves loads player One's SaveManager as the title screen would, and is called by the tests that
 * need progress, highscores or trial checks loaded. Tests that switch Guide.SimulateTrialMode set
 * it back in finally, since the game and that flag serve every test of the run.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MagneticWars.Tests
{
    public class GameplayTests
    {
        // The saves of player One, loaded as the title screen would.
        static SaveManager Saves()
        {
            // The SaveManager is shared by every test, so it is initialized only once. Up to 20
            // frames are run for loading, and the method returns even if loading has not finished.
            SaveManager saves = TestGame.ScreenManager.SaveManager;
            if (!saves.IsInitialized)
            {
                saves.Initialize(PlayerIndex.One);
                for (int i = 0; i < 20 && !saves.IsInitialized; i++)
                    TestGame.Step();
            }
            return saves;
        }

        // Plays the given time in steps of 50 ms, player One holding the pad.
        static void Hold(GameplayScreen game, GamePadState pad, double seconds)
        {
            // Each step is 50 ms, so 0.5 s is about ten steps. Each step calls HandleInput and
            // then Update, in that order, with player One's pad at index 0 of a fresh InputState.
            for (double t = 0; t < seconds; t += 0.05)
            {
                GameTime gameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.05));
                InputState input = new InputState();
                input.CurrentGamePadStates[0] = pad;
                game.HandleInput(input, gameTime);
                game.Update(gameTime, false, false);
            }
        }

        [Fact]
        public void LevelNumbersMapToLevel2To11AndTheirImpossibleVariants()
        {
            // GetLevel takes an index one below the class number; 10 is the last index, and 11
            // throws.
            Assert.IsType<Level2>(Level.GetLevel(1, Difficulty.Easy));
            Assert.IsType<Level6>(Level.GetLevel(5, Difficulty.Hard));
            Assert.IsType<Level11Impossible>(Level.GetLevel(10, Difficulty.Impossible));
            Assert.Throws<ArgumentOutOfRangeException>(() => Level.GetLevel(11, Difficulty.Normal));
        }

        [Fact]
        public void LevelSelectTakesASecondPlayerAndStartsOnlyTrialLevels()
        {
            // Called first so the saves are loaded before the level select is shown.
            Saves();
            StartGameScreen select = new StartGameScreen();
            // Every screen is removed so the select is alone on the stack, for player One.
            foreach (Screen old in TestGame.ScreenManager.GetScreens())
                TestGame.ScreenManager.RemoveScreen(old);
            TestGame.ScreenManager.AddScreen(select, PlayerIndex.One);
            TestGame.Step();

            // A on pad Two joins a second logical player, and B on pad Two drops it again.
            TestGame.Press(Buttons.A, PlayerIndex.Two);
            Assert.Equal(2, select.LogicalPlayers.Count);
            TestGame.Press(Buttons.B, PlayerIndex.Two);
            Assert.Single(select.LogicalPlayers);

            // Four presses right from level 1 reach level 5, which trial refuses, so the select
            // stays on top.
            for (int i = 0; i < 4; i++)
                TestGame.Press(Buttons.DPadRight);
            TestGame.Press(Buttons.A); // level 5 is refused in trial
            Assert.Same(select, TestGame.TopScreen);

            // One press left goes back to level 4, which trial allows. Three frames let the
            // gameplay screen take over, and its Level is Level5 because of the index mapping.
            TestGame.Press(Buttons.DPadLeft);
            TestGame.Press(Buttons.A);
            TestGame.Step(3);
            GameplayScreen game = Assert.IsType<GameplayScreen>(TestGame.TopScreen);
            Assert.IsType<Level5>(game.Level);

            // The level select that was left no longer listens for sign-ins.
            Delegate signedIn = (Delegate)typeof(SignedInGamer).GetField("SignedIn", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.DoesNotContain(signedIn?.GetInvocationList() ?? new Delegate[0], handler => handler.Target == select);
        }

        [Fact]
        public void PlayerMovesTakesAChargeAndShootsDownTheFirstCircles()
        {
            GameplayScreen game = TestGame.Play(1, Difficulty.Easy, 1);
            Player player = game.Players[0];
            Vector2 start = player.Position;
            // Holding the left stick full right for 0.2 s must move the player right.
            Hold(game, new GamePadState(new GamePadThumbSticks(Vector2.UnitX, Vector2.Zero),
                new GamePadTriggers(), new GamePadButtons(), new GamePadDPad()), 0.2);
            Assert.True(player.Position.X > start.X);

            // The right stick aims along +X and the left trigger is fully held.
            GamePadState pad = new GamePadState(new GamePadThumbSticks(Vector2.Zero, Vector2.UnitX),
                new GamePadTriggers(1, 0), new GamePadButtons(), new GamePadDPad());
            // Up to 40 holds of 0.5 s, 20 s of game time, are allowed for the first kill.
            for (int i = 0; i < 40 && player.EnemiesKilled == 0; i++)
                Hold(game, pad, 0.5);
            Assert.Equal(1f, player.Charge);
            Assert.True(player.EnemiesKilled > 0);
            Assert.True(player.Score > 0);
            TestGame.Step();
        }

        [Fact]
        public void StartPausesRestartKeepsOneStarScreenAndQuitLeavesTheGame()
        {
            Saves();
            // Level index 2 on Normal, with the saves already loaded by Saves.
            GameplayScreen game = TestGame.Play(2, Difficulty.Normal, 1);
            TestGame.Press(Buttons.Start);
            Assert.IsType<PauseMenuScreen>(TestGame.TopScreen);
            Assert.Equal(GameState.Paused, TestGame.ScreenManager.GameState);

            TestGame.Press(Buttons.DPadDown); // Restart Level, confirmed
            TestGame.Press(Buttons.A);
            TestGame.Press(Buttons.A);
            Assert.Same(game, TestGame.TopScreen);
            // Restarting must not leave a second StarScreen behind.
            Assert.Single(TestGame.ScreenManager.GetScreens().OfType<StarScreen>());
            Assert.Equal(GameState.Playing, TestGame.ScreenManager.GameState);

            TestGame.Press(Buttons.Start);
            for (int i = 0; i < 5; i++) // Quit Game, confirmed
                TestGame.Press(Buttons.DPadDown);
            TestGame.Press(Buttons.A);
            TestGame.Press(Buttons.A);
            // Three frames let the screens of the left game go.
            TestGame.Step(3);
            Assert.DoesNotContain(TestGame.ScreenManager.GetScreens(), s => s is GameplayScreen);
        }

        [Fact]
        public void LosingEveryPlayerShowsFailedLevelScreenWhichRestarts()
        {
            GameplayScreen game = TestGame.Play(3, Difficulty.Hard, 2);
            // Copied with ToArray so the loop is unaffected if killing a player changes
            // game.Players. Each player's Health is taken to zero.
            foreach (Player player in game.Players.ToArray())
                player.DecreaseHealth(player.Health);
            TestGame.Step();
            Assert.IsType<FailedLevelScreen>(TestGame.TopScreen);
            Assert.Equal(GameState.GameOver, TestGame.ScreenManager.GameState);

            TestGame.Press(Buttons.A); // skips the wait, shows tip and menu
            TestGame.Press(Buttons.A); // Restart Level
            Assert.Same(game, TestGame.TopScreen);
            // Both players are back after the restart.
            Assert.Equal(2, game.Players.Count);
        }

        [Fact]
        public void KillingTheBossCompletesTheLevelWithScoreAndHighscorePosition()
        {
            Highscores highscores = Saves().Highscores;
            // Uses the same level, player count 1 and difficulty as the Play call below. An entry
            // of int.MaxValue cannot be beaten, so the run's score has to land at index 1.
            highscores.AddHighscore(3, 1, Difficulty.Normal, new Highscore("Best", int.MaxValue));
            GameplayScreen game = TestGame.Play(3, Difficulty.Normal, 1);
            // The score is set on the logical player, not on Player.
            game.LogicalPlayers[0].Score = 1234;

            // Runs up to 400 rounds of killing every enemy left and holding a neutral pad for 0.5
            // s, until the completed screen is on top.
            for (int i = 0; i < 400 && !(TestGame.TopScreen is CompletedLevelScreen); i++)
            {
                foreach (Enemy enemy in game.Enemies.ToArray())
                    enemy.DecreaseHealth(enemy.Health);
                Hold(game, new GamePadState(), 0.5);
            }

            Assert.IsType<CompletedLevelScreen>(TestGame.TopScreen);
            Assert.Equal(GameState.LevelCompleted, TestGame.ScreenManager.GameState);
            // The expected total adds ten times the rounded Health * 40000 / 10 to 1234. With
            // Health 0.5, say, that is 10 * 2000 = 20000, for a total of 21234.
            int total = 1234 + 10 * (int)Math.Round(game.Players[0].Health * 40000f / 10f);
            Assert.Equal(total, highscores.GetHighscores(3, 1, Difficulty.Normal)[1].Score);
            Assert.True(Saves().GameProgress.GetCompletedLevel(3, 1, Difficulty.Normal));
            TestGame.Step();
        }

        [Fact]
        public void EveryLevelStartsAndSpawnsItsFirstEnemiesForOneAndTwoPlayers()
        {
            // Trial mode is turned off so every level can start, and restored in finally because
            // SaveTests expects it on.
            bool trial = Guide.SimulateTrialMode;
            Guide.SimulateTrialMode = false;
            try
            {
                // Covers two player counts, every level index from 1 and two difficulties, each
                // started fresh through TestGame.Play.
                for (int players = 1; players <= 2; players++)
                    for (int n = 1; n <= GameSettings.NumberOfLevels; n++)
                        foreach (Difficulty difficulty in new[] { Difficulty.Easy, Difficulty.Impossible })
                        {
                            GameplayScreen game = TestGame.Play(n, difficulty, players);
                            // Up to 60 holds of 0.5 s, 30 s of game time, are allowed for the
                            // first enemy.
                            for (int i = 0; i < 60 && game.Enemies.Count == 0; i++)
                                Hold(game, new GamePadState(), 0.5);
                            TestGame.Step();
                            // The level's class name is the failure message.
                            Assert.True(game.Enemies.Count > 0, game.Level.GetType().Name);
                            Assert.Equal(players, game.Players.Count);
                        }
            }
            finally
            {
                Guide.SimulateTrialMode = trial;
            }
        }
    }
}
