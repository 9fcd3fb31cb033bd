using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    /// <summary>
    /// Base menu for the screens shown when a level ends.
    /// </summary>
    abstract class EndLevelMenuScreen : MenuScreen
    {
        #region fields
        // entry for unlocking the full version
        MenuEntry unlockFullGameMenuEntry;
        #endregion


        #region properties
        /// <summary>
        /// A reference to the gameplay screen, this menu is linked to.
        /// </summary>
        protected GameplayScreen GameplayScreen { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EndLevelMenuScreen(GameplayScreen gamePlayScreen, bool nextLevelEntry)
            : base()
        {
            // store the gameplayscreen
            this.GameplayScreen = gamePlayScreen;

            // Create our menu entries.
            MenuEntry restartLevelMenuEntry = new MenuEntry("Restart Level");
            MenuEntry changeLevelMenuEntry = new MenuEntry("Change Level");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");

            // Hook up menu event handlers.
            restartLevelMenuEntry.Selected += RestartLevelMenuEntrySelected;
            changeLevelMenuEntry.Selected += ChangeLevelMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            if (nextLevelEntry && gamePlayScreen.LevelNumber != GameSettings.NumberOfLevels)
            {
                // This entry is only added when the caller asks for it and the current level is
                // not the last one.
                MenuEntry nextLevelMenuEntry = new MenuEntry("Next Level");
                nextLevelMenuEntry.Selected += NextLevelMenuEntrySelected;
                MenuEntries.Add(nextLevelMenuEntry);
            }

            MenuEntries.Add(restartLevelMenuEntry);
            MenuEntries.Add(changeLevelMenuEntry);

            // add unlock full game
            if (Guide.IsTrialMode)
            {
                // The entry is kept in a field only in trial mode. Update treats a non-null field
                // as "purchase still pending".
                unlockFullGameMenuEntry = new MenuEntry("Unlock Full Game");
                unlockFullGameMenuEntry.Selected += UnlockFullGameMenuEntrySelected;
                MenuEntries.Add(unlockFullGameMenuEntry);
            }

            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            // Centring runs after all entries are added, because the entry count depends on both
            // optional entries.
            CentreMenu();
        }
        #endregion


        #region update and handle input
        /// <summary>
        /// Called when the full game has been unlocked while this menu is shown.
        /// </summary>
        protected abstract void HandleUnlock();

        /// <summary>
        /// Updates the menu and removes the unlock entry once the full game has been bought.
        /// </summary>
        public override void Update(GameTime gameTime,
                                    bool otherScreenHasFocus,
                                    bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // have we just purchased the full game, while in this menu?
            if ((unlockFullGameMenuEntry != null) && (!Guide.IsTrialMode))
            {
                // remove the unlock full game menu entry
                MenuEntries.Remove(unlockFullGameMenuEntry);
                // Clearing the field makes the removal and HandleUnlock run once per purchase, not
                // on every later update.
                unlockFullGameMenuEntry = null;

                // call abstract method
                HandleUnlock();
            }
        }

        private void NextLevelMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            int nextLevelNumber = GameplayScreen.LevelNumber + 1;
            // IsAllowedToPlay fills this through ref when it refuses. The text is then shown in
            // the message box.
            string message = String.Empty;
            if (SaveManager.GameProgress.IsAllowedToPlay(nextLevelNumber, GameplayScreen.LogicalPlayers.Length, GameplayScreen.Difficulty, ref message))
            {
                // The next level keeps the same players and difficulty as the finished one.
                LoadingScreen.Load(ScreenManager, false, null, new GameplayScreen(GameplayScreen.LogicalPlayers, nextLevelNumber, GameplayScreen.Difficulty));
            }
            else
            {
                MessageBoxScreen messageBoxScreen = new MessageBoxScreen(message);

                ScreenManager.AddScreen(messageBoxScreen, e.PlayerIndex);
            }
        }

        void RestartLevelMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Restart reuses the existing gameplay screen by reloading its content, then closes
            // this menu over it.
            GameplayScreen.LoadContent();
            ExitScreen();
        }

        void ChangeLevelMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ChangeLevelMenuScreen(GameplayScreen), null);
            // This menu is hidden rather than exited, so it stays with the screen manager while
            // the change level screen is open.
            this.ScreenState = ScreenState.Hidden;
        }

        void UnlockFullGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            try
            {
                // Guide calls throw GuideAlreadyVisibleException when the guide is open. The guide
                // can open between this check and the call, so the catch below is still needed.
                if (!Guide.IsVisible)
                {
                    PlayerIndex playerIndex = e.PlayerIndex;
                    if (playerIndex.CanBuyGame())
                    {
                        // unlock the full game when we return
                        Guide.ShowMarketplace(playerIndex);
                    }
                    else
                    {
                        // The message box has one button and no callback, so nothing waits for its
                        // result.
                        Guide.BeginShowMessageBox(playerIndex,
                                            Strings.purchaseNotAllowedTitle,
                                            Strings.purchaseNotAllowedMessage,
                                            new string[] { "Ok." }, 0, MessageBoxIcon.None,
                                            null, null);

                    }
                }
            }
            catch (GuideAlreadyVisibleException)
            { }
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(null, false, true), null);
            this.ScreenState = ScreenState.Hidden;
        }

        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            const string message = "Are you sure you want\n to quit this game?";

            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            // Quitting happens only on acceptance. Cancelling the box leaves this menu as it was.
            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, e.PlayerIndex);
        }

        /// <summary>
        /// Which screen sequence loads after quitting depends on the saved progress.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // if they have completed the game on impossible, run the nuke credits first
            if (SaveManager.GameProgress.CompletedAllLevelsOnImpossible(1))
                LoadingScreen.Load(ScreenManager, false, null, new MatrixScreen(), new LogoScreen(false, false));
            else
                LoadingScreen.Load(ScreenManager, false, null, new StarScreenNewMagnetic(), new LogoScreen(false, true));
        }

        /// <summary>
        /// Cancelling this menu does nothing.
        /// </summary>
        /// <param name="playerIndex">The player index that cancelled.</param>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }
        #endregion
    }
}
