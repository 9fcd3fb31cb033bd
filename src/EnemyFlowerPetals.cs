/*
 * Petal enemy whose normal Update and Draw do nothing. It acts only through FlowerUpdate and
 * FlowerDraw, and on death it removes itself from both the screen and the EnemyFlower it holds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemyFlowerPetals : Enemy
    {
        EnemyFlower flower;
        /// <summary>
        /// Angle around the flower, advanced by rotationSpeed on each FlowerUpdate call and not
        /// scaled by elapsed time.
        /// </summary>
        public double flowerAngle { get; private set; }
        double rotationSpeed;

        public EnemyFlowerPetals(Vector2 position, Vector2 velocity, GameplayScreen screen, EnemyFlower flower,
            float charge, double flowerAngle, double rotationSpeed, byte colorAlpha)
            : base(position, velocity, screen, TimeSpan.Zero)
        {
            this.flower = flower;
            this.flowerAngle = flowerAngle;
            this.rotationSpeed = rotationSpeed;
            // A hit of at least 1 damage kills a petal, and its kill score equals its hit score.
            Health = 1;
            HitScore = 50;
            KillScore = HitScore;
            CrashTime = TimeSpan.FromSeconds(0.1);
            
            Texture = Screen.Content.Load<Texture2D>("Sprites/snake");
            
            Charge = charge;

            SetMagneticColor(Color.White);
            ColorAlpha = colorAlpha;
        }

        /// <summary>
        /// Left empty so the generic enemy update does not run here. Movement happens only through
        /// FlowerUpdate.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
        }

        public void FlowerUpdate(GameTime gameTime)
        {
            Angle += 0.1f;
            flowerAngle += rotationSpeed;
            // Alpha steps down by one per call and wraps from 0 back to 255.
            ColorAlpha = (byte) (Color.A < 1 ? 255 : Color.A - 1);
            base.Update(gameTime);
        }

        public override bool DecreaseHealth(float damage)
        {
            Health -= damage;
            if (Health <= 0f)
            {
                Screen.AddRingExplosion(new RingExplosion(Position, Screen, 3, Color, 9, "snake_explosion"));
                Screen.RemoveEnemy(this);
                flower.RemovePetal(this);
            }
            return Health <= 0f;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
        }

        public void FlowerDraw(GameTime gameTime, SpriteBatch spriteBatch, int index)
        {
            // Petals 0 and 1 draw a blue base, or yellow for negative charge, and later petals use
            // their own colour. A half-scale white copy is drawn on top in every case.
            if (index < 2)
            {
                // A starting petal => draw the original colored petal under the white petal
                Color drawColor = Color.Blue;
                if (Charge < 0) drawColor = Color.Yellow;
                spriteBatch.Draw(Texture, Position, null, drawColor, Angle, TextureOrigin, Scale, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.Draw(Texture, Position, null, Color, Angle, TextureOrigin, Scale, SpriteEffects.None, 0);
            }
            spriteBatch.Draw(Texture, Position, null, Color.White, Angle, TextureOrigin, 0.5f, SpriteEffects.None, 0);
        }
    }
}
