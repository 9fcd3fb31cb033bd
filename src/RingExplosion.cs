/*
 * Plays a burst of expanding, fading rings. The constructor spawns numberOfRings child objects
 * near the position at scale 0, each with a jittered color and its own growth rate, and plays the
 * sound cue. Update grows each ring, slows its growth, fades its alpha and drops it once
 * transparent. When no rings remain, the explosion asks the screen to remove it. The rings and
 * scalevelocity lists are parallel, so every add or remove has to touch both at the same index.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class RingExplosion : GameObject
    {
        private TimeSpan lifeSpan = TimeSpan.FromSeconds(2);

        private Random random;
        private List<GameObject> rings;
        /// <summary>
        /// Each ring's growth in scale per update, kept index-aligned with rings.
        /// </summary>
        private List<float> scalevelocity;

        private float airResistance;
        private TimeSpan elapsedTime;

        private float minimumVelocity;
        private float spreadVelocity;

        private readonly int numberOfRings;
        private const int minimumSpeed = 100;
        private const int maximumSpeed = 500;

        private const int colorSpread = 80;

        public RingExplosion(Vector2 position, GameplayScreen screen, int numberOfRings, Color color, float airResistance, float minimumVelocity, float spreadVelocity, string cue = "explosion")
            : base(position, Vector2.Zero, screen)
        {
            this.numberOfRings = numberOfRings;
            this.airResistance = airResistance;
            this.minimumVelocity = minimumVelocity;
            this.spreadVelocity = spreadVelocity;

            this.Color = color;

            random = new Random();

            rings = new List<GameObject>(numberOfRings);
            scalevelocity = new List<float>(numberOfRings);

            this.Texture = Screen.Content.Load<Texture2D>("Sprites/ring");

            CreateRings();

            // A null or empty cue gives a silent explosion.
            if (!String.IsNullOrEmpty(cue))
            {
                screen.AudioManager.PlayCue(cue);
            }
        }

        /// <summary>
        /// The default growth rate is 0.01 + 0.08 × random, which ranges from 0.01 to just under
        /// 0.09 per update.
        /// </summary>
        public RingExplosion(Vector2 position, GameplayScreen screen, int numberOfRings, Color color, float airResistance, string cue)
            : this(position, screen, numberOfRings, color, airResistance, 0.01f, 0.08f, cue)
        {
        }

        public RingExplosion(Vector2 position, GameplayScreen screen, int numberOfRings, Color color, float airResistance)
            : this(position, screen, numberOfRings, color, airResistance, "explosion")
        {
        }

        private void CreateRings()
        {
            for (int i = 0; i < numberOfRings; i++)
            {
                // Offsets each ring's center by up to 10 units either way on each axis.
                Vector2 position = new Vector2(Position.X + 20 * (0.5f - random.NextFloat()), Position.Y + 20 * (0.5f - random.NextFloat()));
                GameObject ring = new GameObject(position, Vector2.Zero, this.Screen);

                ring.Color = GenerateColor();
                ring.Scale = 0;
                rings.Add(ring);

                scalevelocity.Add(minimumVelocity + spreadVelocity * random.NextFloat());
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            elapsedTime += gameTime.ElapsedGameTime;

            // This check runs before the loop, so removal happens on the update after the last
            // ring fades.
            if (rings.Count == 0)
            {
                Screen.RemoveExplosion(this);
            }

            // The loop walks backwards so that RemoveAt does not shift entries it has not visited
            // yet.
            for (int i = rings.Count - 1; i >= 0; i--)
            {
                rings[i].Update(gameTime);
                
                rings[i].Scale += scalevelocity[i];
                // Drag grows with the square of the rate. With airResistance 10, a rate of 0.05
                // loses 10 × 0.0025 = 0.025 and is halved, while a rate of 0.01 loses only 0.001.
                scalevelocity[i] -= (airResistance * scalevelocity[i] * scalevelocity[i]);

                // Fades by 6 alpha per update. A ring starting at 255 lasts 43 updates: 255 − 42 ×
                // 6 = 3, which the next update clamps to 0.
                rings[i].ColorAlpha = (byte)Math.Max(0, rings[i].ColorAlpha - 6);

                if (rings[i].ColorAlpha == 0)
                {
                    rings.RemoveAt(i);
                    scalevelocity.RemoveAt(i);
                }
            }
        }

        private Color GenerateColor()
        {
            // Random.Next excludes its upper bound, so each channel shifts by −80 to 79 and is
            // then clamped; for example, R 200 + 79 = 279 becomes 255.
            byte r = (byte)(MathHelper.Clamp(Color.R + random.Next(-colorSpread, colorSpread), 0, 255));
            byte g = (byte)(MathHelper.Clamp(Color.G + random.Next(-colorSpread, colorSpread), 0, 255));
            byte b = (byte)(MathHelper.Clamp(Color.B + random.Next(-colorSpread, colorSpread), 0, 255));
            return new Color(r, g, b);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = rings.Count - 1; i >= 0; i--)
            {
                spriteBatch.Draw(Texture, rings[i].Position, null, rings[i].Color, 0f, TextureOrigin, rings[i].Scale, SpriteEffects.None, 0);
            }
        }
    }
}
