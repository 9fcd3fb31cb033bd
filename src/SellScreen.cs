/*
 * Shown during a trial, this screen advertises the full game and offers buying, quitting or going
 * back. Update closes the screen as soon as the game is no longer in trial mode, such as after a
 * purchase. A asks for confirmation before exiting the game, B closes the screen and X opens the
 * purchase flow through the Guide. Draw centres the sales text and places controller button icons
 * next to their labels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    internal class SellScreen : Screen
    {
        private const string unlockText = "Unlock the full version\n  of Magnetic Wars to:";
        private const string featureOneText = "* Play sixteen additional levels,\n   by yourself or with a friend";
        private const string featureTwoText = "* Investigate if you (still)\n are a true Super Player!";
        private const string featureThreeText = "Buy the full game for just 80 MS Points!";

        private Texture2D controllerButtonA;
        private Texture2D controllerButtonB;
        private Texture2D controllerButtonX;

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            controllerButtonA = content.Load<Texture2D>("Sprites/xboxControllerButtonA");
            controllerButtonB = content.Load<Texture2D>("Sprites/xboxControllerButtonB");
            controllerButtonX = content.Load<Texture2D>("Sprites/xboxControllerButtonX");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // If the user has paid for the full game, exit this screen
            if (!Guide.IsTrialMode)
            {
                ExitScreen();
            }
        }

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            PlayerIndex playerIndex;

            // Ask to quit the game
            if (input.IsNewButtonPress(Buttons.A, null, out playerIndex))
            {
                ShowExitMessageBox(playerIndex);
            }
            // Exit the screen
            else if (input.IsNewButtonPress(Buttons.B, null, out playerIndex))
            {
                ExitScreen();
            }
            // Unlock the full game
            else if (input.IsNewButtonPress(Buttons.X, null, out playerIndex))
            {
                BuyGame(playerIndex);
            }
        }

        private void ShowExitMessageBox(PlayerIndex playerIndex)
        {
            var messageBoxScreen = new MessageBoxScreen("Are you sure you want\n to exit the game?");
            // Only acceptance is handled; dismissing the box simply leaves this screen open.
            messageBoxScreen.Accepted += ConfirmExitMessageBoxAccepted;
            ScreenManager.AddScreen(messageBoxScreen, playerIndex);
        }

        private void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }

        private void BuyGame(PlayerIndex playerIndex)
        {
            // Show the marketplace purchase screen
            try
            {
                // The Guide can't show a second dialog while one is open, so the purchase is
                // offered only when it is hidden.
                if (!Guide.IsVisible)
                {
                    // Make sure this person is allowed to buy
                    if (!playerIndex.CanBuyGame())
                    {
                        Guide.BeginShowMessageBox(playerIndex, Strings.purchaseNotAllowedTitle,
                                                  Strings.purchaseNotAllowedMessage,
                                                  new string[] { "Ok." }, 0, MessageBoxIcon.None, null, null);
                        return;
                    }

                    Guide.ShowMarketplace(playerIndex);
                }
            }
            catch (GuideAlreadyVisibleException)
            {
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.LargeFont;

            ScreenManager.FadeBackBufferToBlack(100);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Half the measured size is used as the origin, so each block of text is centred on
            // its position; x = 640 is shared by all four.
            Vector2 dimension = font.MeasureString(unlockText) / 2;
            spriteBatch.DrawString(font, unlockText, new Vector2(640, 120), Color.White, 0, dimension, 1, SpriteEffects.None, 0);
            dimension = font.MeasureString(featureOneText) / 2;
            spriteBatch.DrawString(font, featureOneText, new Vector2(640, 240), Color.Gold, 0, dimension, .75f, SpriteEffects.None, 0);
            dimension = font.MeasureString(featureTwoText) / 2;
            spriteBatch.DrawString(font, featureTwoText, new Vector2(640, 330), Color.Gold, 0, dimension, .75f, SpriteEffects.None, 0);
            dimension = font.MeasureString(featureThreeText) / 2;
            spriteBatch.DrawString(font, featureThreeText, new Vector2(640, 430), Color.LightBlue, 0, dimension, .75f, SpriteEffects.None, 0);

            // Display the button hints
            spriteBatch.Draw(controllerButtonX, new Vector2(365, 495), null, Color.White, 0, Vector2.Zero, .75f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Unlock Full Game", new Vector2(445, 500), Color.White);
            spriteBatch.Draw(controllerButtonA, new Vector2(340, 580), null, Color.White, 0, Vector2.Zero, .75f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Quit Game", new Vector2(420, 585), Color.White);
            spriteBatch.Draw(controllerButtonB, new Vector2(750, 580), null, Color.White, 0, Vector2.Zero, .75f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "Back", new Vector2(830, 585), Color.White);

            spriteBatch.End();
        }
    }
}
