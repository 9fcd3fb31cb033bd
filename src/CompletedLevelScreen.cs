using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    /// <summary>
    /// End-of-level screen that reveals the results on a timeline driven by elapsedTime: fade at 2
    /// s, level score at 4.5 s, health bonus at 5.5 s, total at 6.5 s, highscore at 8 s, unlocked
    /// message at 9.5 s. Menu entries and the one-time save follow at menuEntriesDelay.
    /// </summary>
    class CompletedLevelScreen : EndLevelMenuScreen
    {
        #region fields

        // used by the fade screen and menu entries
        TimeSpan elapsedTime;
        /// <summary>
        /// Also the point where the background fades and skipping is allowed; the "Level Completed"
        /// check in Draw repeats the same 2.0 s as a literal.
        /// </summary>
        TimeSpan fadeDelay = TimeSpan.FromSeconds(2.0);
        /// <summary>
        /// Base delay before the menu entries, full input and the save. Each extra message
        /// (unlocked Impossible, new highscore) adds 1.5 s, so both together give 11 s.
        /// </summary>
        TimeSpan menuEntriesDelay = TimeSpan.FromSeconds(8.0);

        // score text
        string levelScoreText;
        string healthBonusText;
        string totalScoreText;
        
        // is true when we have played the number of dots associated with that score element
        bool playedLevelScoreSound;
        bool playedHealthBonusSound;
        bool playedTotalScoreSound;
        bool playedHighscoreSound;
        bool playedUnlockedImpossibleSound;

        // scores
        int totalScore;

        // highscore position
        int highscorePosition;

        bool unlockedImpossible;
        bool completedImpossible;

        bool saveProgress;

        // the game only saves it all once
        bool saved;

        /// <summary>
        /// Written by Save on the worker thread and read by Update and Draw on the game thread.
        /// </summary>
        volatile bool saving; // volatile as it is accessed from multiple threads
        /// <summary>
        /// Cycles from 0 to 29 while saving; Draw divides it by 10, so each dot count lasts ten
        /// updates.
        /// </summary>
        int savingDotCounter;

        // statistics helpers
        Texture2D controllerButtonY;
        Texture2D controllerButtonX;
        #endregion


        #region initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public CompletedLevelScreen(GameplayScreen gameplayScreen)
            : base(gameplayScreen, true)
        {
            // The position of the text. When we unlock, we need to move it up, so define it here
            if (Guide.IsTrialMode)
                MenuPosition = new Vector2(640f, 360f);
            else if (gameplayScreen.LevelNumber == GameSettings.NumberOfLevels)
                MenuPosition = new Vector2(640f, 410f);
            else
                MenuPosition = new Vector2(640f, 385f);
           
            // calculate score
            CalculateScore();
        }

        /// <summary>
        /// Resets MenuPosition to the value the constructor uses for a level that is not the last
        /// one.
        /// </summary>
        protected override void HandleUnlock()
        {
            // vertical position for the menu entries and high score entry screen
            MenuPosition = new Vector2(640f, 385f);
            selectedEntry = 0;  // the option index gets incremented by N when we add another menu item, so reset it to 0
        }

        private void CalculateScore()
        {
            // level score
            int levelScore = 0;
            for (int i = 0; i < GameplayScreen.LogicalPlayers.Length; i++)
                levelScore += GameplayScreen.LogicalPlayers[i].Score;
            levelScoreText = "Level Score: " + levelScore;

            // health bonus
            int healthBonus = 0;
            for (int i = 0; i < GameplayScreen.Players.Count; i++)
                healthBonus += 10 * (int)Math.Round(GameplayScreen.Players[i].Health * 40000f / 10f);
            healthBonusText = "Health Bonus: " + healthBonus;

            // total score
            totalScore = levelScore + healthBonus;
            totalScoreText = "Total Score: " + totalScore;
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            controllerButtonX = ScreenManager.Game.Content.Load<Texture2D>("Sprites/xboxControllerButtonX");
            controllerButtonY = ScreenManager.Game.Content.Load<Texture2D>("Sprites/xboxControllerButtonY");

            // check if we have unlocked impossible
            CheckIfUnlockedImpossible();

            // check if we have completed impossible
            CheckIfCompletedImpossible();

            // add to highscores
            AddHighscore();

            // set the completed level in the game progress
            SetCompletedLevel();
        }

        /// <summary>
        /// True only on Hard, when every other level is already completed on Hard for this player
        /// count and the current one is not. That means this completion is the one that finishes
        /// the set. It reads progress before SetCompletedLevel marks the current level, so
        /// LoadContent must keep that order or the result would always be false.
        /// </summary>
        private void CheckIfUnlockedImpossible()
        {
            // only for hard
            if (GameplayScreen.Difficulty != Difficulty.Hard)
            {
                unlockedImpossible = false;
                return;
            }
            
            // all 10 must be done (true), except the current unlocked level (false), when calculating the unlockedImpossible boolean
            unlockedImpossible = true;

            for (int i = 1; i <= GameSettings.NumberOfLevels; i++)
            {
                if (i != GameplayScreen.LevelNumber)
                    unlockedImpossible &= SaveManager.GameProgress.GetCompletedLevel(i, GameplayScreen.LogicalPlayers.Length, Difficulty.Hard);
                else
                    unlockedImpossible &= !SaveManager.GameProgress.GetCompletedLevel(i, GameplayScreen.LogicalPlayers.Length, Difficulty.Hard);
            }

            // if we have unlocked impossible, delay the menu entries more
            if (unlockedImpossible)
                menuEntriesDelay += TimeSpan.FromSeconds(1.5);
        }

        /// <summary>
        /// Same rule for Impossible: true only when this completion is the last one missing. It
        /// also relies on running before SetCompletedLevel.
        /// </summary>
        private void CheckIfCompletedImpossible()
        {
            // only for impossible
            if (GameplayScreen.Difficulty != Difficulty.Impossible)
            {
                completedImpossible = false;
                return;
            }

            // all impossible must be done (true), except the current level (false), when calculating the completedImpossible boolean
            completedImpossible = true;

            for (int i = 1; i <= GameSettings.NumberOfLevels; i++)
            {
                if (i != GameplayScreen.LevelNumber)
                    completedImpossible &= SaveManager.GameProgress.GetCompletedLevel(i, GameplayScreen.LogicalPlayers.Length, Difficulty.Impossible);
                else
                    completedImpossible &= !SaveManager.GameProgress.GetCompletedLevel(i, GameplayScreen.LogicalPlayers.Length, Difficulty.Impossible);
            }
        }

        private void AddHighscore()
        {
            string name = GetName();
            Highscore highscore = new Highscore(name, totalScore);

            // A returned position of 0 means the score did not make the list. Any other value is
            // shown in Draw and causes the highscores to be saved.
            highscorePosition = SaveManager.Highscores.AddHighscore(GameplayScreen.LevelNumber, GameplayScreen.LogicalPlayers.Length, GameplayScreen.Difficulty, highscore);

            // if our score made the highscore list, delay the menu entries a bit
            if (highscorePosition != 0)
                menuEntriesDelay += TimeSpan.FromSeconds(1.5);
        }

        /// <summary>
        /// Prefers the logical player on the pad stored in SaveManager.PlayerIndex, otherwise the
        /// first one. Needs at least one logical player, since an empty array throws at index 0.
        /// </summary>
        private string GetName()
        {
            // if local game, return the logged in profile name, if online game, return the first player index for that console
            for (int i = 0; i < GameplayScreen.LogicalPlayers.Length; i++)
            {
                if (GameplayScreen.LogicalPlayers[i].PlayerIndex == SaveManager.PlayerIndex)
                    return GameplayScreen.LogicalPlayers[i].Name;
            }
            return GameplayScreen.LogicalPlayers[0].Name;
        }

        private void SetCompletedLevel()
        {
            // Only a first completion marks progress and sets saveProgress, so replaying a
            // completed level writes nothing.
            if (!SaveManager.GameProgress.GetCompletedLevel(GameplayScreen.LevelNumber, GameplayScreen.LogicalPlayers.Length, GameplayScreen.Difficulty))
            {
                // store it in game progress
                SaveManager.GameProgress.SetCompletedLevel(GameplayScreen.LevelNumber, GameplayScreen.LogicalPlayers.Length, GameplayScreen.Difficulty);
                saveProgress = true;
            }
        }
        #endregion


        #region update and handle input
        /// <summary>
        /// Updates the state of the screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // if we completed impossible; go to credits
            if (completedImpossible)
            {
                // The credits start at -5 s, so their first header appears six seconds later.
                ScreenManager.AddScreen(new CreditsScreen(true, TimeSpan.FromSeconds(-5.0)), null);
                this.ScreenState = ScreenState.Hidden;
                elapsedTime = fadeDelay;
                // Update runs every frame, so clearing this keeps it to a single credits screen.
                completedImpossible = false;
            }

            // if we don't have focus, don't update elapsed time
            if (!otherScreenHasFocus)
                elapsedTime += gameTime.ElapsedGameTime;

            // if we are not saved, and the elapsed time passed the menuEntriesDelay, save
            if ((!saved) && (elapsedTime > menuEntriesDelay))
            {
                // Set first so the save is attempted once only, even when there is no storage
                // device and nothing gets written.
                saved = true;

                if (SaveManager.HasValidStorageDevice)
                {
                    // Set before the thread starts; if it were set afterwards, a fast Save could
                    // clear it first and the indicator would stay on.
                    saving = true;
                    // save on a seperate thread
                    new Thread(Save).Start();
                }
            }

            // increment saving dot counter
            if (saving)
            {
                savingDotCounter++;

                // (7 + 3) * 3 - 1 = 29, so the counter wraps after 30 updates.
                if (savingDotCounter > ((7 + 3) * 3) - 1)
                    savingDotCounter = 0;
            }
        }

        /// <summary>
        /// Runs on its own thread. Clearing saving at the end hides the indicator in Draw.
        /// </summary>
        private void Save()
        {
            // Each file is written only when this screen changed it.
            if (highscorePosition != 0)
                SaveManager.SaveHighscores();
            if (saveProgress)
                SaveManager.SaveGameProgress();

            saving = false;
        }

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            PlayerIndex playerIndex;

            // Before fadeDelay all input is ignored. Between fadeDelay and menuEntriesDelay, only
            // select or cancel is read, as a skip.
            if (elapsedTime >= menuEntriesDelay)
            {
                base.HandleInput(input, gameTime);

                // brag about score; xbox live only possible button at this time
                if (GameplayScreen.LogicalPlayers.Length == 1)
                {
                    // Bragging is single-player only, and only that player's pad can trigger it.
                    if (input.IsNewButtonPress(Buttons.Y, null, out playerIndex) && (playerIndex == GameplayScreen.LogicalPlayers[0].PlayerIndex))
                        ShowComposeMessage(playerIndex);
                }

                // show statistics screen
                if (input.IsNewButtonPress(Buttons.X, null, out playerIndex))
                {
                    ScreenManager.AddScreen(new StatisticsMenuScreen(GameplayScreen), null);
                    this.ScreenState = ScreenState.Hidden;
                }

            }
            // skipping is enabled; pressing menu select or cancel during the fade effect will cause it to skip
            else if (elapsedTime >= fadeDelay)
            {
                if (input.IsMenuSelect(null, out playerIndex) || input.IsMenuCancel(null, out playerIndex))
                {
                    // Jumping straight to menuEntriesDelay makes every reveal condition in Draw
                    // true at once, so the sound flags are set too and the cues never fire
                    // together. The save still starts on the next update that adds time, because
                    // its check is strictly greater than.
                    elapsedTime = menuEntriesDelay;
                    playedHealthBonusSound = true;
                    playedHighscoreSound = true;
                    playedLevelScoreSound = true;
                    playedTotalScoreSound = true;
                    playedUnlockedImpossibleSound = true;
                }

            }
        }

        private void ShowComposeMessage(PlayerIndex playerIndex)
        {
            // The guide can open between the IsVisible check and the calls, so
            // GuideAlreadyVisibleException is caught and the press is dropped.
            try
            {
                if (!Guide.IsVisible)
                {
                    // Null when no profile is signed in on that pad, which leads to the
                    // not-signed-in message box.
                    SignedInGamer signedInGamer = Gamer.SignedInGamers[playerIndex];
                    // show message
                    if (signedInGamer != null)
                    {
                        // communication setting not allowed
                        if (signedInGamer.Privileges.AllowCommunication == GamerPrivilegeSetting.Blocked)
                        {
                            Guide.BeginShowMessageBox(playerIndex,
                                            Strings.communicationNotAllowedTitle,
                                            Strings.communicationNotAllowedMessage,
                                            new string[] { "Ok." }, 0, MessageBoxIcon.None,
                                            null, null);
                        }
                        else
                        {
                            // brag about score
                            string message = string.Concat("Playing Magnetic Wars:\nI just scored ", totalScore.ToString("0,0"),
                                                            " on Level ", GameplayScreen.LevelNumber, " (", GameplayScreen.Difficulty, "). Beat that!\nFind it on Indie Games.");
                            // "0,0" inserts group separators and always shows at least two digits;
                            // e.g. 1234567 becomes "1,234,567" and 5 becomes "05". The separator
                            // follows the current culture.
                            Guide.ShowComposeMessage(playerIndex, message, null);
                        }
                    }
                    // profile isn't signed in
                    else
                    {
                        Guide.BeginShowMessageBox(playerIndex,
                                        Strings.profileNotSignedInTitle,
                                        Strings.profileNotSignedInMessage,
                                        new string[] { "Ok." }, 0, MessageBoxIcon.None,
                                         null, null);
                    }
                }
            }
            catch (GuideAlreadyVisibleException)
            { }
        }
        #endregion


        #region draw
        /// <summary>
        /// Draws the screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // fade the background to black only when we start showing the scores
            if (elapsedTime >= fadeDelay)
                ScreenManager.FadeBackBufferToBlack(100);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont regularFont = ScreenManager.SmallFont;
            SpriteFont menuFont = ScreenManager.LargeFont;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // write the "saving" text
            if (saving)
            {
                // "Saving" has six characters, so padding to 7, 8 or 9 gives one, two or three
                // dots for counter values 0-9, 10-19 and 20-29.
                string saveString = "Saving".PadRight(7 + savingDotCounter / 10, '.');
                spriteBatch.DrawString(regularFont, saveString, new Vector2(130f, 625f), Color.White);
            }

            // "level completed" text
            if ((elapsedTime >= TimeSpan.FromSeconds(2.0)) && (elapsedTime < TimeSpan.FromSeconds(4.5)))
            {
                string completedText = "Level Completed";
                Vector2 textOrigin = menuFont.MeasureString(completedText) / 2;
                spriteBatch.DrawString(menuFont, completedText, new Vector2(640, 360), Color.White, 0, textOrigin, 1.0f, SpriteEffects.None, 0);
            }

            // level score
            if (elapsedTime >= TimeSpan.FromSeconds(4.5))
                if (!playedLevelScoreSound)
                {
                    // Cues play from Draw, and each flag allows a single play; skipping sets all
                    // flags beforehand.
                    AudioManager.PlayCue("completed_level_score");
                    playedLevelScoreSound = true;
                }

            if (elapsedTime >= TimeSpan.FromSeconds(4.5))
            {
                // Full size until 5.375 s, then shrinks linearly to 0.75 at 5.625 s and stays
                // there; at 5.5 s, for example, the scale is 0.875.
                float levelScoreScale = elapsedTime < TimeSpan.FromSeconds(5.375) ? 1.0f :
                                                    Math.Max(0.75f, 6.375f - (float)elapsedTime.TotalSeconds);
                Vector2 textOrigin = menuFont.MeasureString(levelScoreText) / 2;
                // Score lines sit at fixed offsets above MenuPosition (250, 205 and 160, then 90
                // and 60 for the messages), so changing MenuPosition moves them all.
                spriteBatch.DrawString(menuFont, levelScoreText, MenuPosition - new Vector2(0, 250), Color.White, 0, textOrigin, levelScoreScale, SpriteEffects.None, 0);
            }

            // health bonus
            if (elapsedTime >= TimeSpan.FromSeconds(5.5))
                if (!playedHealthBonusSound)
                {
                    AudioManager.PlayCue("completed_level_score");
                    playedHealthBonusSound = true;
                }

            if (elapsedTime >= TimeSpan.FromSeconds(5.5))
            {
                // Same curve one second later: 1.0 until 6.375 s, and 0.75 from 6.625 s on.
                float healthBonusScale = elapsedTime < TimeSpan.FromSeconds(6.375) ? 1.0f :
                                                    Math.Max(0.75f, 7.375f - (float)elapsedTime.TotalSeconds);
                Vector2 textOrigin = menuFont.MeasureString(healthBonusText) / 2;
                spriteBatch.DrawString(menuFont, healthBonusText, MenuPosition - new Vector2(0, 205), new Color(255, 80, 120), // pink/red colour
                                        0, textOrigin, healthBonusScale, SpriteEffects.None, 0);
            }

            // total score
            if (elapsedTime >= TimeSpan.FromSeconds(6.5))
                if (!playedTotalScoreSound)
                {
                    AudioManager.PlayCue("completed_level_score");
                    playedTotalScoreSound = true;
                }


            if (elapsedTime >= TimeSpan.FromSeconds(6.5))
            {
                Vector2 textOrigin = menuFont.MeasureString(totalScoreText) / 2;
                spriteBatch.DrawString(menuFont, totalScoreText, MenuPosition - new Vector2(0, 160), Color.White, 0, textOrigin, 1.0f, SpriteEffects.None, 0);
            }

            // highscore screen
            if ((highscorePosition != 0) && (elapsedTime >= TimeSpan.FromSeconds(8.0)))
            {
                if (!playedHighscoreSound)
                {
                    AudioManager.PlayCue("completed_level_reached_highscore");
                    playedHighscoreSound = true;
                }

                // Appears at 8 s, the base menuEntriesDelay.
                string highscoreMessage = "You made position " + highscorePosition + " on the high score list!";
                Vector2 textOrigin = regularFont.MeasureString(highscoreMessage) / 2;
                spriteBatch.DrawString(regularFont, highscoreMessage, MenuPosition - new Vector2(0, 90), Color.LightBlue, 0, textOrigin, 1.0f, SpriteEffects.None, 0);
            }

            // unlocked impossible message screen
            if ((unlockedImpossible) && (elapsedTime >= TimeSpan.FromSeconds(9.5)))
            {
                if (!playedUnlockedImpossibleSound)
                {
                    AudioManager.PlayCue("completed_level_unlocked_impossible");
                    playedUnlockedImpossibleSound = true;
                }

                string unlockedImpossibleMessage = "You unlocked all Impossible levels!";
                Vector2 textOrigin = regularFont.MeasureString(unlockedImpossibleMessage) / 2;
                spriteBatch.DrawString(regularFont, unlockedImpossibleMessage, MenuPosition - new Vector2(0, 60), Color.LightBlue, 0, textOrigin, 1.0f, SpriteEffects.None, 0);
            }

            // controllers keys for statistics and xbox live
            if (elapsedTime >= menuEntriesDelay)
            {
                // Button hints are placed from the right edge of the target resolution. The Y hint
                // appears only in single-player, matching HandleInput.
                spriteBatch.Draw(controllerButtonX, new Vector2(MainGame.TargetResolutionWidth - 386, 690 - 82), null, Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                spriteBatch.DrawString(regularFont, "Show statistics", new Vector2(MainGame.TargetResolutionWidth - 340, 690 - 75), Color.White);

                if (GameplayScreen.LogicalPlayers.Length == 1)
                {
                    spriteBatch.Draw(controllerButtonY, new Vector2(MainGame.TargetResolutionWidth - 407, 690 - 119), null, Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(regularFont, "Brag about score", new Vector2(MainGame.TargetResolutionWidth - 361, 690 - 112), Color.White);
                }
            }
            spriteBatch.End();

            // draw all the menu entries, when elapsedTime is in range
            if (elapsedTime >= menuEntriesDelay)
                base.Draw(gameTime);
        }
        #endregion
    }
}
