/*
 * Runs a yellow star enemy that either drifts across the screen on its own or orbits a star boss,
 * and carries a list of mini stars that it draws and adds to the screen along with itself. Each
 * Update moves the star and, at random, starts an attack. An attack either spawns more mini stars
 * or steps through a heat-up, launch and cool-down cycle kept in attackPhase and timer. Attack is
 * reentered every frame until a phase clears the attacking flag. Mini stars leave the list when
 * they are launched at a player, and all of them are released when the star is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    class EnemySmallStar : Enemy
    {
        #region Attack Fields

        private enum AttackPhase
        {
            Initialize, HeatUp, OrderAttack, CoolDown
        }

        /// <summary>
        /// Sets the length of both HeatUp and CoolDown, whose spin and colour ramps are fractions
        /// of it.
        /// </summary>
        const double coolDownHeatUpTime = 1.5;   // time in seconds

        /// <summary>
        /// Only the launch cycle moves this on, and only the end of CoolDown resets it, so a spawn
        /// attack never disturbs it.
        /// </summary>
        private AttackPhase attackPhase;

        #endregion

        #region Small Star Fields

        private List<EnemyMiniStar> miniStars;
        private Player targetPlayer;
        private bool enteredScreen;
        private bool attacking;
        /// <summary>
        /// Chosen once per attack in Update; when true, the whole attack is a single SpawnMiniStars
        /// call instead of the phase cycle.
        /// </summary>
        private bool spawnAttack;

        private float miniStarAttackAngle;
        /// <summary>
        /// Launch quota for the current attack; OrderMiniStarsToAttack counts it down.
        /// </summary>
        private int numberOfAttackingMiniStars;

        private TimeSpan timer;                 // ticks down from coolDownHeatUpTime
        /// <summary>
        /// ElapsedTime at which the last cycle ended; Update waits half a second after it before
        /// another attack may start.
        /// </summary>
        private TimeSpan lastAttack;

        #endregion

        #region Boss Fields

        private EnemyStarBoss boss;
        /// <summary>
        /// Orbit parameters, set only by the boss constructor: radius 60 to 110, a start angle
        /// anywhere on the circle, and an angular speed from π/4 to π/2 radians per second, so one
        /// loop takes 4 to 8 seconds.
        /// </summary>
        private float bossRadius;
        private float bossAngle;
        private float bossAngularVelocity;

        #endregion


        /// <summary>
        /// Creates a small star without boss and gives score.
        /// </summary>
        public EnemySmallStar(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, int numberOfMiniStars) : this(position, velocity, screen, spawnTime, numberOfMiniStars, true)
        {
        }

        /// <summary>
        /// Creates a small star that circles around a boss.
        /// </summary>
        public EnemySmallStar(EnemyStarBoss boss, int numberOfMiniStars, bool giveScore) : this(boss.Position, boss.Velocity, boss.Screen, boss.SpawnTime, numberOfMiniStars, giveScore)
        {
            // Position starts at the boss's centre, and the first Circulate call moves it onto the
            // orbit.
            this.boss = boss;
            bossRadius = Random.NextFloat(60, 110);
            bossAngle = Random.NextFloat(MathHelper.TwoPi);
            bossAngularVelocity = Random.NextFloat(MathHelper.PiOver4, MathHelper.PiOver2);
        }

        public EnemySmallStar(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, int numberOfMiniStars, bool giveScore) : base (position, velocity, screen, spawnTime)
        {
            Health = 10;
            // Without score, HitScore and KillScore keep whatever the base class gives them, and
            // the mini stars created below get the same flag.
            if(giveScore)
            {
                HitScore = 60;
                KillScore = 160;
            }
            CrashTime = TimeSpan.FromMilliseconds(400);

            Color = Color.Yellow;

            // The initial mini stars are only constructed here; AddToScreen registers them with
            // the screen.
            miniStars = new List<EnemyMiniStar>(numberOfMiniStars);
            for (int i = 0; i < numberOfMiniStars; i++)
            {
                miniStars.Add(new EnemyMiniStar(this, giveScore));  
            }

            AngularVelocity = 0.5f;

            Texture = Screen.Content.Load<Texture2D>("Sprites/star_small");
        }


        #region Update

        public override void Update(GameTime gameTime)
        {
            if(boss == null)
            {
                base.Update(gameTime);   // movement, rotation, OutOfScreen

                // A star that spawns off screen is removed only after it has first appeared and
                // then left again, so it is not dropped before it is ever seen.
                if (!enteredScreen && !OutOfScreen)
                {
                    enteredScreen = true;
                }
                else if(enteredScreen && OutOfScreen)
                {
                    RemoveFromScreen();
                }
            }
            else
            {
                // Orbiting stars skip base.Update, so ElapsedTime is advanced here to keep the
                // half-second attack wait working.
                ElapsedTime += gameTime.ElapsedGameTime;
                Circulate(gameTime);
            }


            #region Attack

            if (attacking)
            {
                Attack(gameTime);
            }
            else
            {
                // About a 1% chance per frame, only while on screen and at least half a second
                // after the last finished cycle.
                if(Random.NextDouble() > 0.99 && !OutOfScreen && ElapsedTime > lastAttack + TimeSpan.FromSeconds(0.5))
                {
                    attacking = true;
                    // Spawn attacks get rarer as the list grows: with 10 mini stars the threshold
                    // is 0.4, about a 60% chance; from 25 on the threshold reaches 1, NextDouble
                    // never passes it, and only the launch cycle runs.
                    spawnAttack = Random.NextDouble() > 0.04*miniStars.Count;
                }
            }

            #endregion
        }

        private void Attack(GameTime gameTime)
        {
            if(spawnAttack)
            {
                SpawnMiniStars();
                return;
            }
            

            switch(attackPhase)
            {
                case AttackPhase.Initialize:    InitializeAttack();
                                                break;
                case AttackPhase.HeatUp:        HeatUp(gameTime);
                                                break;
                case AttackPhase.OrderAttack:   OrderMiniStarsToAttack();
                                                break;
                case AttackPhase.CoolDown:      CoolDown(gameTime);
                                                break;
            }
        }

        private void SpawnMiniStars()
        {
            // At 30 or more mini stars, or with no players, nothing spawns, but attacking is still
            // cleared below so a later attack can start.
            if(miniStars.Count < 30 && Screen.Players.Count > 0)
            {
                int numberOfSpawnedMiniStars = Random.Next(1, 6);

                for(int i = 0; i < numberOfSpawnedMiniStars; i++)
                {
                    // Spawned mini stars are given false for score and are registered with the
                    // screen here, unlike the constructor's, which wait for AddToScreen.
                    EnemyMiniStar newMiniStar = new EnemyMiniStar(this, false);
                    Screen.AddEnemy(newMiniStar);
                    miniStars.Add(newMiniStar);
                }
                
                Screen.AudioManager.PlayCue("small_star_spawn");
            }

            attacking = false;
        }

        private void InitializeAttack()
        {
            // With no player or no mini stars the attack is dropped and the phase stays at
            // Initialize.
            targetPlayer = Screen.RandomPlayer();

            if (targetPlayer != null && miniStars.Count > 0)
            {
                Vector2 toTarget = targetPlayer.Position - Position;
                // Direction to the target, shifted back a quarter turn; OrderMiniStarsToAttack
                // compares each mini star's SmallStarAngle against it.
                miniStarAttackAngle = (float)Math.Atan2(toTarget.Y, toTarget.X) - MathHelper.PiOver2;

                // The upper bound grows with half the list: with 7 mini stars it is 7 / 2 + 2 = 5
                // in integer arithmetic.
                numberOfAttackingMiniStars = Random.Next(1, miniStars.Count / 2 + 2);
                attackPhase = AttackPhase.HeatUp;

                timer = TimeSpan.FromSeconds(coolDownHeatUpTime);
            }
            else
            {
                attacking = false;
            }
        }

        private void HeatUp(GameTime gameTime)
        {
            // At timer 0.75 s, f = 0.5, which gives spin (1 + 1.5) × 0.5 = 1.25 and colour (255,
            // 180, 0); as f nears 1 the spin nears 2 and green drops toward 105, turning yellow to
            // orange.
            float f = (float)((coolDownHeatUpTime - timer.TotalSeconds) / coolDownHeatUpTime);  // f from 0 to 1
            
            // Spin and colour are assigned inside the loop, so they change only while at least one
            // mini star remains.
            for (int i = 0; i < miniStars.Count; i++)
            {
                miniStars[i].IncreaseSmallStarAngularVelocity(f);
                miniStars[i].IncreaseSmallStarRadius(f);
             
                AngularVelocity = (1f + 3 * f) * 0.50f;
                Color = new Color((byte)255, (byte)(255 - 150 * f), (byte)0);
            }

            timer -= gameTime.ElapsedGameTime;

            if (timer <= TimeSpan.Zero)
            {
                attackPhase = AttackPhase.OrderAttack;
            }
        }

        private void OrderMiniStarsToAttack()
        {
            // Walks backwards so RemoveAt does not shift entries not yet visited, and stops once
            // the quota is spent.
            for (int i = miniStars.Count - 1; i >= 0 && numberOfAttackingMiniStars > 0; i--)
            {
                // A mini star launches only when its wrapped angle is within π/10 (18°) of the
                // attack angle, so launches happen as each one swings past that direction; mini
                // stars travelling to a new star are skipped.
                if(!miniStars[i].TravellingToNewStar && (Math.Abs(MathHelper.WrapAngle(miniStars[i].SmallStarAngle - miniStarAttackAngle)) < Math.PI / 10))
                {
                    miniStars[i].Attack(targetPlayer);
                    miniStars[i].LeaveSmallStar();
                    miniStars.RemoveAt(i);

                    numberOfAttackingMiniStars--;
                }
            }

            // Runs every frame until the quota is met or the list is empty, then restarts the
            // timer for CoolDown.
            if (miniStars.Count == 0 || numberOfAttackingMiniStars == 0)
            {
                attackPhase = AttackPhase.CoolDown;
                timer = TimeSpan.FromSeconds(coolDownHeatUpTime);
            }
        }

        private void CoolDown(GameTime gameTime)
        {
            // Mirrors HeatUp, with f falling from 1 toward 0 to ease the spin, radius and colour
            // back.
            float f = (float)(timer.TotalSeconds / coolDownHeatUpTime);         // f from 1 to 0
            
            for (int i = 0; i < miniStars.Count; i++)
            {
                miniStars[i].IncreaseSmallStarAngularVelocity(f);
                miniStars[i].IncreaseSmallStarRadius(f);
                
                AngularVelocity = (1f + 3 * f) * 0.50f;
                Color = new Color((byte)255, (byte)(255 - 150 * f), (byte)0);
            }

            timer -= gameTime.ElapsedGameTime;

            if (timer <= TimeSpan.Zero)
            {
                // Sets yellow directly because the last f computed was above zero, then records
                // the end time for Update's wait.
                Color = Color.Yellow;
                attackPhase = AttackPhase.Initialize;
                lastAttack = ElapsedTime;
                attacking = false;
            }
        }

        private void Circulate(GameTime gameTime)
        {
            float sinceLastFrame = (float)gameTime.ElapsedGameTime.TotalSeconds;

            Angle += sinceLastFrame * AngularVelocity;
            bossAngle += sinceLastFrame * bossAngularVelocity;
            // Recomputed from the boss's current position each frame, so the star follows the boss
            // as it moves.
            Position = boss.Position + bossRadius * new Vector2((float)(Math.Cos(bossAngle)), (float)(Math.Sin(bossAngle)));
        }

        public void LeaveBoss()
        {
            // From the next Update on, the star moves by base.Update and is removed once it leaves
            // the screen after having entered it.
            boss = null;
        }

        #endregion

        #region Graphics
        
        /// <summary>
        /// Draws star and its mini stars.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);		// draws this

            foreach(EnemyMiniStar miniStar in miniStars)
            {
                // Drawn after the star, so the mini stars appear over it.
                miniStar.StarDraw(gameTime, spriteBatch);
            }
        }

        #endregion

        #region Screen

        /// <summary>
        /// Adds small star and its mini stars to screen. 
        /// </summary>
        public override void AddToScreen()
        {
            Screen.AddEnemy(this);
            foreach(EnemyMiniStar miniStar in miniStars)
            {
                miniStar.AddToScreen();
            }
        }

        protected override void RemoveFromScreen()
        {
            // Releases each mini star, unlinks the star from its boss if it has one, and only then
            // drops it from the screen.
            foreach (EnemyMiniStar miniStar in miniStars)
            {
                miniStar.LeaveSmallStar();
            }

            if(boss != null)
            {
                boss.RemoveSmallStar(this);
            }
            Screen.RemoveEnemy(this);
        }

        #endregion
        
        #region Public Methods

        public override bool DecreaseHealth(float damage)
        {
            // Each hit plays the hurt cue before the base class applies the damage.
            Screen.AudioManager.PlayCue("spiral_hurt");
            return base.DecreaseHealth(damage);
        }

        /// <summary>
        /// Lets the boss add mini stars
        /// </summary>
        public void AddMiniStar(EnemyMiniStar miniStar)
        {
            // Changes only the list and does not touch the screen.
            miniStars.Add(miniStar);
        }

        public void RemoveMiniStar(EnemyMiniStar miniStar)
        {
            miniStars.Remove(miniStar);
        }

        #endregion
    }
}
