using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    /// <summary>
    /// A pickup that drifts until caught, then stays alive, unmoving and undrawn, for Duration
    /// while its effect lasts.
    /// </summary>
    abstract class PowerUp : GameObject
    {
        /// <summary>
        /// Is the power up active or not
        /// </summary>
        public bool Active { get; private set; }

        /// <summary>
        /// The radius of the power up
        /// </summary>
        public override float Radius
        {
            get { return 20f; }
        }

        /// <summary>
        /// The time the power up spawned
        /// </summary>
        public TimeSpan SpawnTime { get; private set; }

        /// <summary>
        /// The amount of time the power up will be active
        /// </summary>
        protected TimeSpan Duration { get; set; }

        /// <summary>
        /// The players which can be affected by the power up
        /// </summary>
        protected List<Player> Players { get; private set; }

        TimeSpan elapsedTime;
        TimeSpan activationTime;
        bool enteredScreen;

        /// <summary>
        /// Constructor of a power up
        /// </summary>
        /// <param name="position">The position of the power up</param>
        /// <param name="velocity">The velocity of the power up</param>
        /// <param name="screen">The gameplay screen of the game screen</param>
        /// <param name="spawnTime">The time the power up spawned</param>
        public PowerUp(Vector2 position, Vector2 velocity,
            GameplayScreen screen, TimeSpan spawnTime)
            : base(position, velocity, screen)
        {
            SpawnTime = spawnTime;
            Players = new List<Player>();
        }

        /// <summary>
        /// Updates a power up
        /// </summary>
        /// <param name="gameTime">An instance of GameTime</param>
        public override void Update(GameTime gameTime)
        {
            elapsedTime += gameTime.ElapsedGameTime;
            // While active, base.Update is skipped, so the power up neither moves nor is removed
            // for leaving the screen.
            if (!Active)
            {
                base.Update(gameTime);
                // Pulses between 0.95 and 1.05 scale, with one cycle every 2π / 8 ≈ 0.79 seconds.
                Scale = 1f + 0.05f * (float)Math.Sin(elapsedTime.TotalSeconds * 8);
                // if INITIALLY on screen
                if (!enteredScreen && !OutOfScreen)
                    enteredScreen = true;
                // This is needed to not remove objects that have not yet entered the screen
                else if (enteredScreen && OutOfScreen)
                    Screen.RemovePowerUp(this);
            }
            else if (elapsedTime > activationTime + Duration)
            {
                Deactivate();
            }
        }

        /// <summary>
        /// Activates a power up. The gameplay screen is informed of the catch.
        /// </summary>
        public virtual void Activate()
        {
            for (int i = 0; i < Screen.Players.Count; i++)
            {
                // Snapshot of the players at catch time; players added later are not affected.
                Players.Add(Screen.Players[i]);
            }
            Active = true;
            activationTime = elapsedTime;

            Screen.AudioManager.PlayCue("powerup");
        }

        /// <summary>
        /// Deactivates a power up. The gameplay screen removes the power up.
        /// </summary>
        protected virtual void Deactivate()
        {
            Screen.RemovePowerUp(this);
        }
    }
}
