using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    /// <summary>
    /// A boss that can be hurt only for 4 seconds after one of its small stars is removed. Outside
    /// that window its radius is 0 and DecreaseHealth does nothing.
    /// </summary>
    class EnemyStarBoss : Enemy
    {
        /// <summary>
        /// Gets the Radius of the boss.
        /// </summary>
        public override float Radius
        {
            get { return radius; }
        }

        List<EnemySmallStar> smallStars;
        //The amount of time the boss can be damaged
        TimeSpan damageTimer;
        //The time the boss is hurt
        TimeSpan hurtTimer;

        Texture2D ringTexture;
        //As long as the ring is around the boss the boss can be hurt. Therefore,
        //radius is 0 if the ring does not exist
        float radius;

        /// <summary>
        /// The constructor of the star boss. The default number of small stars is 8 and the
        /// default health of the boss is 75.
        /// </summary>
        /// <param name="position">The position of the star boss</param>
        /// <param name="velocity">The velocity of the star boss</param>
        /// <param name="screen">The gameplay screen of the game</param>
        /// <param name="spawnTime">The time the star boss spawned</param>
        public EnemyStarBoss(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime)
            : this(position, velocity, screen, spawnTime, 8, 75)
        {
        }

        /// <summary>
        /// The constructor of the boss.
        /// </summary>
        /// <param name="position">The position of the star boss</param>
        /// <param name="velocity">The velocity of the star boss</param>
        /// <param name="screen">The gameplay screen of the game</param>
        /// <param name="spawnTime">The time the star boss spawned</param>
        /// <param name="numberOfSmallStars">The number of small stars around the boss</param>
        public EnemyStarBoss(Vector2 position, Vector2 velocity, GameplayScreen screen,
            TimeSpan spawnTime, int numberOfSmallStars, int health)
            : base(position, velocity, screen, spawnTime)
        {
            Health = health;
            HitScore = 100;
            KillScore = 2500;
            CrashTime = TimeSpan.FromMilliseconds(500);
            Color = Color.Yellow;

            radius = 0f;
            // Alpha 120 marks the invulnerable state and 255 the vulnerable one. Both are reset
            // together with radius.
            ColorAlpha = 120;

            smallStars = new List<EnemySmallStar>(numberOfSmallStars);
            for (int i = 0; i < numberOfSmallStars; i++)
            {
                // The initial stars are built with the total count and true. Stars spawned later
                // use 10 and false.
                smallStars.Add(new EnemySmallStar(this, numberOfSmallStars, true));
            }

            //The boss will always rotate clockwise
            AngularVelocity = -0.4f;

            Texture = Screen.Content.Load<Texture2D>("Sprites/star_boss");
            ringTexture = Screen.Content.Load<Texture2D>("Sprites/star_boss_ring");

            CreateWaypoints();
        }

        /// <summary>
        /// Creates the waypoints of the boss
        /// </summary>
        void CreateWaypoints()
        {
            // The six points are symmetric around (640, 360), so the boss circles the middle of
            // the screen.
            List<Vector2> list = new List<Vector2>(4);
            list.Add(new Vector2(1100, 360));
            list.Add(new Vector2(900, 160));
            list.Add(new Vector2(300, 160));
            list.Add(new Vector2(180, 360));
            list.Add(new Vector2(300, 560));
            list.Add(new Vector2(900, 560));
            WaypointSystem = new WaypointSystem(this, list, true);
        }

        /// <summary>
        /// Updates the star boss
        /// </summary>
        /// <param name="gameTime">An instance of GameTime</param>
        public override void Update(GameTime gameTime)
        {
            //Call spawn small stars
            if (smallStars.Count < 5 && Random.NextDouble() > 0.98)
                SpawnSmallStars();
            
            //Remove the ring if it is too long on the boss
            if (damageTimer > TimeSpan.Zero)
            {
                damageTimer -= gameTime.ElapsedGameTime;
                if (damageTimer <= TimeSpan.Zero)
                {
                    // The window has closed, so the boss goes back to its uncollidable and dimmed
                    // state.
                    radius = 0f;
                    ColorAlpha = 120;
                }
            }

            //Counting down the hurt time. 
            if (hurtTimer > TimeSpan.Zero)
                hurtTimer -= gameTime.ElapsedGameTime;

            base.Update(gameTime);
        }

        /// <summary>
        /// Spawns a number of small stars around the boss.
        /// </summary>
        private void SpawnSmallStars()
        {
            // If there are less then 20 small stars on the screen, spawn 1 to 4 small stars
            if (smallStars.Count < 20)
            {
                int number = Random.Next(1, 5);
                for (int i = 0; i < number; i++)
                {
                    EnemySmallStar smallStar = new EnemySmallStar(this, 10, false);
                    // Added to the screen at once, because the boss is already on screen.
                    // Constructor stars are added later, in AddToScreen.
                    smallStar.AddToScreen();
                    smallStars.Add(smallStar);
                }

                Screen.AudioManager.PlayCue("star_boss_spawn");
            }
        }

        /// <summary>
        /// Adds the star boss and the small stars to the screen.
        /// </summary>
        public override void AddToScreen()
        {
            // Adds itself directly instead of calling base.AddToScreen, then adds each star.
            Screen.AddEnemy(this);

            foreach (EnemySmallStar smallStar in smallStars)
            {
                smallStar.AddToScreen();
            }
        }

        /// <summary>
        /// Removes the star boss from the screen. The small stars are released and given a waypoint
        /// system and a velocity.
        /// </summary>
        protected override void RemoveFromScreen()
        {
            // The released stars follow five points: the center first, then four corners.
            List<Vector2> list = new List<Vector2>(5);
            list.Add(new Vector2(640, 360));
            list.Add(new Vector2(240, 160));
            list.Add(new Vector2(240, 560));
            list.Add(new Vector2(1040, 560));
            list.Add(new Vector2(1040, 160));

            foreach (EnemySmallStar smallStar in smallStars)
            {
                smallStar.LeaveBoss();
                smallStar.WaypointSystem = new WaypointSystem(smallStar, list, true);
                // Each star gets its own rightward speed between 60 and 120.
                smallStar.Velocity = new Vector2(Random.NextFloat(60, 120), 0f);

            }

            Screen.RemoveEnemy(this);
        }

        /// <summary>
        /// Removes a small star from smallStars
        /// </summary>
        /// <param name="smallStar">The small star which has to be removed</param>
        public void RemoveSmallStar(EnemySmallStar smallStar)
        {
            smallStars.Remove(smallStar);

            //Enable the possiblity of damaging the boss for 4 seconds
            damageTimer = TimeSpan.FromSeconds(4);
            // A nonzero radius is what makes the boss collidable.
            radius = 103;
            ColorAlpha = 255;
        }

        /// <summary>
        /// Draws the star boss on the screen.
        /// </summary>
        /// <param name="gameTime">An instance of GameTime</param>
        /// <param name="spriteBatch">An instance of SpriteBatch</param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Hurt-effect when damaged
            if (hurtTimer > TimeSpan.Zero && ((hurtTimer.Milliseconds / 100) % 2) == 0)
            {   
                spriteBatch.Draw(Texture, Position, null, Color, Angle, TextureOrigin, Scale, SpriteEffects.None, 0f);
            }
            else
            {
                // Draw the top layer
                spriteBatch.Draw(ringTexture, Position, null, Color, Angle, TextureOrigin, Scale, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Decreases the health of the star boss. Only damage can be done while
        /// the timer is running, otherwise nothing happens.
        /// </summary>
        /// <param name="damage">The amount of damage</param>
        /// <returns>Returns true if the star boss has been destroyed</returns>
        public override bool DecreaseHealth(float damage)
        {
            //Check if the boss can be damaged
            if (damageTimer > TimeSpan.Zero)
            {
                if (damage > 0 && damage < Health)
                {
                    Screen.AudioManager.PlayCue("spiral_hurt");
                    hurtTimer = TimeSpan.FromSeconds(1);
                }
                else if (damage >= Health)
                {
                    // Seven explosions at random offsets within 150 units on each axis.
                    for (int i = 0; i < 7; i++)
                    {
                        Vector2 rand = Position + new Vector2(Random.NextFloat(-150, 150), Random.NextFloat(-150, 150));
                        Screen.AddExplosion(new Explosion(rand, Screen, 150, Color, null));
                    }
                    Screen.AudioManager.PlayCue("circle_boss_explosion");
                    // The stars are released before base.DecreaseHealth applies the damage.
                    RemoveFromScreen();
                }
                return base.DecreaseHealth(damage);
            }
            // Outside the window, health is left unchanged and the boss is never destroyed.
            return false;
        }
    }
}
