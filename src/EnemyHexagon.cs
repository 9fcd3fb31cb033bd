/*
 * An enemy drawn as four overlaid, independently spinning copies of one hexagon sprite that fires
 * aimed shots at a random player, more often as its health drops. The shorter constructors chain
 * into the full one. Update spins the layers, tries a shot, and removes the enemy after it has
 * entered and then left the screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemyHexagon : Enemy
    {
        Hexagon[] hexagons;

        TimeSpan lastShot;

        bool enteredScreen;

        public EnemyHexagon(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, Color color)
            : this(position, velocity, screen, spawnTime, color, 3, 1) { }

        public EnemyHexagon(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, Color color, float health, float scale)
            : this(position, velocity, screen, spawnTime, color, health, scale, true) { }

        public EnemyHexagon(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, Color color, float health, float scale, bool giveScore)
            : base(position, velocity, screen, spawnTime)
        {
            if (giveScore)
            {
                HitScore = 100;
                KillScore = 200;
            }
            Health = health;
            Scale = scale;
            CrashTime = TimeSpan.FromMilliseconds(400);

            Color = color;
            ColorAlpha = 200;

            // Starting ElapsedTime at a random point in [0, 1) s shortens the wait before the
            // first shot by that much, which staggers hexagons spawned together.
            ElapsedTime = TimeSpan.FromSeconds(Random.NextDouble());

            hexagons = new Hexagon[4];
            for (int i = 0; i < 4; i++)
            {
                // Layer i is scaled by 1 - 0.1i (1, 0.9, 0.8 and 0.7 at scale 1), and its random
                // spin is multiplied by 2^(3 - Health): x1 at health 3, x4 at health 1.
                hexagons[i] = new Hexagon(Random.NextFloat(MathHelper.TwoPi), (float)Math.Pow(2, 3 - Health) * Random.NextFloat(MathHelper.PiOver4, MathHelper.Pi, true), Scale * (1 - i * 0.1f), color);
            }

            Texture = Screen.Content.Load<Texture2D>("Sprites/hexagon");
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            for (int i = 0; i < hexagons.Length; i++)
            {
                hexagons[i].Angle += elapsed * hexagons[i].AngularVelocity;
            }

            LaunchProjectile(gameTime);

            // Hexagons spawn off screen, so removal waits until this latch records that the enemy
            // has been visible once.
            if (!enteredScreen && !OutOfScreen)
                enteredScreen = true;

            if (enteredScreen && OutOfScreen)
                RemoveFromScreen();
        }

        private void LaunchProjectile(GameTime gameTime)
        {
            // The shot interval is Health squared over 3 seconds, clamped to [0.33, 3]: 3 s at
            // health 3, about 1.33 s at health 2, about 0.33 s at health 1. Nothing fires while
            // the enemy is off screen.
            if (ElapsedTime > lastShot + TimeSpan.FromSeconds(MathHelper.Clamp(Health * Health / 3, .33f, 3)) && !OutOfScreen)
            {
                Player p = Screen.RandomPlayer();
                // Returning before lastShot is set means the shot is retried on the next frame.
                if (p == null)
                    return;
                lastShot = ElapsedTime;
                // Aims where the player will be after one second at its current velocity; the next
                // line normalizes this to a speed of 500.
                Vector2 direction = p.Position + p.Velocity - Position;
                Vector2 velocity = 500 * direction / direction.Length();
                Screen.AddProjectile(new EnemyProjectile(Position, velocity, this));
                Screen.AudioManager.PlayCue("hexagon_shot");
            }
        }

        public override bool DecreaseHealth(float damage)
        {
            Health -= damage;
            if (Health <= 0)
            {
                Screen.AddExplosion(new Explosion(Position, Screen, 50, Color));
                Screen.RemoveEnemy(this);
            }
            else if (damage > 0)
            {
                for (int i = 0; i < hexagons.Length; i++)
                    hexagons[i].AngularVelocity *= 2 * damage;
                Screen.AudioManager.PlayCue("hexagon_hurt");
            }
            return Health <= 0;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i < hexagons.Length; i++)
            {
                spriteBatch.Draw(Texture, Position, null, Color, hexagons[i].Angle,
                    TextureOrigin, hexagons[i].Scale, SpriteEffects.None, 0);
            }
        }
    }
}
