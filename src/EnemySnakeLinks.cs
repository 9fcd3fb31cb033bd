/*
 * A single snake segment whose update and drawing run only through SnakeUpdate and SnakeDraw,
 * while its standard Update and Draw do nothing. On each update it spins and fades, wrapping the
 * alpha. When it is destroyed it leaves both the screen and its snake.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemySnakeLinks : Enemy
    {
        EnemySnake snake;

        public EnemySnakeLinks(Vector2 position, Vector2 velocity, GameplayScreen screen, EnemySnake snake, float charge, byte coloralpha) : base(position, velocity, screen, TimeSpan.Zero)
        {
            this.snake = snake;
            this.Health = 1.0f;
            this.HitScore = 40;
            this.KillScore = HitScore;
            this.CrashTime = TimeSpan.FromSeconds(0.1);
            this.Texture = this.Screen.Content.Load<Texture2D>("Sprites/snake");
            this.Charge = charge;
            SetMagneticColor(Color.White);
            ColorAlpha = coloralpha;
        }

        /// <summary>
        /// Left empty; movement and fading happen only through SnakeUpdate.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            
        }

        /// <summary>
        /// Spins 0.1 rad per call. Alpha falls by 1 per call and wraps from 0 to 255, a cycle of
        /// 256 calls, and each wrap plays a link sound if any player remains.
        /// </summary>
        public void SnakeUpdate(GameTime gameTime)
        {
            Angle += 0.1f;

            int decreasedAlpha = Color.A - 1;
            if (decreasedAlpha < 0)
            {
                if (this.Screen.Players.Count > 0)
                {
                    this.Screen.AudioManager.PlayCue("snake_link");
                }
                decreasedAlpha = 255;
            }
            ColorAlpha = (byte)decreasedAlpha;
            base.Update(gameTime);
        }

        /// <summary>
        /// On death it spawns a ring explosion, leaves the screen, and detaches from its snake, so
        /// the snake stops driving it.
        /// </summary>
        public override bool DecreaseHealth(float damage)
        {
            Health -= damage;
            if (Health <= 0)
            {
                this.Screen.AddRingExplosion(new RingExplosion(Position, this.Screen, 3, this.Color, 9.0f, "snake_explosion"));
                this.Screen.RemoveEnemy(this);
                snake.RemoveLink(this);
            }
            return (Health <= 0);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
                        
        }

        /// <summary>
        /// Draws the tinted full-size sprite, then a white half-scale copy on top.
        /// </summary>
        public void SnakeDraw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            //Draw the color part of the snake
            spriteBatch.Draw(Texture, Position, null, this.Color, this.Angle, TextureOrigin, this.Scale, SpriteEffects.None, 0);
            //Draw the magnetic level of the snake
            spriteBatch.Draw(Texture, Position, null, Color.White, this.Angle, TextureOrigin, 0.5f, SpriteEffects.None, 0);
        }
    }
}
