/*
 * Runs the top-level menu. The constructor builds New Game, Options, an Unlock Full Game entry
 * only in trial mode, and Exit, and wires each entry's Selected event to a handler in this class.
 * Update drops the unlock entry once trial mode ends. HandleInput adds X and Y shortcuts outside
 * the menu list, and Draw overlays hint text and button icons after the base menu is drawn. Each
 * Guide call is guarded by an IsVisible check plus a catch for GuideAlreadyVisibleException, so a
 * second attempt to open the system guide is ignored.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        /// <summary>
        /// Null unless the menu was built in trial mode. Update relies on this null check so the
        /// entry is removed only once.
        /// </summary>
        private MenuEntry unlockFullGameMenuEntry;

        private Texture2D controllerButtonX;
        private Texture2D controllerButtonY;

        /// <summary>
        /// When true, Draw adds a hint line with colored LT and RT labels.
        /// </summary>
        private bool drawLTRT;


        public MainMenuScreen(bool drawLTRT)
        {
            this.drawLTRT = drawLTRT;

            // Create our menu entries.
            MenuEntry playGameMenuEntry = new MenuEntry("New Game");
            
            MenuEntry optionsMenuEntry = new MenuEntry("Options");

            MenuEntry exitMenuEntry = new MenuEntry("Exit");
            
            // Hook up menu event handlers.
            playGameMenuEntry.Selected += NewGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            // Exit shares the cancel path, so choosing it and pressing back behave the same. Both
            // lead to the sell screen in trial mode and to the exit confirmation otherwise.
            exitMenuEntry.Selected += OnCancel;
            
            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(optionsMenuEntry);

            // Inserted after Options and before Exit, so Exit stays the last entry in either mode.
            if (Guide.IsTrialMode)
            {
                unlockFullGameMenuEntry = new MenuEntry("Unlock Full Game");
                unlockFullGameMenuEntry.Selected += UnlockFullGameMenuEntrySelected;
                MenuEntries.Add(unlockFullGameMenuEntry);
            }

            MenuEntries.Add(exitMenuEntry);

            MenuPosition = new Vector2(640, 460);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            ContentManager content = ScreenManager.Game.Content;
            controllerButtonX = content.Load<Texture2D>("Sprites/xboxControllerButtonX");
            controllerButtonY = content.Load<Texture2D>("Sprites/xboxControllerButtonY");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Once trial mode ends the entry is removed. The selection then resets to 0 so it
            // cannot point past the shorter list; with four entries, index 3 would be out of range
            // once only three remain.
            if (unlockFullGameMenuEntry != null && !Guide.IsTrialMode)
            {
                MenuEntries.Remove(unlockFullGameMenuEntry);
                unlockFullGameMenuEntry = null;
                selectedEntry = 0;
            }
        }

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            base.HandleInput(input, gameTime);

            PlayerIndex playerIndex;

            // Return to the start screen
            if (input.IsNewButtonPress(Buttons.X , null, out playerIndex))
            {
                // Goes back to the start screen through the loading screen.
                LoadingScreen.Load(ScreenManager, false, null, new Screen[] { new StartScreen() });
            }
            // Post a message about this game
            if (input.IsNewButtonPress(Buttons.Y , null, out playerIndex))
            {
                ShowComposeMessage(playerIndex);
            }
        }

        private void ShowComposeMessage(PlayerIndex playerIndex)
        {
            try
            {
                // IsVisible is checked first; the catch below covers the guide opening between
                // this check and the Guide call.
                if (!Guide.IsVisible)
                {
                    // Looks up the profile signed in on the pad that pressed Y. A null result gets
                    // its own not-signed-in message box.
                    SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];

                    if (gamer != null)
                    {
                        // A profile whose communication privilege is Blocked gets an explanation
                        // box instead of the compose screen.
                        if (gamer.Privileges.AllowCommunication == GamerPrivilegeSetting.Blocked)
                        {
                            Guide.BeginShowMessageBox(playerIndex,
                                                      Strings.communicationNotAllowedTitle,
                                                      Strings.communicationNotAllowedMessage,
                                                      new string[] { "Ok." },
                                                      0,
                                                      MessageBoxIcon.None,
                                                      null, null);
                        }
                        else
                        {
                            string message = "Check out Magnetic Wars on Indie Games! A new kind of shooter for one or two players with 20 challenging levels! And it's only 80 points!";

                            Guide.ShowComposeMessage(playerIndex, message, null);
                        }
                    }
                    else
                    {
                        Guide.BeginShowMessageBox(playerIndex,
                                                  Strings.profileNotSignedInTitle,
                                                  Strings.profileNotSignedInMessage,
                                                  new string[] { "Ok." },
                                                  0,
                                                  MessageBoxIcon.None,
                                                  null, null);
                    }
                }
            }
            catch (GuideAlreadyVisibleException)
            {

            }
        }


        void NewGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The new screen is controlled by the pad that made the selection. This menu is marked
            // Hidden rather than removed.
            ScreenManager.AddScreen(new StartGameScreen(), e.PlayerIndex);
            this.ScreenState = MagneticWars.ScreenState.Hidden;
        }


        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Unlike New Game, Options is added with no controlling player.
            ScreenManager.AddScreen(new OptionsMenuScreen(new Vector2(640, 410), true, false), null);
            this.ScreenState = MagneticWars.ScreenState.Hidden;
        }

        private void UnlockFullGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            try
            {
                if (!Guide.IsVisible)
                {
                    PlayerIndex playerIndex = e.PlayerIndex;

                    // When the pad's player cannot buy, a message box explains why instead of
                    // opening the marketplace.
                    if (playerIndex.CanBuyGame())
                    {
                        Guide.ShowMarketplace(playerIndex);
                    }
                    else
                    {
                        Guide.BeginShowMessageBox(playerIndex,
                                                  Strings.purchaseNotAllowedTitle,
                                                  Strings.purchaseNotAllowedMessage,
                                                  new string[] { "Ok." },
                                                  0,
                                                  MessageBoxIcon.None,
                                                  null, null);
                    }
                }
            }
            catch (GuideAlreadyVisibleException)
            {

            }
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // In trial mode, leaving goes to the sell screen with no confirmation.
            if (Guide.IsTrialMode)
            {
                ScreenManager.AddScreen(new SellScreen(), null);
                this.ScreenState = MagneticWars.ScreenState.Hidden;
            }
            else
            {
                const string message = "Are you sure you want\n to exit the game?";

                MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message);

                // Only Accepted is hooked, so the game exits only when the box is accepted.
                confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

                ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
            }
        }

        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.SmallFont;

            // These overlays are drawn after base.Draw, so they appear on top of the menu entries.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            if (drawLTRT)
            {
                // The blanks in this string leave room for the LT and RT labels, drawn next in
                // their own colors at x = 186 and 228.
                spriteBatch.DrawString(font, "Try   /  ", new Vector2(130, 624), Color.White);
                spriteBatch.DrawString(font, "LT", new Vector2(186, 624), new Color(255, 150, 50));
                spriteBatch.DrawString(font, "RT", new Vector2(228, 624), new Color(50, 200, 255));
            }

            // Each button icon is drawn at half scale, with its label 46 units to the right (827
            // to 873, 877 to 923).
            spriteBatch.Draw(controllerButtonX, new Vector2(827, 613), null, Color.White, 0, Vector2.Zero, .5f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Back to Start Screen", new Vector2(873, 620), Color.White);


            spriteBatch.Draw(controllerButtonY, new Vector2(877, 576), null, Color.White, 0, Vector2.Zero, .5f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Tell a Friend", new Vector2(923, 583), Color.White);

            spriteBatch.End();
        }
    }
}
