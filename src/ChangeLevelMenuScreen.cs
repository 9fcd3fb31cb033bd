/*
 * Lets the player pick a level and difficulty and then start a fresh game with the current
 * session's players. The constructor copies the level and difficulty from the running
 * GameplayScreen, builds four entries and fills in their text. The left and right handlers change
 * the two values with wrap-around, and each one calls SetMenuEntryText so the labels stay current.
 * Start asks the saved progress whether that level, player count and difficulty may be played, and
 * then either loads a new GameplayScreen or shows the refusal reason.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    internal class ChangeLevelMenuScreen : MenuScreen
    {
        /// <summary>
        /// Working copies of the choice; GameplayScreen is only read here, so the running game is
        /// unchanged until Start loads a new one.
        /// </summary>
        private int currentLevel;
        private Difficulty currentDifficulty;

        private MenuEntry levelMenuEntry;
        private MenuEntry difficultyMenuEntry;

        private GameplayScreen gameplayScreen;

        public ChangeLevelMenuScreen(GameplayScreen gameplayScreen)
        {
            this.gameplayScreen = gameplayScreen;

            currentLevel = gameplayScreen.LevelNumber;
            currentDifficulty = gameplayScreen.Difficulty;

            MenuEntry startMenuEntry = new MenuEntry("Start Game");
            // Created with empty text because SetMenuEntryText fills both labels just below; it
            // must run after these two entries exist.
            levelMenuEntry = new MenuEntry(string.Empty);
            difficultyMenuEntry = new MenuEntry(string.Empty);
            MenuEntry backMenuEntry = new MenuEntry("Back");

            SetMenuEntryText();

            // hook up menu event handlers
            startMenuEntry.Selected += StartGameMenuEntrySelected;
            // Left and right on the level and difficulty entries step the values; Start and Back
            // respond only to selection.
            levelMenuEntry.LeftEntry += DecreaseLevel;
            levelMenuEntry.RightEntry += IncreaseLevel;
            difficultyMenuEntry.LeftEntry += DecreaseDifficulty;
            difficultyMenuEntry.RightEntry += IncreaseDifficulty;
            backMenuEntry.Selected += OnCancel;

            // addjust the entry order
            MenuEntries.Add(startMenuEntry);
            MenuEntries.Add(levelMenuEntry);
            MenuEntries.Add(difficultyMenuEntry);
            MenuEntries.Add(backMenuEntry);

            // set the Location
            CentreMenu();
        }

        private void SetMenuEntryText()
        {
            levelMenuEntry.Text = "Level: " + currentLevel;
            difficultyMenuEntry.Text = "Difficulty: " + currentDifficulty;
        }

        private void StartGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // IsAllowedToPlay can write into reason through ref; the text it leaves there is what
            // the message box shows when play is refused.
            string reason = string.Empty;
            if (SaveManager.GameProgress.IsAllowedToPlay(
                currentLevel, gameplayScreen.LogicalPlayers.Length, currentDifficulty, ref reason))
            {
                // The new GameplayScreen reuses the same LogicalPlayers array, so the same players
                // carry over into the chosen level.
                LoadingScreen.Load(ScreenManager, false, null,
                                   new GameplayScreen(gameplayScreen.LogicalPlayers, currentLevel, currentDifficulty));
            }
            else
            {
                var messageBoxScreen = new MessageBoxScreen(reason);
                ScreenManager.AddScreen(messageBoxScreen, e.PlayerIndex);
            }
        }

        private void DecreaseLevel(object sender, PlayerIndexEventArgs e)
        {
            // Wraps below 1 to the last level: from level 1 a left press gives 0, which becomes
            // GameSettings.NumberOfLevels.
            currentLevel--;
            if (currentLevel < 1)
            {
                currentLevel = GameSettings.NumberOfLevels;
            }
            SetMenuEntryText();
        }

        private void IncreaseLevel(object sender, PlayerIndexEventArgs e)
        {
            // Wraps past the last level back to 1.
            currentLevel++;
            if (currentLevel > GameSettings.NumberOfLevels)
            {
                currentLevel = 1;
            }
            SetMenuEntryText();
        }

        private void DecreaseDifficulty(object sender, PlayerIndexEventArgs e)
        {
            // Wraps below zero to Difficulty.Impossible, which the increase handler treats as the
            // highest value.
            currentDifficulty--;
            if (currentDifficulty < 0)
            {
                currentDifficulty = Difficulty.Impossible;
            }
            SetMenuEntryText();
        }

        private void IncreaseDifficulty(object sender, PlayerIndexEventArgs e)
        {
            // Past Difficulty.Impossible the value wraps to Difficulty.Easy.
            currentDifficulty++;
            if (currentDifficulty > Difficulty.Impossible)
            {
                currentDifficulty = Difficulty.Easy;
            }
            SetMenuEntryText();
        }

        public override void Draw(GameTime gameTime)
        {
            // Darkens whatever is drawn behind this menu before the entries are drawn on top.
            ScreenManager.FadeBackBufferToBlack(100);
            base.Draw(gameTime);
        }
    }
}
