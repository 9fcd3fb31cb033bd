/*
 * Richer background variant: on top of the base stars it adds tinted, slowly rotating nebula
 * sprites, a large sky texture panned through a drifting source rectangle, and an optional set of
 * flickering horizontal lines. Update moves the sky window with acceleration and damping and
 * steers it back whenever it nears an edge of the sky texture, then hands stars and nebulae
 * together to the base update for movement and recycling. Draw paints the sky and the lines in an
 * additive batch before the base class draws stars and nebulae in a separate batch.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class StarScreenNew : StarScreen
    {
        /// <summary>
        /// Each line takes lineWidth plus lineDistance, a 21-pixel pitch; a height of 720 would
        /// give 720 / 21 = 34 lines.
        /// </summary>
        protected int lineWidth = 20;
        protected int lineDistance = 1;
        protected Color color;
        protected GameObject[] lines;
        protected int[] lineAlphaChange;
        protected Texture2D nebulosaTexture;
        protected Texture2D pixelTexture;
        Vector2 backgroundAcceleration = new Vector2(0.5f, 0.2f);
        Vector2 backgroundVelocity = Vector2.Zero;
        Vector2 backgroundPosition = new Vector2(0, 0);
        Rectangle backgroundSourceRec = new Rectangle(0, 0, MainGame.TargetResolutionWidth, MainGame.TargetResolutionHeight);
        Texture2D background;
        double spread;
        int numberOfNebulosas;
        protected bool usingLines = false;
        Color backgroundColor;

        public StarScreenNew(Color color, double spread, int numberOfNebulosas,
                                                        Color skyColor) : 
            base(40, 180, 320)
        {
            this.color = color;
            this.spread = spread;
            this.numberOfNebulosas = numberOfNebulosas;
            lines = new GameObject[MainGame.TargetResolutionHeight / 
                                                    (lineWidth + lineDistance)];
            lineAlphaChange = new int[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = new GameObject(new Vector2(0,
                (i * (lineWidth + lineDistance))), Vector2.Zero, null);
                lines[i].Color = Color.White;
                // Lines start nearly transparent, with alpha 0 to 14.
                lines[i].ColorAlpha = (byte)(15 * random.NextDouble());
                // Next(-1, 2) picks -1, 0 or 1 as each line's per-frame alpha step.
                lineAlphaChange[i] = random.Next(-1, 2);
            }
            backgroundColor = skyColor;
        }

        public StarScreenNew() : 
            this(Color.White, 100, 12, new Color(0, 200, 255, 60)) { }

        #region Initialization
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            starTexture = content.Load<Texture2D>("Sprites/pixel");
            nebulosaTexture = content.Load<Texture2D>("Sprites/newstar");
            background = content.Load<Texture2D>("Sprites/sky3");
            pixelTexture = content.Load<Texture2D>("Sprites/pixel");
            // The textures must be loaded first, since CreateStars hands them to the objects it
            // builds.
            CreateStars();
        }

        /// <summary>
        /// Nebulae take the first numberOfNebulosas slots and stars the rest; the base Update and
        /// Draw treat both kinds the same way.
        /// </summary>
        protected override void CreateStars()
        {
            // Create an array to hold all of the stars.
            stars = new GameObject[this.NumberOfStars + numberOfNebulosas];

            // Create each nebulosa and add it to the array.
            for (int i = 0; i < numberOfNebulosas; i++)
            {
                stars[i] = CreateNebulosa();
            }

            // Create each star and add it to the array.
            for (int i = numberOfNebulosas; i < this.NumberOfStars + 
                                                        numberOfNebulosas; i++)
            {
                stars[i] = CreateStar();
            }
        }

        protected virtual GameObject CreateNebulosa()
        {
            Vector2 position = 
                new Vector2(random.Next(MainGame.TargetResolutionWidth), 
                            random.Next(MainGame.TargetResolutionHeight));
            Vector2 velocity = 
                new Vector2(-random.Next(StarMinimumSpeed / 2, StarMaximumSpeed / 2), 0);
            return new GameObject(position, velocity, null)
            {
                Texture = this.nebulosaTexture,
                Color = RandomColor(color),
                ColorAlpha = 90,
                AngularVelocity = 0.2f * random.NextFloat()
            };
        }

        protected override void ResetStar(GameObject star)
        {
            // Placing the object one radius past the right edge lets a large sprite slide in
            // instead of appearing half visible.
            star.Position = 
                new Vector2(MainGame.TargetResolutionWidth + star.Radius, 
                            random.Next(MainGame.TargetResolutionHeight));
            int speedModifier = 1;
            // Objects with a radius over 50 get the halved speed range, so a large object keeps
            // its slower drift after it is recycled.
            if (star.Radius > 50)
                speedModifier = 2;
            star.Velocity = 
                new Vector2(-random.Next(StarMinimumSpeed / speedModifier, 
                                    StarMaximumSpeed / speedModifier), 0);
        }

        protected override bool StarReset(GameObject star)
        {
            // Waits until the whole sprite is past the left edge, matching the reset position one
            // radius beyond the right edge.
            return star.Position.X + star.Radius < 0;
        }
        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                        bool coveredByOtherScreen)
        {
            // If the game is not paused, update the game states.
            if (this.ScreenManager.GameState != GameState.Paused)
            {
                if (usingLines)
                {
                    for (int i = 0; i < lines.Length; i++)
                    {
                        // Alpha is clamped to 0..10, so a line that starts at up to 14 drops to at
                        // most 10 on its first update.
                        lines[i].ColorAlpha = (byte) (Math.Max(0, Math.Min(10, 
                            lines[i].ColorAlpha + lineAlphaChange[i])));
                        // On about 2% of frames a line picks a new step from -1 to 2; the range
                        // leans toward brightening.
                        if (random.NextDouble() > 0.98)
                            lineAlphaChange[i] = random.Next(-1, 3);
                    }
                }

                // The movement is per frame, not scaled by elapsed time. Damping gives a terminal
                // speed of 99 times the acceleration: the initial 0.5 drifts toward about 49.5
                // pixels per frame.
                backgroundVelocity += backgroundAcceleration;
                backgroundVelocity -= backgroundVelocity * 0.01f;
                backgroundPosition += backgroundVelocity;
                backgroundSourceRec = 
                    new Rectangle((int)backgroundPosition.X, 
                        (int)backgroundPosition.Y, 
                            MainGame.TargetResolutionWidth, 
                                MainGame.TargetResolutionHeight);

                // Near the right edge of the sky texture the acceleration is replaced by a small
                // push back of 0.003 to 0.006; this also overwrites the initial 0.5, so later
                // drift is much slower.
                if (backgroundPosition.X + MainGame.TargetResolutionWidth > background.Width - 50)
                {
                    backgroundAcceleration.X = -0.003f * (1 + random.NextFloat());
                }
                else if (backgroundPosition.X + backgroundVelocity.X < 50)
                {
                    backgroundAcceleration.X = 0.003f * (1 + random.NextFloat());
                }

                // Unlike the right-edge test, the vertical tests look one step ahead by adding the
                // current velocity before comparing.
                if (backgroundPosition.Y + backgroundVelocity.Y + MainGame.TargetResolutionHeight > background.Height - 50)
                {
                    backgroundAcceleration.Y = -0.003f * (1 + random.NextFloat());
                }
                else if (backgroundPosition.Y + backgroundVelocity.Y < 50)
                {
                    backgroundAcceleration.Y = 0.003f * (1 + random.NextFloat());
                }
            } // if

            // Runs after the sky update; the base class checks the pause state again before moving
            // stars.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        } // Update()

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;

            // Start drawing sprites.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            // The source rectangle is a screen-sized window into the sky texture, stretched onto
            // the full target resolution, so moving it pans the sky.
            spriteBatch.Draw(background,
                new Rectangle(0, 0, MainGame.TargetResolutionWidth, MainGame.TargetResolutionHeight),
                backgroundSourceRec,
                backgroundColor);

            if (usingLines)
            {
                foreach (GameObject line in lines)
                {
                    spriteBatch.Draw(pixelTexture,
                        new Rectangle(0, (int)line.Position.Y, MainGame.TargetResolutionWidth, lineWidth), line.Color);
                }                
            }

            // Stop drawing sprites.
            spriteBatch.End();

            // Called after End because the base Draw opens its own batch; stars and nebulae end up
            // over the sky.
            base.Draw(gameTime);
        } // Draw()

        /// <summary>
        /// Each channel shifts by spread * (1 - 1.5u) for a random u in [0,1), a range from
        /// -spread/2 up to +spread, then is clamped to 0..255. White with spread 100 gives channels
        /// from 205 to 255, and alpha is kept from the input.
        /// </summary>
        protected Color RandomColor(Color color)
        {
            Color newColor = color;
            newColor.R = (byte)Math.Max(0, Math.Min(255, newColor.R +
                                spread * (1 - 1.5 * random.NextDouble())));
            newColor.G = (byte)Math.Max(0, Math.Min(255, newColor.G +
                                spread * (1 - 1.5 * random.NextDouble())));
            newColor.B = (byte)Math.Max(0, Math.Min(255, newColor.B +
                                spread * (1 - 1.5 * random.NextDouble())));
            return newColor;
        }
        #endregion
    }
}
