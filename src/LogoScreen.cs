using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    /// <summary>
    /// Shows the Magnetic Wars logo above the menus and opens the main menu.
    /// The menu music plays as long as this screen is up. The logo hides
    /// behind full screens (how to play, controls, credits, new game...).
    /// </summary>
    class LogoScreen : Screen
    {
        /// <summary>
        /// Drives the fade-in in Draw.
        /// </summary>
        TimeSpan elapsedTime;
        bool fadeIn;
        bool drawLTRT;
        bool mainMenuOpened;
        bool covered;
        Texture2D logo;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fadeIn">True when coming from the start screen: the logo fades in
        /// as the Talvidex logo does there. Back from a game it is shown at once.</param>
        /// <param name="drawLTRT">Passed on to the main menu (the "Try LT / RT" hint
        /// for the magnetic star background).</param>
        public LogoScreen(bool fadeIn, bool drawLTRT)
        {
            this.fadeIn = fadeIn;
            this.drawLTRT = drawLTRT;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            logo = content.Load<Texture2D>("Sprites/logo");

            // Nobody is playing in the menus (a game may have been left paused).
            ScreenManager.GameState = GameState.Inactive;

            AudioManager.PlayMenuMusic();
        }

        public override void UnloadContent()
        {
            // The menu music stops once this screen is removed.
            AudioManager.StopMenuMusic();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
            bool coveredByOtherScreen)
        {
            // Open the main menu above this screen.
            if (!mainMenuOpened)
            {
                // Done only once; the flag keeps a new menu from being stacked every frame.
                ScreenManager.AddScreen(new MainMenuScreen(drawLTRT), ControllingPlayer);
                mainMenuOpened = true;
            }

            elapsedTime += gameTime.ElapsedGameTime;
            // Stored here because Draw is not told whether the screen is covered.
            covered = coveredByOtherScreen;
        }

        public override void Draw(GameTime gameTime)
        {
            if (covered)
                return;

            float alpha = 1;
            if (fadeIn && elapsedTime < TimeSpan.FromSeconds(1))
            {
                // Alpha rises linearly from 0 to 1 over the first second; at 0.25 s it is 0.25.
                alpha = (float)elapsedTime.TotalSeconds;
            }

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // NonPremultiplied so the alpha in the draw colour fades the logo.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            Vector2 origin = new Vector2(logo.Width / 2, logo.Height / 2);
            // x = 640 is half of the 1280 target width, so the logo is centred horizontally.
            spriteBatch.Draw(logo, new Vector2(640, 210), null, new Color(Color.White, alpha),
                0, origin, 1, SpriteEffects.None, 0);
            spriteBatch.End();
        }
    }
}
