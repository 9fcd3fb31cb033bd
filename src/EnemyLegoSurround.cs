/*
 * A short-lived placeholder enemy that closes a ring of lego bricks around a randomly chosen
 * player. The ring is built around the origin at construction. AddToScreen shifts it onto the
 * player and parks the placeholder itself off-screen. For half a second the bricks are only drawn,
 * faint and fading in, while they follow the player's movement. After that each brick joins the
 * screen as a real enemy, carrying the player's velocity, and the placeholder removes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;


namespace MagneticWars
{
    class EnemyLegoSurround : Enemy
    {
        /// <summary>
        /// Brick offsets relative to the target player. They are relative until AddToScreen adds
        /// the player's position.
        /// </summary>
        private List<Enemy> legoCircle;
        /// <summary>
        /// Target player chosen in AddToScreen. It may be null, in which case the ring stays around
        /// the origin.
        /// </summary>
        private Player player;
        /// <summary>
        /// How long the ring is shown as a preview before the bricks become live.
        /// </summary>
        private TimeSpan countDown = TimeSpan.FromSeconds(.5);

        public EnemyLegoSurround(float radius, int distance, float speed, float charge, Color color,
                                 GameplayScreen screen, TimeSpan spawnTime) : base(Vector2.Zero, Vector2.Zero,
                                                                                      screen, spawnTime)
        {
            // Starts faint, and Update raises it by 1 per call up to 255.
            ColorAlpha = 30;
            legoCircle = new List<Enemy>();
            legoCircle.AddRange(EnemyLegoBrick.CircleSpawn(Vector2.Zero,Vector2.Zero,radius,distance,speed,charge,color,screen,spawnTime));
        }

        public override void Update(GameTime gameTime)
        {
            // ElapsedTime is accumulated here by hand, since base.Update is not called.
            ElapsedTime += gameTime.ElapsedGameTime;
            ColorAlpha = (byte) Math.Min(255, ColorAlpha + 1);
            // While the target is still in play, the ring moves by the player's velocity times the
            // frame time, so it stays centred on the player.
            if (Screen.Players.Contains(player))
            {
                float elapsedTime = (float) gameTime.ElapsedGameTime.TotalSeconds;
                foreach (Enemy e in legoCircle)
                {
                    e.Position += elapsedTime*player.Velocity;
                }
            }
            if (ElapsedTime > countDown)
            {
                // Each brick inherits the player's velocity so the ring does not fall behind at
                // the moment it goes live.
                foreach (Enemy enemy in legoCircle)
                {
                    if (player != null)
                        enemy.Velocity += player.Velocity;
                    enemy.AddToScreen();
                }
                RemoveFromScreen();
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Only the bricks are drawn. Giving them this alpha makes the ring fade in during the
            // preview.
            foreach (Enemy enemy in legoCircle)
            {
                enemy.ColorAlpha = ColorAlpha;
                enemy.Draw(gameTime, spriteBatch);
            }
        }

        public override void AddToScreen()
        {
            player = Screen.RandomPlayer();
            if(player != null)
            {
                foreach (Enemy e in legoCircle)
                {
                    // Turns the origin-centred offsets into screen positions around the player.
                    e.Position += player.Position;
                }
            }
            // The placeholder is moved well off-screen, so only its bricks appear in the play
            // area.
            Position = new Vector2(-666,-666);
            base.AddToScreen();
        }
    }
}
