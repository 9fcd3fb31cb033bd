using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    /// <summary>
    /// An enemy built from a grid of EnemyLegoBrickPart objects read from a pattern texture. It is
    /// worn down only by losing bricks, and shoots until three quarters of them are gone.
    /// </summary>
    class EnemyLegoCreation : Enemy
    {
        const int distanceBetweenBricks = 6;

        protected List<EnemyLegoBrickPart> LegoBricks { get; private set; }
        public TimeSpan CoolDown { get; set; }
        readonly int numberOfBricks;
        bool deactivated;

        TimeSpan lastShot;

        /// <summary>
        /// Gets the radius of this. A creation does not have any clear radius, so hitting it with another object
        /// will equal to colliding with all LegoBrickParts.
        /// </summary>
        public override float Radius
        {
            get { return -500; }
        }

        /// <summary>
        /// Constructs a LegoBricks creation enemy
        /// </summary>
        /// <param name="position">The position of the enemy</param>
        /// <param name="velocity">The velocity of the enemy</param>
        /// <param name="screen">The screen the EnemyLegoCreation is placed on</param>
        /// <param name="spawnTime">The time the enemy appeared</param>
        /// <param name="textureName">The path to the texture that dictates the design of the creation. White (255;255;255) pixels are interpreted as holes. Alpha = 0 means no brick.</param>
        /// <param name="useBrickTexture">If true, the brick texture will be used for the bricks. Otherwise the grey snake will be used.</param>
        /// <param name="health">The health of the enemy</param>
        public EnemyLegoCreation(
            Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, string textureName, bool useBrickTexture, float health)
            : this(position, velocity, screen, spawnTime, textureName, useBrickTexture, health, true)
        {

        }

        /// <summary>
        /// Constructs a LegoBricks creation enemy
        /// </summary>
        /// <param name="position">The position of the enemy</param>
        /// <param name="velocity">The velocity of the enemy</param>
        /// <param name="screen">The screen the EnemyLegoCreation is placed on</param>
        /// <param name="spawnTime">The time the enemy appeared</param>
        /// <param name="textureName">The path to the texture that dictates the design of the creation. White (255;255;255) pixels are interpreted as holes. Alpha = 0 means no brick.</param>
        /// <param name="useBrickTexture">If true, the brick texture will be used for the bricks. Otherwise the grey snake will be used.</param>
        /// <param name="health">The health of the enemy</param>
        /// <param name="giveScore">True if the brick is supposed to give score, false otherwise</param>
        public EnemyLegoCreation(
            Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, string textureName, bool useBrickTexture, float health, bool giveScore)
            : base(position, velocity, screen, spawnTime)
        {
            Health = health;
            MakeCreation(textureName, useBrickTexture, giveScore);
            // Fixed at construction and used as the reference for the 1/4 thresholds in Update, so
            // it must be read after MakeCreation has filled LegoBricks.
            numberOfBricks = LegoBricks.Count;
            CoolDown = TimeSpan.FromSeconds(1.5);
        }

        /// <summary>
        /// Reads a specified texture and builds a brick creation according to the pattern found there. White (255;255;255)
        /// pixels are interpreted as holes. Alpha = 0 means no brick.
        /// </summary>
        /// <param name="textureName">The path to the texture of the creation.</param>
        /// <param name="useBrickTexture">If true, the brick texture will be used for the bricks. Otherwise the grey snake will be used.</param>
        /// <param name="giveScore">True if the brick is supposed to give score, false otherwise.</param>
        void MakeCreation(string textureName, bool useBrickTexture, bool giveScore)
        {
            Texture2D pattern = Screen.Content.Load<Texture2D>(textureName);

            Color[] colors = new Color[pattern.Width * pattern.Height];

            // The pixels come back row by row, so pixel (row i, column j) is at index Width * i +
            // j.
            pattern.GetData<Color>(colors);

            Texture2D brick;

            // Either "normal" brick or the highly dangerous snake
            if (useBrickTexture)
            {
                brick = Screen.Content.Load<Texture2D>("Sprites/legobrick");
            }
            else
            {
                brick = Screen.Content.Load<Texture2D>("Sprites/snake");
            }

            // Gaps sit only between bricks, hence Width - 1 of them. Example: 32-pixel bricks in a
            // 5-wide pattern give 5 * 32 + 4 * 6 = 184.
            int width = brick.Width * pattern.Width + (pattern.Width - 1) * distanceBetweenBricks;
            int height = brick.Height * pattern.Height + (pattern.Height - 1) * distanceBetweenBricks;

            // Top-left corner of the grid, so the whole creation is centered on Position.
            Vector2 pos = Position - new Vector2(width, height) / 2f;

            // Upper bound on the count; holes and transparent pixels leave the list smaller.
            LegoBricks = new List<EnemyLegoBrickPart>(pattern.Height * pattern.Width);

            for (int i = 0; i < pattern.Height; i++)
            {
                for (int j = 0; j < pattern.Width; j++)
                {
                    // Calculate the position for *this* brick, again making use of the spacing between bricks
                    Vector2 brickPos = pos + new Vector2((distanceBetweenBricks + brick.Width) * j, (distanceBetweenBricks + brick.Height) * i);
                    // The pixel is stored in the creation's own Color property, which afterwards
                    // holds the last pixel read.
                    Color = colors[pattern.Width * i + j];
                    // Alpha-print means no brick
                    if (Color.A != 0 && Color != Color.White)
                    {
                        // Each brick starts with the creation's Health and angle 0, and gets this
                        // creation as its owner.
                        LegoBricks.Add(new EnemyLegoBrickPart(brickPos, Velocity, Screen, SpawnTime, Color, useBrickTexture, Health, 0f, this, giveScore));
                    }
                }
            }
        }

        /// <summary>
        /// Updates the lego creation by updating every single brick and possibly shooting a random player
        /// </summary>
        /// <param name="gameTime">An instance of GameTime</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // When more than 1/4, cooldown over and players to shoot, shoot a random player
            if (LegoBricks.Count > numberOfBricks / 4 && ElapsedTime > this.lastShot + CoolDown)
            {
                Player target = Screen.RandomPlayer();
                if (target != null)
                {
                    Vector2 diff = target.Position - Position;
                    diff.Normalize();
                    // Throw a white brick
                    Screen.AddEnemy(new EnemyLegoBrickPart(Position, 500 * diff, Screen, TimeSpan.Zero,
                        Color.White, true, 1f, Random.NextFloat(MathHelper.PiOver2), null, false));
                    // Update timer
                    lastShot = ElapsedTime;
                    Screen.AudioManager.PlayCue("lego_creation_shot");
                }
            }
            // Deactivate the lego enemy due to low amount of bricks (1/4 left)
            else if (!deactivated && LegoBricks.Count <= numberOfBricks / 4)
            {
                for (int i = LegoBricks.Count - 1; i >= 0; i--)
                {
                    LegoBricks[i].UpdateAlpha = false;
                    // The remaining bricks are fixed at alpha 100 to show the creation is
                    // disabled.
                    LegoBricks[i].ColorAlpha = 100;
                }
                deactivated = true;
            }

            // No bricks left
            if (LegoBricks.Count == 0)
            {
                RemoveFromScreen();
            }
        }

        /// <summary>
        /// Adds this to the screen
        /// </summary>
        public override void AddToScreen()
        {
            base.AddToScreen();
            for (int i = 0; i < LegoBricks.Count; i++)
            {
                // The bricks are registered as separate enemies, so they are updated and hit on
                // their own.
                Screen.AddEnemy(LegoBricks[i]);
            }
        }

        /// <summary>
        /// Removes a brick from the LegoBricks list
        /// </summary>
        /// <param name="legoBrick">The brick that will be removed</param>
        public void RemoveBrick(EnemyLegoBrickPart legoBrick)
        {
            // A brick that is not in the list is ignored.
            LegoBricks.Remove(legoBrick);
        }

        /// <summary>
        /// Removes this from the game screen
        /// </summary>
        protected override void RemoveFromScreen()
        {
            base.RemoveFromScreen();
        }

        /// <summary>
        /// Decreases the health of the object. When all the bricks of the creation are removed,
        /// the object will get removed.
        /// </summary>
        /// <param name="damage">The amount of damage made on the object</param>
        /// <returns>Returns whether the object has been destroyed or not</returns>
        public override bool DecreaseHealth(float damage)
        {
            // The amount of damage does not matter
            if (LegoBricks.Count == 0)
                RemoveFromScreen();

            return LegoBricks.Count == 0;
        }
    }
}
