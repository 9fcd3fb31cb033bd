/*
 * A boss drifts about and releases a fixed, timed roster of 272 snakes, and it can be damaged only
 * after all of them are out. The constructor queues four waves, each snake with its own spawn
 * time, plus 16 wave sound times. Update applies occasional random pushes, quadratic drag and the
 * game frame's force. It then releases every snake whose scaled spawn time has passed. Once none
 * remain, it emits ring explosions and link sounds that quicken as health falls. The alpha pulses
 * throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemySnakeBoss : Enemy
    {
        /// <summary>
        /// Pending snakes. Each one is removed once it is added to the screen, so an empty list
        /// means all have been released and the boss can take damage.
        /// </summary>
        List<EnemySnake> snakes;
        /// <summary>
        /// A random push held between rolls; it is cleared whenever a snake is released.
        /// </summary>
        Vector2 acceleration;
        TimeSpan explosionClock = TimeSpan.Zero;
        TimeSpan soundClock = TimeSpan.Zero;
        /// <summary>
        /// Wave sound times in ascending order (2, 12, 22 to 37, then 42 to 64.5 s); the head is
        /// popped once its sound is due.
        /// </summary>
        List<TimeSpan> spawnSoundClock;
        int alphaChange = -2;
        /// <summary>
        /// Multiplies elapsed time before it is compared with spawn times, so values below 1 delay
        /// every spawn.
        /// </summary>
        double timescaler;

        public EnemySnakeBoss(GameplayScreen screen, TimeSpan spawnTime) : base(new Vector2(1000f, 360f), Vector2.Zero, screen, spawnTime)
        {
            Health = 30.0f;
            HitScore = 0;
            KillScore = 250;
            CrashTime = TimeSpan.FromSeconds(0.2);
            snakes = new List<EnemySnake>();
            Texture = this.Screen.Content.Load<Texture2D>("Sprites/snake");
            // Example: Normal difficulty with two players gives 0.9 - 0.2 = 0.7, so a snake due at
            // 10 s appears after about 14.3 s. Impossible with one player keeps 1.0.
            timescaler = 1.0;
            if (screen.Difficulty != Difficulty.Impossible)
            {
                timescaler = 0.9;
            }
            timescaler -= (screen.LogicalPlayers.Length - 1) * 0.2;
            spawnSoundClock = new List<TimeSpan>();
            for (int i = 0; i < 8; i++)
            {
                // Wave 1: eight snakes due at 2 to 9 s, all built with the same arguments, with
                // one sound entry at the first.
                EnemySnake snake = new EnemySnake(Vector2.Zero, Vector2.Zero, screen, TimeSpan.FromSeconds(i + 2), 5, 3.0f);
                snake.boss = this;
                snakes.Add(snake);
                if (i == 0)
                {
                    spawnSoundClock.Add(snake.SpawnTime);
                }
            }

            for (int i = 0; i < 100; i++)
            {
                // Wave 2: 100 snakes 25 ms apart, from 12 s to about 14.5 s, with one sound entry.
                EnemySnake snakeSmall = new EnemySnake(Vector2.Zero, Vector2.Zero, screen, TimeSpan.FromSeconds(10 + 0.025*i + 2), 1, -3.0f);
                snakeSmall.boss = this;
                snakes.Add(snakeSmall);
                if (i == 0)
                {
                    spawnSoundClock.Add(snakeSmall.SpawnTime);
                }
            }

            // Wave 3: four snakes due at 22, 27, 32 and 37 s, alternating the sign of the last
            // argument from +3. Each has its own sound entry. The four flips leave charge back at
            // +3.
            float charge = 3.0f;
            for (int i = 0; i < 4; i++)
            {
                EnemySnake snakeBig = new EnemySnake(Vector2.Zero, Vector2.Zero, screen, TimeSpan.FromSeconds(20 + 5 * i + 2), 20, charge);
                snakeBig.boss = this;
                snakes.Add(snakeBig);
                charge = -charge;

                spawnSoundClock.Add(snakeBig.SpawnTime);
            }

            // Wave 4: ten bursts 2.5 s apart from 42 s, each of 16 snakes 25 ms apart. The sign
            // alternates per burst starting at +3, with one sound per burst.
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 16; j++)
                {
                    EnemySnake snakeLittle = new EnemySnake(Vector2.Zero, Vector2.Zero, screen, TimeSpan.FromSeconds(40 + 2.5 * i + 0.025 * j + 2), 1, charge);
                    snakeLittle.boss = this;
                    snakes.Add(snakeLittle);
                    if (j == 0)
                    {
                        spawnSoundClock.Add(snakeLittle.SpawnTime);
                    }
                }
                charge = -charge;
            }
        }

        public override void Update(GameTime gameTime)
        {
            // About 1% of frames roll a new push toward the screen centre. The +100 weakens it
            // near the centre: 300 units away gives 0.75 of a unit vector. A random offset of up
            // to 0.5 per axis is added, and the sum is scaled by 2000.
            if (Random.NextDouble() > 0.99)
            {
                Vector2 towardsCenter = new Vector2(MainGame.TargetResolutionWidth / 2f, MainGame.TargetResolutionHeight / 2f) - Position;
                towardsCenter = towardsCenter / (towardsCenter.Length() + 100);
                acceleration = 2000 * (towardsCenter + new Vector2(0.5f - Random.NextFloat(), 0.5f - Random.NextFloat()));
            }
            // Drag grows with speed squared: force = -0.05 * |v| * v.
            float friction = -0.05f;
            Vector2 frictionForce = friction * Velocity.Length() * Velocity;
            Vector2 gravityForce = this.Screen.GameFrame.GetAcceleration(this);
            AddForce(acceleration, frictionForce, gravityForce);

            base.Update(gameTime);

            // Only the head is checked, so at most one wave sound plays per frame.
            if (spawnSoundClock.Count > 0)
            {
                if (TimeSpan.FromSeconds(timescaler * ElapsedTime.TotalSeconds) > spawnSoundClock[0])
                {
                    if (this.Screen.ScreenManager.GameState != GameState.GameOver)
                    {
                        this.Screen.AudioManager.PlayCue("snake_boss_spawn_snakes");
                    }
                    spawnSoundClock.RemoveAt(0);
                }
            }

            // Iterates backwards so RemoveAt skips no entry. During game over nothing is released,
            // so the list stays non-empty.
            for (int i = snakes.Count - 1; i >= 0; i--)
            {
                if (TimeSpan.FromSeconds(timescaler * ElapsedTime.TotalSeconds) > snakes[i].SpawnTime)
                {
                    if (this.Screen.ScreenManager.GameState != GameState.GameOver)
                    {
                        snakes[i].AddToScreen();
                        // The ring explosion's count argument follows the size of the released
                        // snake's links list.
                        this.Screen.AddRingExplosion(new RingExplosion(Position, this.Screen, snakes[i].links.Count, new Color(150, 100, 150), 0.1f, 0.01f, 0.02f));
                        snakes.RemoveAt(i);
                        acceleration = Vector2.Zero;
                    }
                }
            }

            // After all snakes are out, explosions fire every Health*0.02+0.02 s: every 0.62 s at
            // 30 health and every 0.04 s at 1. They are yellow above 15 health and turquoise at 15
            // or below, with a fixed size at 1 or less.
            if (snakes.Count < 1)
            {
                explosionClock += gameTime.ElapsedGameTime;
                soundClock += gameTime.ElapsedGameTime;

                if (explosionClock > TimeSpan.FromSeconds(this.Health * 0.02 + 0.02))
                {
                    if (Health > 15f)
                    {
                        this.Screen.AddRingExplosion(new RingExplosion(Position, this.Screen, 3, Color.Yellow, this.Health * 0.02f, 0.02f, 0.04f));
                    }
                    else if (Health > 1f)
                    {
                        this.Screen.AddRingExplosion(new RingExplosion(Position, this.Screen, 4, Color.Turquoise, this.Health * 0.02f, 0.02f, 0.08f));
                    }
                    else
                    {
                        this.Screen.AddRingExplosion(new RingExplosion(Position, this.Screen, 4, Color.Turquoise, 0.02f, 0.02f, 0.08f));
                    }
                    explosionClock = TimeSpan.Zero;
                }
                // The sound uses the same interval but never faster than 0.1 s, which applies once
                // health is 4 or less.
                if (this.Health * 0.02 + 0.02 > 0.1)
                {
                    if (soundClock > TimeSpan.FromSeconds(this.Health * 0.02 + 0.02))
                    {
                        this.Screen.AudioManager.PlayCue("snake_link");
                        soundClock = TimeSpan.Zero;
                    }
                }
                else if (soundClock > TimeSpan.FromSeconds(0.1))
                {
                    this.Screen.AudioManager.PlayCue("snake_link");
                    soundClock = TimeSpan.Zero;
                }
            }

            // Alpha bounces between 100 and 255 in steps of 2; at each edge it is clamped and the
            // direction reversed.
            int alphaTest = ColorAlpha + alphaChange;
            if (alphaTest > 255)
            {
                alphaChange = -alphaChange;
                alphaTest = 255;
            }
            else if (alphaTest < 100)
            {
                alphaChange = -alphaChange;
                alphaTest = 100;
            }
            ColorAlpha = (byte)alphaTest;
        }

        /// <summary>
        /// While snakes remain, damage is ignored. Otherwise any hit that would reach zero takes
        /// only 0.2. So at 0.5 health, hits of 5 leave 0.3, then 0.1, and the third hit kills.
        /// </summary>
        public override bool DecreaseHealth(float damage)
        {
            if (snakes.Count < 1)
            {
                if (this.Health > damage)
                {
                    this.Health -= damage;
                }
                else
                {
                    this.Health -= 0.2f;
                }
                if (Health <= 0.0f)
                {
                    this.Screen.AddRingExplosion(new RingExplosion(this.Position, this.Screen, 10, Color.DarkRed, 0.04f, 0.02f, 0.1f, "explosion"));
                    this.Screen.AddRingExplosion(new RingExplosion(this.Position, this.Screen, 10, Color.Orange, 0.01f, 0.02f, 0.06f, "explosion"));
                    this.Screen.RemoveEnemy(this);
                }
            }
            return (Health <= 0.0f);
        }

        /// <summary>
        /// Draws a red copy at full scale with the current alpha, then an opaque white half-scale
        /// copy on top.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Texture, Position, null, new Color(255, 0, 0, (int)Color.A), Angle, TextureOrigin, 1.0f, SpriteEffects.None, 0);
            spriteBatch.Draw(Texture, Position, null, Color.White, Angle, TextureOrigin, 0.5f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Plays the entrance cue before the base adds the boss to the screen.
        /// </summary>
        public override void AddToScreen()
        {
            this.Screen.AudioManager.PlayCue("snake_boss_spawn");
            base.AddToScreen();
        }
    }
}
