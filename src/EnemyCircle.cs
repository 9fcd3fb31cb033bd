/*
 * A two-health circle enemy that moves by the base Enemy update and removes itself once it leaves
 * the screen after having been on it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemyCircle : Enemy
    {
        bool enteredScreen;

        public EnemyCircle(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, Color color)
            : base(position, velocity, screen, spawnTime)
        {
            HitScore = 50;
            KillScore = 100;
            Health = 2;
            CrashTime = TimeSpan.FromMilliseconds(400);

            Color = color;

            Texture = Screen.Content.Load<Texture2D>("Sprites/circle");
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Recording entry first keeps an enemy spawned off screen from being removed before it
            // ever appears.
            if (!enteredScreen && !OutOfScreen)
                enteredScreen = true;

            if (enteredScreen && OutOfScreen)
                RemoveFromScreen();
        }
    }
}
