using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    /// <summary>
    /// Screen where players join, select a level and difficulty, and share their high scores.
    /// </summary>
    class StartGameScreen : Screen
    {
        #region Fields

        // Logical players
        public List<LogicalPlayer> LogicalPlayers { get; private set; }

        // Readout properties
        PlayerIndex messagePlayer;
        /// <summary>
        /// Set when a share starts and read by the message steps on later frames, after Guide
        /// callbacks.
        /// </summary>
        string messageText;

        // Display level select
        LevelSelectGrid levelSelectGrid;

        // Display level highscores
        Highscore[] levelHighscores;

        // Button graphics
        Texture2D controllerButtonA;
        Texture2D controllerButtonB;
        Texture2D controllerButtonY;
        Texture2D pixel;

        /// <summary>
        /// Show message state.
        /// </summary>
        enum MessageState
        {
            /// <summary>
            /// Update runs one step per frame while the Guide is hidden. Each Show step returns to
            /// Wait once its box is opened. ShowTypeSelect stays put, and TypePromptCallback moves
            /// it on.
            /// </summary>
            ShowTypeSelect,
            SendMessage,
            ShowNotSignedInMessage,
            ShowScoreNotFoundMessage,
            ShowScoresNotFoundMessage,
            ShowCommunicationsNotAllowedMessage,
            Wait
        }

        // The current message state
        MessageState messageState = MessageState.Wait;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public StartGameScreen()
        {
            // Create LevelSelectGrid
            levelSelectGrid = new LevelSelectGrid(GameSettings.NumberOfLevels, this);

            // Create LogicalPlayers
            LogicalPlayers = new List<LogicalPlayer>();

            // Create event handlers for when a gamer signs in or out
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            // The static events keep this screen alive and receiving sign-in changes until
            // UnloadContent unsubscribes.
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            // Load button graphics
            controllerButtonA = content.Load<Texture2D>(@"Sprites/xboxControllerButtonA");
            controllerButtonB = content.Load<Texture2D>(@"Sprites/xboxControllerButtonB");
            controllerButtonY = content.Load<Texture2D>(@"Sprites/xboxControllerButtonY");

            pixel = content.Load<Texture2D>(@"Sprites/pixel");

            // Add main player
            AddNewPlayer(ControllingPlayer.Value);

            // Load level select graphics
            levelSelectGrid.LoadContent();
        }

        public override void UnloadContent()
        {
            // Stop reacting to sign-ins and sign-outs once this screen is gone
            SignedInGamer.SignedIn -= SignedInGamer_SignedIn;
            SignedInGamer.SignedOut -= SignedInGamer_SignedOut;
        }

        /// <summary>
        /// Updates the background screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The grid updates even while the Guide is open.
            levelSelectGrid.Update(gameTime);

            try
            {
                // Only read new messages when the Guide isn't visible.
                if (!Guide.IsVisible)
                {
                    // Wait has no case, so nothing is opened. If a call below throws because the
                    // Guide appeared meanwhile, the state has not changed yet and the step is
                    // retried next frame.
                    switch (messageState)
                    {
                        case MessageState.ShowTypeSelect:
                            ShowTypeSelect();
                            break;

                        case MessageState.SendMessage:
                            SendMessage();
                            break;

                        case MessageState.ShowNotSignedInMessage:
                            ShowNotSignedInMessage();
                            break;

                        case MessageState.ShowScoreNotFoundMessage:
                            ShowScoreNotFoundMessage();
                            break;

                        case MessageState.ShowScoresNotFoundMessage:
                            ShowScoresNotFoundMessage();
                            break;

                        case MessageState.ShowCommunicationsNotAllowedMessage:
                            ShowCommunicationsNotAllowedMessage();
                            break;
                    }
                }
            }
            catch (GuideAlreadyVisibleException)
            {
            }
        }


        #region Sharing score

        /// <summary>
        /// Ask for showing a single level score at a time, or all level scores with selected difficulty
        /// </summary>
        void ShowTypeSelect()
        {
            // Ask for showing a single level score at a time, or all level scores with selected difficulty
            Guide.BeginShowMessageBox(messagePlayer,
                                      Strings.selectBragTypeTitle,
                                      Strings.selectBragTypeMessage,
                                      new string[] { 
                                          "Selected level and difficulty", 
                                          "All levels on selected difficulty", 
                                          "Cancel" },
                                      0,
                                      MessageBoxIcon.None,
                                      TypePromptCallback,
                                      null);
        }

        /// <summary>
        /// State-changing callback triggered by a new message prompt.
        /// </summary>
        void TypePromptCallback(IAsyncResult result)
        {
            // The result is null when the box is dismissed without a choice. The third button,
            // Cancel, falls to the default case.
            int? choice = Guide.EndShowMessageBox(result);
            if (choice.HasValue)
            {
                switch (choice.Value)
                {
                    case 0:
                        GetMessageText(true);
                        break;

                    case 1:
                        GetMessageText(false);
                        break;

                    default:
                        messageState = MessageState.Wait;
                        break;
                }
            }
            else
            {
                messageState = MessageState.Wait;
            }
        }

        /// <summary>
        /// Initializes the messageText string to be sent.
        /// </summary>
        void GetMessageText(bool singleLevel)
        {
            // Null when no profile is signed in on that pad.
            SignedInGamer gamer = Gamer.SignedInGamers[messagePlayer];
            if (gamer != null)
            {
                // Check if sharing is allowed
                if (gamer.Privileges.AllowCommunication == GamerPrivilegeSetting.Blocked)
                {
                    messageState = MessageState.ShowCommunicationsNotAllowedMessage;
                }
                else
                {
                    // Get highscores from either level or all levels
                    if (singleLevel)
                    {
                        messageText = GetSingleLevelScoreText(gamer);
                    }
                    else
                    {
                        messageText = GetAllLevelScoresText(gamer);
                    }

                    if (messageText != null)
                    {
                        messageState = MessageState.SendMessage;
                    }
                    else
                    {
                        if (singleLevel)
                        {
                            messageState = MessageState.ShowScoreNotFoundMessage;
                        }
                        else
                        {
                            messageState = MessageState.ShowScoresNotFoundMessage;
                        }
                    }
                }
            }
            else
            {
                messageState = MessageState.ShowNotSignedInMessage;
            }
        }

        /// <summary>
        /// Get highscore for single level from current selection, and return as a string, or return null if highscore is not found
        /// </summary>
        string GetSingleLevelScoreText(SignedInGamer gamer)
        {
            string gamertag = gamer.Gamertag;
            // Only the first entry with this gamertag is used. levelHighscores holds the selected
            // level, player count and difficulty.
            for (int i = 0; i < levelHighscores.Length; i++)
            {
                if (levelHighscores[i].Name == gamertag)
                {
                    // "0,0" adds group separators and keeps at least two digits, so 12345 becomes
                    // 12,345 and 5 becomes 05.
                    return "Playing Magnetic Wars:\nMy best score on Level " + levelSelectGrid.SelectedLevel +
                        " (" + levelSelectGrid.SelectedDifficulty + ") is " + levelHighscores[i].Score.ToString("0,0") + ". Beat that!\nFind it on Indie Games.";
                }
            }

            return null;
        }

        /// <summary>
        /// Get highscore for all levels from current difficulty selection, and return as a string, or return null if highscore is not found
        /// </summary>
        string GetAllLevelScoresText(SignedInGamer gamer)
        {
            string gamertag = gamer.Gamertag;
            string scoreList = "Magnetic Wars High Scores on " + levelSelectGrid.SelectedDifficulty + ":";

            bool highscoresFound = false;

            // Loop through each level, then loop through highscores on this level
            for (int level = 0; level < GameSettings.NumberOfLevels; level++)
            {
                // Levels are numbered from 1 here. Scores are kept per player count, so two-player
                // scores are separate.
                Highscore[] highscores = SaveManager.Highscores.GetHighscores(level + 1, LogicalPlayers.Count, levelSelectGrid.SelectedDifficulty);

                for (int i = 0; i < highscores.Length; i++)
                {
                    if (highscores[i].Name == gamertag)
                    {
                        scoreList += "\n [" + (level + 1) + "] - " + highscores[i].Score.ToString("0,0");
                        highscoresFound = true;
                        // The loop stops at the first matching entry, so each level adds at most
                        // one line.
                        break;
                    }
                }
            }

            if (highscoresFound)
            {
                return scoreList.Trim();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Handles asking gamer to share text
        /// </summary>
        void SendMessage()
        {
            // Ensure that the message text does not exceed 255 max length
            if (messageText.Length > 255)
            {
                // Compose text is capped at 255 characters. A 300-character list loses its last
                // 45, possibly in mid-line.
                messageText = messageText.Substring(0, 255);
            }

            Guide.ShowComposeMessage(messagePlayer, messageText, null);

            messageState = MessageState.Wait;
        }

        /// <summary>
        /// Update message state: show not signed-in message
        /// </summary>
        void ShowNotSignedInMessage()
        {
            Guide.BeginShowMessageBox(messagePlayer,
                Strings.profileNotSignedInTitle,
                Strings.profileNotSignedInMessage,
                new string[] { "Ok." },
                0,
                MessageBoxIcon.None,
                null,
                null);
            // The state goes back to Wait as soon as the box opens; an Ok-only box needs no
            // callback.
            messageState = MessageState.Wait;
        }

        /// <summary>
        /// Update message state: show highscore for current level not found message
        /// </summary>
        void ShowScoreNotFoundMessage()
        {
            Guide.BeginShowMessageBox(messagePlayer,
                Strings.noHighscoreFoundTitle,
                Strings.noHighscoreFoundMessage,
                new string[] { "Ok." },
                0,
                MessageBoxIcon.None,
                null,
                null);
            messageState = MessageState.Wait;
        }

        /// <summary>
        /// Update message state: show highscores for all levels within current difficulty not found message
        /// </summary>
        void ShowScoresNotFoundMessage()
        {
            Guide.BeginShowMessageBox(messagePlayer,
                Strings.noHighscoresFoundTitle,
                Strings.noHighscoresFoundMessage,
                new string[] { "Ok." },
                0,
                MessageBoxIcon.None,
                null,
                null);
            messageState = MessageState.Wait;
        }

        /// <summary>
        /// Update message state,: show communications not allowed message
        /// </summary>
        void ShowCommunicationsNotAllowedMessage()
        {
            Guide.BeginShowMessageBox(messagePlayer,
                Strings.communicationNotAllowedTitle,
                Strings.communicationNotAllowedMessage,
                new string[] { "Ok." },
                0,
                MessageBoxIcon.None,
                null,
                null);
            messageState = MessageState.Wait;
        }

        #endregion

        /// <summary>
        /// Gets the currently highscore for the selected level and player index
        /// </summary>
        public void UpdateHighscores()
        {
            // With no players the previous array is kept. Scores depend on the player count, so
            // joining or leaving refreshes them.
            if (LogicalPlayers.Count > 0)
            {
                levelHighscores = SaveManager.Highscores.GetHighscores(levelSelectGrid.SelectedLevel, LogicalPlayers.Count, levelSelectGrid.SelectedDifficulty);
            }
        }

        /// <summary>
        /// Respond to user input, changing menu selection.
        /// </summary>
        public override void HandleInput(InputState input, GameTime gameTime)
        {
            // The loop runs backwards because RemovePlayer can take the current player out of the
            // list, and earlier indices stay valid.
            for (int i = LogicalPlayers.Count - 1; i >= 0; i--)
            {
                LogicalPlayer player = LogicalPlayers[i];

                PlayerIndex playerIndex;

                // Each player steers the same grid from their own pad, so two presses in one frame
                // move it twice.
                if (input.IsMenuDown(player.PlayerIndex))
                {
                    AudioManager.PlayCue("menu_entry_changed");
                    levelSelectGrid.Down();
                    UpdateHighscores();
                }
                else if (input.IsMenuUp(player.PlayerIndex))
                {
                    AudioManager.PlayCue("menu_entry_changed");
                    levelSelectGrid.Up();
                    UpdateHighscores();
                }
                else if (input.IsMenuRight(player.PlayerIndex, out playerIndex))
                {
                    AudioManager.PlayCue("menu_entry_changed");
                    levelSelectGrid.Right();
                    UpdateHighscores();
                }
                else if (input.IsMenuLeft(player.PlayerIndex, out playerIndex))
                {
                    AudioManager.PlayCue("menu_entry_changed");
                    levelSelectGrid.Left();
                    UpdateHighscores();
                }
                else if (input.IsMenuSelect(player.PlayerIndex, out playerIndex))
                {
                    // Locked combinations of level, player count and difficulty only play the
                    // failure cue.
                    if (SaveManager.GameProgress.IsAllowedToPlay(levelSelectGrid.SelectedLevel, LogicalPlayers.Count, levelSelectGrid.SelectedDifficulty))
                    {
                        AudioManager.PlayCue("menu_entry_selected");
                        StartGame(playerIndex);
                    }
                    else
                    {
                        AudioManager.PlayCue("menu_entry_failed");
                    }
                }
                else if (input.IsMenuCancel(player.PlayerIndex, out playerIndex))
                {
                    // Cancel removes only the player who pressed it.
                    RemovePlayer(player);
                }
            }

            // Add new player if A button is pressed and there is only 1 player
            PlayerIndex newPlayerIndex;

            // Any pad may join, up to two players. AddNewPlayer ignores a pad that has already
            // joined.
            if (input.IsNewButtonPress(Buttons.A, null, out newPlayerIndex) && LogicalPlayers.Count < 2)
            {
                AddNewPlayer(newPlayerIndex);
            }

            // Brag about highscores if Y button is pressed
            if (LogicalPlayers.Count == 1 && input.IsNewButtonPress(Buttons.Y, LogicalPlayers[0].PlayerIndex, out newPlayerIndex))
            {
                messageState = MessageState.ShowTypeSelect;
                messagePlayer = newPlayerIndex;
                return;
            }
        }

        /// <summary>
        /// Starts a new gameplay screen
        /// </summary>
        void StartGame(PlayerIndex playerIndex)
        {
            // Check if players are allowed to save (always starting game with main player)
            if (MainProfilePresent())
            {
                // Switch to playing game state and create loading screen
                ScreenManager.GameState = GameState.Playing;
                for (int i = 0; i < LogicalPlayers.Count; i++)
                {
                    // Colours follow list order, so after the first player leaves, the remaining
                    // player takes the first colour.
                    LogicalPlayers[i].Color = Player.GetColor(i);
                }
                // ToArray passes a copy of the list, so later joins or leaves on this screen do
                // not reach the gameplay screen.
                LoadingScreen.Load(ScreenManager, false, null, new GameplayScreen(LogicalPlayers.ToArray(), levelSelectGrid.SelectedLevel, levelSelectGrid.SelectedDifficulty));
            }
            else
            {
                try
                {
                    // Show message if main player is not present
                    if (!Guide.IsVisible)
                    {
                        Guide.BeginShowMessageBox(playerIndex,
                            Strings.mainProfileNotPresentTitle,
                            Strings.mainProfileNotPresentMessage,
                            new string[] { "Ok." },
                            0,
                            MessageBoxIcon.None,
                            null,
                            null);
                    }
                }
                catch (GuideAlreadyVisibleException)
                {
                }
            }
        }

        /// <summary>
        /// Check if LogicalPlayers contains main profile
        /// </summary>
        bool MainProfilePresent()
        {
            // The comparison is by pad, so the game starts only if the pad in
            // SaveManager.PlayerIndex has joined.
            PlayerIndex mainPlayerPlayerIndex = SaveManager.PlayerIndex;
            for (int i = 0; i < LogicalPlayers.Count; i++)
            {
                if (LogicalPlayers[i].PlayerIndex == mainPlayerPlayerIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a new user if no logged in user has the correct player index.
        /// </summary>
        void AddNewPlayer(PlayerIndex playerIndex)
        {
            bool isNewPlayer = true;
            // The guest number is the count of existing guests plus one. With one guest already
            // present, the new player is "Guest 2".
            int numberOfGuests = 1;
            
            // Check for logged in users and guests
            for (int i = 0; i < LogicalPlayers.Count; i++)
            {
                if (LogicalPlayers[i].PlayerIndex == playerIndex)
                {
                    isNewPlayer = false;
                }
                if (LogicalPlayers[i].IsGuest)
                {
                    numberOfGuests++;
                }
            }

            if (isNewPlayer)
            {
                LogicalPlayer logicalPlayer = new LogicalPlayer("Guest " + numberOfGuests, playerIndex);
                // The index is taken before Add, so the new player gets the colour of its slot.
                logicalPlayer.Color = Player.GetColor(LogicalPlayers.Count);
                // Replaces the guest name and flag when someone is signed in on this pad.
                GetGamerInfo(logicalPlayer);
                LogicalPlayers.Add(logicalPlayer);
                UpdateHighscores();
            }
        }

        /// <summary>
        /// Gets PlayerIndex, GamerPicture and Name. Attempts to do it locally with profiles already in memory, and if not, fetches it from gamers live profile async
        /// </summary>
        void GetGamerInfo(LogicalPlayer player)
        {
            foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
            {
                // Every signed-in gamer is checked, and only the one on this player's pad is
                // copied.
                if (gamer.PlayerIndex == player.PlayerIndex)
                {
                    // Get texture from GamerPictureManager
                    Texture2D gamerPicture = ScreenManager.GamerPictureManager.GetGamerPicture(gamer);

                    // If gamerpicture was not found locally in memory, fetch it async
                    if (gamerPicture != null)
                    {
                        player.GamerPicture = gamerPicture;
                    }
                    else
                    {
                        // The picture arrives later, on completion; until then DrawPlayers shows
                        // "?".
                        gamer.BeginGetProfile(result =>
                        {
                            // Get gamerpicture
                            player.GamerPicture = (result.AsyncState as Gamer).EndGetProfile(result).GamerPicture;
                        },
                        gamer);
                    }

                    // Get gamertag
                    player.Name = gamer.Gamertag;
                    player.IsGuest = false;
                }
            }
        }

        /// <summary>
        /// Sign in event handler, get info from gamer who signed in, into corresponding LogicalPlayer
        /// </summary>
        void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            for (int i = 0; i < LogicalPlayers.Count; i++)
            {
                // Only players who have already joined are refreshed; signing in does not add a
                // player.
                if (LogicalPlayers[i].PlayerIndex == e.Gamer.PlayerIndex)
                {
                    GetGamerInfo(LogicalPlayers[i]);
                }
            }
        }

        /// <summary>
        /// Sign out event handler, change LogicalPlayer to guest
        /// </summary>
        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            // Get total number of guests
            int numberOfGuests = 1;
            // Guests are counted before the change, so the gamer signing out, who is not yet a
            // guest, gets the next number.
            for (int i = 0; i < LogicalPlayers.Count; i++)
            {
                if (LogicalPlayers[i].IsGuest)
                {
                    numberOfGuests++;
                }
            }

            // Change LogicalPlayer
            for (int i = 0; i < LogicalPlayers.Count; i++)
            {
                if (LogicalPlayers[i].PlayerIndex == e.Gamer.PlayerIndex)
                {
                    LogicalPlayers[i].Name = "Guest " + numberOfGuests;
                    LogicalPlayers[i].IsGuest = true;
                    LogicalPlayers[i].GamerPicture = null;
                }
            }
        }

        /// <summary>
        /// Removes a player, and exits if there are no more players
        /// </summary>
        void RemovePlayer(LogicalPlayer player)
        {
            // Removal is by reference, and the remaining player moves to the first slot.
            LogicalPlayers.Remove(player);
            UpdateHighscores();

            if (LogicalPlayers.Count == 0)
            {
                ExitScreen();
            }
        }

        /// <summary>
        /// Draws all graphics for this screen
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darkens the screens beneath before this screen draws on top.
            ScreenManager.FadeBackBufferToBlack(100);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Draw level select grid
            levelSelectGrid.Draw(gameTime, spriteBatch);

            // Draw graphics
            DrawHighscores(spriteBatch);
            DrawPlayers(spriteBatch);
            DrawButtons(spriteBatch);
            DrawDividers(spriteBatch);

            spriteBatch.End();
        }

        /// <summary>
        /// Draw high scores
        /// </summary>
        private void DrawHighscores(SpriteBatch spriteBatch)
        {
            // Title
            spriteBatch.DrawString(ScreenManager.LargeFont, "High Scores:", new Vector2(812, 100), Color.White);
                
            // Loop through each score
            for (int i = 0; i < levelHighscores.Length; i++)
            {
                // Get color
                Color color;
                if (i == 0)
                    color = Color.Gold;
                else if (i == 1)
                    color = Color.Silver;
                else
                    color = Color.White;

                // PadRight and PadLeft never truncate, so a name longer than 15 characters pushes
                // its score to the right.
                string scoreText = levelHighscores[i].Name.PadRight(15) + levelHighscores[i].Score.ToString().PadLeft(9);

                // Rows are 21 px apart starting at y = 158, so the third score sits at 200.
                spriteBatch.DrawString(ScreenManager.SmallFont, scoreText,
                    new Vector2(815, 158 + 21 * i), color);
            }
        }

        /// <summary>
        /// Draw players
        /// </summary>
        void DrawPlayers(SpriteBatch spriteBatch)
        {
            // This is the horizontal step between the two player slots: the first starts at x =
            // 158, the second at 503.
            int distance = 345;

            // Loop through logicalplayers
            for (int i = 0; i < LogicalPlayers.Count; i++)
            {
                // Draw gamer picture if available, or a "?"
                if (LogicalPlayers[i].GamerPicture != null)
                {
                    spriteBatch.Draw(LogicalPlayers[i].GamerPicture, new Vector2(158 + distance * i, 72), Color.White);
                }
                else
                {
                    spriteBatch.DrawString(ScreenManager.LargeFont, "?",
                        new Vector2(173 + distance * i, 80), Color.White);
                }

                // Draw gamertag
                spriteBatch.DrawString(ScreenManager.SmallFont, LogicalPlayers[i].Name,
                        new Vector2(158 + distance * i, 140), Player.GetColor(i));

                // Draw "leave game" for this player
                spriteBatch.Draw(controllerButtonB,
                        new Vector2(236 + distance * i, 86),
                        null, Color.White, 0, Vector2.Zero, .5F, SpriteEffects.None, 0);

                spriteBatch.DrawString(ScreenManager.SmallFont, "Leave\ngame",
                        new Vector2(284 + distance * i, 80), Color.White);
            }

            // Draw "Press A to join game" for each non-present user

            for (int i = LogicalPlayers.Count; i < 2; i++)
            {
                // Slots after the joined players, up to two, show the join prompt.
                spriteBatch.DrawString(ScreenManager.SmallFont, "Press",
                    new Vector2(170 + distance * i, 86), Color.White);

                spriteBatch.Draw(controllerButtonA,
                    new Vector2(249 + distance * i, 78),
                    null, Color.White, 0, Vector2.Zero, .5F, SpriteEffects.None, 0);

                spriteBatch.DrawString(ScreenManager.SmallFont, "to join game",
                    new Vector2(172 + distance * i, 117), Color.White);
            }
        }

        /// <summary>
        /// Draws graphics for button commands
        /// </summary>
        void DrawButtons(SpriteBatch spriteBatch)
        {
            SpriteFont font = ScreenManager.LargeFont;

            // Draw "start game" description
            spriteBatch.Draw(controllerButtonA,
                        new Vector2(230, 570),
                        null, Color.White, 0, Vector2.Zero, .75F, SpriteEffects.None, 0);

            spriteBatch.DrawString(font, "Start Game",
                new Vector2(310, 575), Color.White);

            // Draw "Back" description
            spriteBatch.Draw(controllerButtonB,
                        new Vector2(730, 570),
                        null, Color.White, 0, Vector2.Zero, .75F, SpriteEffects.None, 0);
            
            spriteBatch.DrawString(font, "Back",
                new Vector2(810, 575), Color.White);

            // Draw "share score"
            if (LogicalPlayers.Count == 1)
            {
                spriteBatch.Draw(controllerButtonY,
                            new Vector2(834, 489),
                            null, Color.White, 0, Vector2.Zero, .5F, SpriteEffects.None, 0);
                spriteBatch.DrawString(ScreenManager.SmallFont, "Brag about scores",
                    new Vector2(880, 496), Color.White);
            }
        }

        /// <summary>
        /// Draw graphical dividers
        /// </summary>
        void DrawDividers(SpriteBatch spriteBatch)
        {
            // Vertical rule at x = 800 that separates the scores column, whose title starts at
            // 812.
            spriteBatch.Draw(pixel, new Rectangle(800, 80, 1, 444), new Color(Color.White, 150));
            spriteBatch.Draw(pixel, new Rectangle(136, 170, 652, 1), new Color(Color.White, 150));
            spriteBatch.Draw(pixel, new Rectangle(136, 535, 1008, 1), new Color(Color.White, 150));
            spriteBatch.Draw(pixel, new Rectangle(475, 80, 1, 80), new Color(Color.White, 150));
        }
    }
}
