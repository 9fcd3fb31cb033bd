/*
 * Defines an enemy that drifts under the game frame's acceleration field, spins slowly and shoves
 * any player it overlaps. Each update adds ten times the frame's acceleration as force, then gives
 * every overlapping player an equal and opposite push, with a hit cue at most once per half
 * second, before the base update runs.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion


namespace MagneticWars
{
    class EnemyBully : Enemy
    {
        /// <summary>
        /// Time since the last hit cue; reset to zero whenever the cue plays.
        /// </summary>
        TimeSpan soundClock;
        /// <summary>
        /// Minimum gap between hit cues, so a long overlap does not replay the cue every frame.
        /// </summary>
        TimeSpan soundSpan;

        public EnemyBully(Vector2 position, Vector2 velocity, GameplayScreen screen,
            TimeSpan spawnTime, Color color)
            : base(position, velocity, screen, spawnTime)
        {
            this.Texture = this.Screen.Content.Load<Texture2D>("Sprites/bully");
            this.Angle = (float)(2 * Math.PI * Random.NextDouble());
            this.CrashTime = TimeSpan.FromSeconds(0.1);
            this.Color = color;
            this.soundClock = TimeSpan.Zero;
            this.soundSpan = TimeSpan.FromSeconds(0.5);
        }

        public override void Update(GameTime gameTime)
        {
            this.AddForce(10 * this.Screen.GameFrame.GetAcceleration(this));
            this.Angle += 0.01f;
            this.soundClock += gameTime.ElapsedGameTime;
            foreach (Player player in this.Screen.Players)
            {
                Vector2 delta = player.Position - this.Position;
                // Overlap means the centres are closer than the two radii added together.
                if (delta.Length() < player.Radius + this.Radius)
                {

                    // The push points from this enemy toward the player and fades with distance.
                    // For example, at a distance of 10 the factor is 300000 / (100 + 100) = 1500,
                    // so the magnitude is 15000. The +100 keeps the division finite when the
                    // centres coincide.
                    Vector2 force = 300000 * delta / (delta.LengthSquared() + 100f);

                    player.AddForce(force);
                    // The enemy takes the reverse of the player's push, so the two bounce apart.
                    this.AddForce(-force);
                    if (this.soundClock > this.soundSpan)
                    {
                        soundClock = TimeSpan.Zero;
                        this.Screen.AudioManager.PlayCue("bully_player_hit");
                    }
                }
            }
            base.Update(gameTime);
        }
    }
}
