/*
 * Scrolling starfield screen: a fixed array of GameObject stars drifts left at random speeds, and
 * any star that has passed the left edge is moved back to the right edge with a new random height
 * and speed. LoadContent loads the texture and builds the array, so it must run before Update or
 * Draw. Stars stay frozen while the screen manager reports a paused game state. Subclasses change
 * what is created and when it is recycled by overriding the creation, reset and reset-test
 * methods.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class StarScreen : Screen
    {
        // arrays
        protected GameObject[] stars;

        // ints
        public int NumberOfStars { get; private set; }
        public int StarMinimumSpeed { get; set; }
        public int StarMaximumSpeed { get; set; }
        // randoms
        protected Random random;

        // textures
        protected Texture2D starTexture;

        public StarScreen(int numberOfStars, int starMinimumSpeed, 
                                                    int starMaximumSpeed) : 
            base()
        {
            random = new Random();
            this.NumberOfStars = numberOfStars;
            this.StarMinimumSpeed = starMinimumSpeed;
            this.StarMaximumSpeed = starMaximumSpeed;
        }

        /// <summary>
        /// Defaults to 70 stars moving at 180 to 320 pixels per second, since GameObject.Update
        /// scales velocity by elapsed seconds.
        /// </summary>
        public StarScreen() : this(70, 180, 320)
        { }

        #region Initialization
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            starTexture = content.Load<Texture2D>("Sprites/pixel");

            CreateStars();
        }

        protected virtual void CreateStars()
        {
            // Create an array to hold all of the stars.
            stars = new GameObject[this.NumberOfStars];

            // Create each star and add it to the array.
            for (int i = 0; i < this.NumberOfStars; i++)
            {
                stars[i] = CreateStar();
            }
        }

        protected virtual GameObject CreateStar()
        {
            // Random.Next with a single bound excludes that bound, so stars start anywhere on
            // screen but never exactly at the width or height.
            Vector2 position = 
                new Vector2(random.Next(MainGame.TargetResolutionWidth), 
                            random.Next(MainGame.TargetResolutionHeight));
            // The upper speed bound is exclusive, so the default speeds are 180 to 319; the minus
            // sign makes them move left.
            Vector2 velocity = 
                new Vector2(-random.Next(this.StarMinimumSpeed, this.StarMaximumSpeed), 0);
            // No gameplay screen is passed, because the star uses only the movement and drawing
            // parts of GameObject. Assigning Texture here also sets Radius with the default scale
            // of 1.
            return new GameObject(position, velocity, null)
            {
                Texture = this.starTexture
            };
        }

        protected virtual void ResetStar(GameObject star)
        {
            // A recycled star re-enters at exactly the right edge rather than at a random X, so
            // stars do not pop up mid-screen.
            star.Position = 
                new Vector2(MainGame.TargetResolutionWidth, 
                            random.Next(MainGame.TargetResolutionHeight));
            star.Velocity = 
                new Vector2(-random.Next(StarMinimumSpeed, StarMaximumSpeed), 0);
        }
        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // If the game is not paused, update the game states.
            if (this.ScreenManager.GameState != GameState.Paused)
            {
                // Update the stars.
                for (int i = 0; i < stars.Length; i++)
                {
                    // A star that is reset on this frame is not moved until the next frame.
                    if (this.StarReset(stars[i]))
                    {
                        ResetStar(stars[i]);
                    }
                    else
                    {
                        stars[i].Update(gameTime);
                    }
                }
            } // if
        } // Update()

        protected virtual bool StarReset(GameObject star)
        {
            // Tests only the centre, which is enough for one-pixel stars.
            return star.Position.X < 0;
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;

            // Start drawing sprites.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Draw the stars.
            foreach (GameObject star in stars)
                star.Draw(gameTime, spriteBatch);

            // Stop drawing sprites.
            spriteBatch.End();
        } // Draw()
        #endregion
    }
}
