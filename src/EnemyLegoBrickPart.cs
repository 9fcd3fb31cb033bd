/*
 * Brick enemy that pulses its transparency. It leaves play once it has been on screen and then
 * goes off it, and it tells its EnemyLegoCreation, if any, when it is removed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemyLegoBrickPart : Enemy
    {
        protected byte MinimumAlpha { get; set; }
        public bool UpdateAlpha { get; set; }

        bool enteredScreen;
        int alphaChange;
        EnemyLegoCreation legoCreation;
        
        public EnemyLegoBrickPart(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime,
            Color color, bool useBrickTexture, float health, float angularVelocity = 0f, EnemyLegoCreation legoCreation = null, bool giveScore = false)
            : base(position, velocity, screen, spawnTime)
        {
            Color = color;
            Health = health;
            // Without giveScore the brick keeps the base class scores. With it, kill score is ten
            // per whole point of health, so health 2.5 gives 20.
            if (giveScore)
            {
                HitScore = 10;
                KillScore = 10 * (int) health;
            }
            AngularVelocity = angularVelocity;
            this.legoCreation = legoCreation;
            CrashTime = TimeSpan.FromMilliseconds(200);
            // Random.Next excludes its upper bound, so the pulse step is 1 to 4 per update and the
            // start alpha is 120 to 254.
            alphaChange = Random.Next(1, 5);
            MinimumAlpha = 120;
            UpdateAlpha = true;
            ColorAlpha = (byte)Random.Next(MinimumAlpha, 255);
            if (useBrickTexture) Texture = Screen.Content.Load<Texture2D>("Sprites/legobrick");
            else Texture = Screen.Content.Load<Texture2D>("Sprites/snake");
        }
        
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Removal only applies after the brick has once been inside the screen, so bricks
            // spawned off screen can fly in first.
            if (!enteredScreen)
            {
                if (!OutOfScreen)
                {
                    enteredScreen = true;
                }
            }
            else
            {
                if (OutOfScreen)
                {
                    RemoveFromScreen();
                }
            }
            if (UpdateAlpha)
            {
                UpdateColorAlpha();
            }
        }

        public void SetScores(int hitScore, int killScore)
        {
            HitScore = hitScore;
            KillScore = killScore;
        }

        void UpdateColorAlpha()
        {
            // Alpha bounces between MinimumAlpha and 255. For example, alpha 253 plus step 3 gives
            // 256, which is clamped to 255 and turns the step to -3.
            int tempAlpha = ColorAlpha + alphaChange;
            if (tempAlpha > 255)
            {
                tempAlpha = 255;
                alphaChange = -alphaChange;
            }
            else if (tempAlpha < MinimumAlpha)
            {
                tempAlpha = MinimumAlpha;
                alphaChange = -alphaChange;
            }
            ColorAlpha = (byte)tempAlpha;
        }

        protected override void RemoveFromScreen()
        {
            // The creation is told first, then the normal removal runs.
            if (legoCreation != null)
            {
                legoCreation.RemoveBrick(this);
            }
            base.RemoveFromScreen();
        }

        protected override void AddExplosion()
        {
            Screen.AddExplosion(new Explosion(Position, Screen, 20, Color, "lego_explosion", 0.02f));
        }
    }
}
