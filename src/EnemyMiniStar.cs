/*
 * A mini star orbits a small star enemy; when it has none, it either homes in on the nearest one
 * or charges at a player. Update first tracks whether the star has appeared on screen and removes
 * it once it leaves again. It then picks one of four behaviours: with a small star set, it steers
 * toward that star until it is close enough and then circles it; with none, it either keeps flying
 * after an attack or searches the screen's enemy list. While attached it is drawn only through
 * StarDraw, and the Increase methods rescale its orbit from the values rolled at construction.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemyMiniStar : Enemy
    {
        /// <summary>
        /// The star being orbited or travelled to. Null means the mini star is on its own, and
        /// Update then switches to attacking or searching.
        /// </summary>
        EnemySmallStar smallStar;
        float smallStarRadius;
        float smallStarAngularVelocity;
        /// <summary>
        /// Kept unchanged so the Increase methods scale from the rolled values instead of
        /// compounding earlier changes.
        /// </summary>
        float originalSmallStarRadius;
        float originalSmallStarAngularVelocity;
        /// <summary>
        /// Set only by Attack. Once it is true and there is no small star, base.Update just carries
        /// the star along at its launch velocity.
        /// </summary>
        bool attacking;
        /// <summary>
        /// Lets a star spawned off screen live until it first appears; only a later exit removes
        /// it.
        /// </summary>
        bool enteredScreen;

        public float SmallStarAngle
        {
            get;
            private set;
        }

        public bool TravellingToNewStar
        {
            get;
            private set;
        }

        /// <summary>
        /// Starts at the parent star's position, velocity, screen and spawn time. Hit and kill
        /// scores keep the base values unless giveScore is true.
        /// </summary>
        public EnemyMiniStar(EnemySmallStar smallStar, bool giveScore) : base(smallStar.Position, smallStar.Velocity, smallStar.Screen, smallStar.SpawnTime)
        {
            this.Health = 1.0f;
            if (giveScore)
            {
                this.HitScore = 20;
                this.KillScore = 20;
            }
            CrashTime = TimeSpan.FromMilliseconds(100);
            Color = Color.Yellow;
            this.smallStar = smallStar;
            // Orbit radius is 11 to 22 units, the start angle is anywhere on the circle, and orbit
            // speed is pi/4 to 3pi/4 rad/s, so one lap takes between about 2.7 and 8 seconds.
            smallStarRadius = Random.NextFloat(11, 22);
            SmallStarAngle = Random.NextFloat(MathHelper.TwoPi);
            smallStarAngularVelocity = Random.NextFloat(MathHelper.PiOver4, 3 * MathHelper.PiOver4);
            originalSmallStarRadius = smallStarRadius;
            originalSmallStarAngularVelocity = smallStarAngularVelocity;
            
            AngularVelocity = -0.2f;            
            
            Texture = this.Screen.Content.Load<Texture2D>("Sprites/star_mini");
        }

        public override void Update(GameTime gameTime)
        {
            // The else makes the first on-screen frame only record entry; removal needs a later
            // frame off screen, and the rest of Update still runs that frame.
            if (!enteredScreen && !OutOfScreen)
            {
                enteredScreen = true;
            }
            else if (enteredScreen && OutOfScreen)
            {
                RemoveFromScreen();
            }
            if (smallStar != null)
            {
                if (TravellingToNewStar)
                {
                    MoveTowardsNewSmallStar(gameTime);
                }
                else
                {
                    Circulate(gameTime);
                }
            }
            else
            {
                if (attacking)
                {
                    base.Update(gameTime);
                }
                else
                {
                    FindNewSmallStar(gameTime);
                }
            }
        }

        /// <summary>
        /// Moves with the current velocity, then blends it 3% per frame toward 200 units/s aimed at
        /// the star. Within 22 units, the largest orbit radius, the orbit angle is set to the
        /// star-to-mini direction (towardsStar negated), so Circulate resumes from roughly where
        /// the mini star arrived.
        /// </summary>
        private void MoveTowardsNewSmallStar(GameTime gameTime)
        {
            base.Update(gameTime);
            Vector2 towardsStar = smallStar.Position - this.Position;
            towardsStar.Normalize();
            Velocity = Vector2.Lerp(Velocity, 200 * towardsStar, 0.03f);
            if (Vector2.Distance(smallStar.Position, Position) < 22)
            {
                SmallStarAngle = (float)Math.Atan2(-towardsStar.Y, -towardsStar.X);
                TravellingToNewStar = false;
            }
        }

        /// <summary>
        /// Position is recomputed from the star every frame, so base.Update physics is skipped. For
        /// example, radius 15 and angle 0 put the mini star 15 units to the star's right. The
        /// sprite meanwhile spins at -0.2 rad/s.
        /// </summary>
        private void Circulate(GameTime gameTime)
        {
            float elapsedGameTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            Angle += elapsedGameTime * AngularVelocity;
            SmallStarAngle += elapsedGameTime * smallStarAngularVelocity;
            Position = smallStar.Position + smallStarRadius * new Vector2((float)Math.Cos(SmallStarAngle), (float)Math.Sin(SmallStarAngle));
        }

        /// <summary>
        /// A linear scan keeps the nearest EnemySmallStar, and ties keep the earlier one. With none
        /// found it charges a random player, or with no player it retries next frame. On success it
        /// registers with the star and switches to travel mode.
        /// </summary>
        private void FindNewSmallStar(GameTime gameTime)
        {
            List<Enemy> enemies = this.Screen.Enemies;
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i] is EnemySmallStar)
                {
                    if (smallStar == null)
                    {
                        smallStar = (EnemySmallStar)enemies[i];
                    }
                    else
                    {
                        if (Vector2.Distance(Position, enemies[i].Position) < Vector2.Distance(Position, smallStar.Position))
                        {
                            smallStar = (EnemySmallStar)enemies[i];
                        }
                    }
                }
            }
            if (smallStar == null)
            {
                Player player = this.Screen.RandomPlayer();
                if (player != null)
                {
                    Attack(player);
                }
            }
            else
            {
                smallStar.AddMiniStar(this);
                TravellingToNewStar = true;
            }
        }

        /// <summary>
        /// Aims at the player's position led by 0 to 0.5 s of the player's velocity, then launches
        /// at 550 units/s. For example, a player at (100,0) moving (200,0) with a 0.5 lead gives
        /// the target (200,0).
        /// </summary>
        public void Attack(Player player)
        {
            attacking = true;
            Vector2 toplayer = player.Position + Random.NextFloat(0f, 0.5f) * player.Velocity - this.Position;
            Velocity = 550 * toplayer / toplayer.Length();
            this.Screen.AudioManager.PlayCue("mini_star_attack");
        }

        /// <summary>
        /// Assigns rather than adds: an amount of 0.5 gives 1.5 times the original radius, however
        /// often it is called.
        /// </summary>
        public void IncreaseSmallStarRadius(float amount)
        {
            smallStarRadius = (1f + amount) * originalSmallStarRadius;
        }

        public void IncreaseSmallStarAngularVelocity(float amount)
        {
            smallStarAngularVelocity = (1f + amount) * originalSmallStarAngularVelocity;
        }

        /// <summary>
        /// Drawn here only when it has no small star; otherwise StarDraw handles it.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (this.smallStar == null)
            {
                base.Draw(gameTime, spriteBatch);
            }
        }

        public void StarDraw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);
        }

        /// <summary>
        /// The next Update then searches for a new star or attacks.
        /// </summary>
        public void LeaveSmallStar()
        {
            this.smallStar = null;
        }

        /// <summary>
        /// Also unregisters from its star, if it has one.
        /// </summary>
        protected override void RemoveFromScreen()
        {
            this.Screen.RemoveEnemy(this);
            if (smallStar != null)
            {
                smallStar.RemoveMiniStar(this);
            }
        }
    }
}
