using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace MagneticWars
{
    /// <summary>
    /// Enemy that, once inside the frame, repeatedly charges up, fires a fan at a random player and
    /// cools down.
    /// </summary>
    class EnemySpiral : Enemy
    {
        bool enteredFrame;
        bool enteredScreen;
        Vector3 positiveColor = new Color(255, 150, 50).ToVector3(); // (yellow-ish orange)
        Vector3 negativeColor = new Color(50, 200, 255).ToVector3(); // (cyan)
        Vector3 baseColor;
        TimeSpan firingTime;
        TimeSpan launchTime = TimeSpan.FromSeconds(1.5); 
        TimeSpan coolDownTime = TimeSpan.FromSeconds(1);
        float charge;

        /// <summary>
        /// Constructor of the spiral
        /// </summary>
        /// <param name="position">The position of the spiral</param>
        /// <param name="velocity">The velocity of the spiral</param>
        /// <param name="screen">The gameplay screen of the game</param>
        /// <param name="spawnTime">The time the spiral spawned</param>
        /// <param name="positiveCharge">Is the charge of the spiral positive</param>
        public EnemySpiral(Vector2 position, Vector2 velocity, GameplayScreen screen, 
                          TimeSpan spawnTime, Color color, bool positiveCharge)
            : this(position, velocity, screen, spawnTime, color, positiveCharge, 8, 1)
        {
        }

        public EnemySpiral(Vector2 position, Vector2 velocity, GameplayScreen screen,
                          TimeSpan spawnTime, Color color, bool positiveCharge, float health, float scale)
            : this(position, velocity, screen, spawnTime, color, positiveCharge, health, scale, true)
        {
        }

        /// <summary>
        /// Constructor of the spiral
        /// </summary>
        /// <param name="position">The position of the spiral</param>
        /// <param name="velocity">The velocity of the spiral</param>
        /// <param name="screen">The gameplay screen of the game</param>
        /// <param name="spawnTime">The time the spiral spawned</param>
        /// <param name="positiveCharge">Is the charge of the spiral positive</param>
        /// <param name="health">The health of the spiral</param>
        /// <param name="scale">The scale of the spiral</param>
        /// <param name="giveScore">Is the spiral giving points?</param>
        public EnemySpiral(Vector2 position, Vector2 velocity, GameplayScreen screen,
                          TimeSpan spawnTime, Color color, bool positiveCharge, float health, float scale, bool giveScore)
            : base(position, velocity, screen, spawnTime)
        {
            Health = health;
            Scale = scale;
            Mass = 10;
            if (giveScore)
            {
                HitScore = 80;
                KillScore = 160;
            }
            CrashTime = TimeSpan.FromMilliseconds(400);
            Color = color;

            if (positiveCharge)
                charge = 1f;
            else
                charge = -1f;

            // baseColor is where the firing glow starts from and fades back to.
            baseColor = color.ToVector3();

            AngularVelocity = MathHelper.PiOver2;
            // Texture is assigned after Scale because its setter derives Radius from Scale.
            Texture = Screen.Content.Load<Texture2D>("Sprites/spiral");
        }

        /// <summary>
        /// Apply forces to the spiral only if the spiral has entered the screen.
        /// </summary>
        /// <param name="forcesToAdd">The forces to be added to the spiral</param>
        public override void AddForce(params Vector2[] forcesToAdd)
        {
            // Until the spiral is inside the frame, every force is dropped, so it keeps its spawn
            // velocity while drifting in.
            if (enteredFrame)
                base.AddForce(forcesToAdd);
        }

        /// <summary>
        /// Updates the spiral. When the spiral enters the game frame, it will be
        /// affected by the game frame. When the spiral goes out of the screen,
        /// it will be removed from the screen. 
        /// </summary>
        /// <param name="gameTime">An instance of GameTime</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // enteredFrame latches once the centre is 178 px inside the left and right edges and
            // 122 px inside the top and bottom. It is never reset.
            if (!enteredFrame && Position.X>178 && Position.X<MainGame.TargetResolutionWidth-178 && Position.Y>122 && Position.Y<MainGame.TargetResolutionHeight-122)
            {
                enteredFrame = true;
            }

            if(enteredFrame)
            {
                AddForce(2 * Screen.GameFrame.GetAcceleration(this));
            }

            // enteredScreen must latch before OutOfScreen can remove it; otherwise a spiral
            // spawned off-screen would vanish at once.
            if (!enteredScreen && !OutOfScreen)
                enteredScreen = true;
            else if (enteredScreen && OutOfScreen)
                RemoveFromScreen();

            //Fire weapon
            if (firingTime == TimeSpan.Zero)
            {
                if(enteredFrame)
                {
                // There is about a 1% chance per update to start a shot, so the firing rate scales
                // with update frequency.
                if (Random.NextDouble() > 0.99)
                {
                    Charge = charge;
                    // A nonzero firingTime moves later updates into the charge-up branch.
                    firingTime += gameTime.ElapsedGameTime;
                }
                }
            }
            else
                if (firingTime < launchTime)
                {
                    firingTime += gameTime.ElapsedGameTime;
                    // amount runs from 0 to 1 over launchTime. For example, 0.75 s into 1.5 s
                    // gives 0.5.
                    float amount = (float)(firingTime.TotalSeconds / launchTime.TotalSeconds);

                    if(Charge > 0)
                        Color = new Color(Vector3.Lerp(baseColor, positiveColor, amount));
                    else
                        Color = new Color(Vector3.Lerp(baseColor, negativeColor, amount));

                    // Spin rises from π/2 to 6π rad/s, that is from 0.25 to 3 turns per second.
                    AngularVelocity = MathHelper.Lerp(MathHelper.PiOver2, 12 * MathHelper.PiOver2, amount);

                    // This fires exactly once, on the update that crosses launchTime.
                    if (firingTime >= launchTime)
                        LaunchProjectiles();
                }
                else
                    if (firingTime < launchTime + coolDownTime)
                    {
                        firingTime += gameTime.ElapsedGameTime;
                        // For example, firingTime 2.0 s gives (2.0 − 1.5) / 1 = 0.5.
                        float amount = (float)((firingTime.TotalSeconds - launchTime.TotalSeconds) / coolDownTime.TotalSeconds);

                        if (Charge > 0)
                            Color = new Color(Vector3.Lerp(positiveColor, baseColor, amount));
                        else
                            Color = new Color(Vector3.Lerp(negativeColor, baseColor, amount));

                        AngularVelocity = MathHelper.Lerp(12 * MathHelper.PiOver2, MathHelper.PiOver2, amount);

                        if (firingTime >= launchTime + coolDownTime)
                        {
                            // Returning to zero re-arms the random trigger, and clearing Charge
                            // leaves the spiral neutral between shots.
                            firingTime = TimeSpan.Zero;
                            Charge = 0f;
                        }
                    }
        }

        /// <summary>
        /// Launches projectiles from the spiral to a player
        /// </summary>
        void LaunchProjectiles()
        {
            Player target = Screen.RandomPlayer();
            // With no player, nothing is fired, but the charge cycle still runs to its end.
            if (target != null)
            {
                Vector2 diff = target.Position - Position;
                double angle = Math.Atan2(diff.Y, diff.X);

                // Nine shots at 600 px/s, spaced 0.05 rad apart, cover ±0.2 rad around the aim
                // line.
                for (int i = -4; i <= 4; i++)
                {
                    Vector2 vel = 600 * new Vector2((float)Math.Cos(angle + i * 0.05), (float)Math.Sin(angle + i * 0.05));
                    Screen.AddProjectile(new EnemyProjectile(Position, vel, this, Charge));
                }

                Screen.AudioManager.PlayCue("spiral_shot");

            }
        }

        /// <summary>
        /// Decreases the health of the spiral. Plays a sound when the 
        /// spiral is hurt.
        /// </summary>
        /// <param name="damage">The amount of damage the spiral will obtain. </param>
        /// <returns>Return true if the spiral has been destroyed</returns>
        public override bool DecreaseHealth(float damage)
        {
            // The hurt sound plays only for non-lethal hits. Damage of Health or more goes
            // straight to the base.
            if (damage > 0 && damage < Health)
            {
                Screen.AudioManager.PlayCue("spiral_hurt");
            }
            return base.DecreaseHealth(damage);
        }
    }
}
