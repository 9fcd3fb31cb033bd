/*
 * Boss that cycles through three modes: it moves along a fixed waypoint loop, aims, and fires
 * volleys, and it can only be hurt while a damage window is open. In Moving it may switch to
 * Aiming at random. Aim turns the inner rectangle crosswise to a chosen target, and Shoot fires a
 * row of projectiles along that rectangle before returning to Moving. The boss tracks its own
 * projectiles, and when one that has left it flies back into it, the damage window opens for three
 * seconds. While the window is open the sprite flashes and Radius, DecreaseHealth and GetScore
 * respond to hits. Each health quarter lost widens volleys and speeds up aiming and shots.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    /// <summary>
    /// Enemy that orbits on the same axis as the player
    /// </summary>
    class EnemyCircleBoss : Enemy
    {
        /// <summary>
        /// Per-update chance of leaving Moving for Aiming at full health. It is copied into
        /// chanceToShoot, which DecreaseHealth raises. At 0.02 the switch comes on average once
        /// every 50 updates that meet the position check.
        /// </summary>
        const double ChanceToShoot = 0.02;
        /// <summary>
        /// Milliseconds Shoot waits after a volley before going back to Moving.
        /// </summary>
        const float ShotDelay = 500f;

        /// <summary>
        /// Outside the damage window the reported radius is -10, and only while damageTimer is
        /// running does the real radius show. UpdateProjectiles reads base.Radius directly, so its
        /// own overlap test ignores this.
        /// </summary>
        public override float Radius
        {
            get
            {
                if (damageTimer.TotalMilliseconds <= 0d)
                {
                    return -10f;
                }
                else
                {
                    return base.Radius;
                }
            }
        }

        Texture2D rectangleTexture;

        /// <summary>
        /// Accumulated game time and the moment of the last spin change. UpdateAngularVelocities
        /// rerolls both spins once more than rotationSpan has passed since that moment.
        /// </summary>
        TimeSpan elapsedRotationTime;
        TimeSpan lastRotationChange;
        readonly TimeSpan rotationSpan = TimeSpan.FromMilliseconds(500);
        /// <summary>
        /// Remaining aim time. A value at or below zero means the next Aim call picks a new target.
        /// </summary>
        TimeSpan aimTime;
        /// <summary>
        /// Angle from the boss towards the led target, reused by Shoot as the velocity direction of
        /// every projectile in a volley.
        /// </summary>
        float targetAngle;
        float angleIncrementPerSecond;
        /// <summary>
        /// Remaining pause after a volley. A value at or below zero means the next Shoot call
        /// fires.
        /// </summary>
        TimeSpan waitAfterShot;

        /// <summary>
        /// Rotation of the inner rectangle sprite. Shoot lines the start points of a volley up
        /// along this angle.
        /// </summary>
        float innerAngle;
        float innerAngularVelocity;

        /// <summary>
        /// Health at construction, the reference for the quarter thresholds in DecreaseHealth.
        /// </summary>
        float startHealth;

        enum Mode { Moving, Aiming, Shooting };
        Mode currentMode;

        /// <summary>
        /// Time left in the window during which the boss takes damage. UpdateProjectiles opens it
        /// and Update counts it down.
        /// </summary>
        TimeSpan damageTimer;

        int animationFrame;
        /// <summary>
        /// Shots on each side of the centre one, so a volley holds 2 * shotBoundary + 1
        /// projectiles: 1 at full health, up to 7 below a quarter.
        /// </summary>
        int shotBoundary;
        double chanceToShoot;
        int projectileVelocity;
        int aimDuration;

        Color drawColor;

        /// <summary>
        /// The boss's own live projectiles, checked each update for leaving and re-entering the
        /// boss.
        /// </summary>
        List<CircleBossProjectile> projectiles;
        
        public EnemyCircleBoss(Vector2 position, GameplayScreen screen, TimeSpan spawnTime, float health)
            : base(position, Vector2.Zero, screen, spawnTime)
        {
            Health = health;
            startHealth = health;
            HitScore = 70;
            KillScore = 3000;
            CrashTime = TimeSpan.FromMilliseconds(500);
            currentMode = Mode.Moving;
            Velocity = new Vector2(75, 0);
            chanceToShoot = ChanceToShoot;
            projectileVelocity = 500;
            aimDuration = 600;
            projectiles = new List<CircleBossProjectile>();
            Color = Color.Crimson;
            drawColor = Color;

            CreateWaypoints();
            LoadContent();
        }

        public EnemyCircleBoss(Vector2 position, GameplayScreen screen, TimeSpan spawnTime)
            : this(position, screen, spawnTime, 100f)
        {
        }

        /// <summary>
        /// Sets the waypoints that are used to determine the enemies movements
        /// </summary>
        void CreateWaypoints()
        {
            // A zigzag between x 1100 and x 900, alternating up to y 140 and down to y 580 and
            // passing back through (1100, 360) in between.
            List<Vector2> waypoints = new List<Vector2>(4);
            waypoints.Add(new Vector2(1100f, 360f));
            waypoints.Add(new Vector2(900f, 140f));
            waypoints.Add(new Vector2(1100f, 360f));
            waypoints.Add(new Vector2(900f, 580f));

            // Start the enemy at the first waypoint
            WaypointSystem = new WaypointSystem(this, waypoints, true);
        }

        void LoadContent()
        {
            Texture = Screen.Content.Load<Texture2D>("Sprites/circle_large");
            rectangleTexture = Screen.Content.Load<Texture2D>("Sprites/rectangle");
        }

        public override void Update(GameTime gameTime)
        {
            if (currentMode == Mode.Moving)
            {
                // Only Moving advances along the waypoints and turns the inner rectangle by its
                // own spin. Aiming and Shooting do neither.
                Position = WaypointSystem.GetNextPosition(gameTime);
                innerAngle += (float)gameTime.ElapsedGameTime.TotalSeconds * innerAngularVelocity;
                // The enemy only has a change to aim when it's on the right side of the screen
                if (Random.NextDouble() <= chanceToShoot && Position.X < 1120f)
                {
                    // Aiming only starts left of x 1120. All the waypoints lie left of that line,
                    // so the check only blocks positions off the loop.
                    currentMode = Mode.Aiming;
                }
            }
            else if (currentMode == Mode.Aiming)
            {
                Aim(gameTime);
            }
            else
            {
                Shoot(gameTime);
            }

            // The outer circle spins in every mode, unlike the inner rectangle.
            Angle += (float)gameTime.ElapsedGameTime.TotalSeconds * AngularVelocity;

            UpdateAngularVelocities(gameTime);
            UpdateColor();
            UpdateProjectiles();
            
            // The countdown may end slightly below zero, which every check treats as closed.
            if (damageTimer.TotalMilliseconds > 0)
            {
                damageTimer -= gameTime.ElapsedGameTime;
            }
        }

        void UpdateColor()
        {
            if (damageTimer.TotalMilliseconds > 0)
            {
                animationFrame++;
                // animationFrame / 5 flips parity every five updates, so updates 1-4 draw the
                // normal colour, 5-9 the inverted one, 10-14 normal again.
                if (animationFrame / 5 % 2 == 0)
                {
                    drawColor = Color;
                }
                else
                {
                    drawColor = Color.Invert();
                }
            }
            else
            {
                drawColor = Color;
            }
        }

        void UpdateAngularVelocities(GameTime gameTime)
        {
            elapsedRotationTime += gameTime.ElapsedGameTime;
            // Spins are rerolled only after more than 500 ms since the last reroll.
            if (elapsedRotationTime > lastRotationChange + rotationSpan)
            {
                lastRotationChange = elapsedRotationTime;

                if (Random.Next(2) > 0)
                {
                    // Half the time the circle spins at a random rate between π/2 and π times a
                    // factor. shotBoundary / 2 is integer division, so the factor is 1 for
                    // shotBoundary 0 or 1 and 2 for 2 or 3.
                    AngularVelocity = Random.NextFloat(MathHelper.PiOver2 * (1 + shotBoundary / 2), MathHelper.Pi * (1 + shotBoundary / 2), true);
                }
                else
                {
                    AngularVelocity = 0f;
                }

                if (Random.Next(2) > 0)
                {
                    // The rectangle's spin gets an independent reroll, but it is applied only
                    // while Moving.
                    innerAngularVelocity = Random.NextFloat(MathHelper.PiOver2, MathHelper.Pi, true);
                }
                else
                {
                    innerAngularVelocity = 0f;
                }
            }
        }

        /// <summary>
        /// Aim at the relative position to the player
        /// </summary>
        /// <param name="gameTime"></param>
        void Aim(GameTime gameTime)
        {
            // First call of an aiming phase: pick a target and plan the turn. The turn itself
            // happens on the following calls.
            if (aimTime.TotalMilliseconds <= 0)
            {
                Player player = Screen.RandomPlayer();
                if (player != null)
                {
                    aimTime = TimeSpan.FromMilliseconds(aimDuration);
                    // The target is led by half its velocity vector added to its position.
                    Vector2 towardsPlayer = player.Position + player.Velocity / 2 - Position;
                    targetAngle = (float)System.Math.Atan2(towardsPlayer.Y, towardsPlayer.X);
                    // aimTime was just set, so the increment spreads the turn over the whole
                    // aimDuration.
                    angleIncrementPerSecond = CalculateAngleIncrement();
                }
                else
                {
                    // No more players to shoot at
                    currentMode = Mode.Moving;
                }
                
            }
            else
            {
                aimTime -= gameTime.ElapsedGameTime;

                innerAngle += angleIncrementPerSecond * (float) gameTime.ElapsedGameTime.TotalSeconds;
                
                // aimTime ends at or below zero, so the next aiming phase targets afresh. The last
                // frame can overshoot the planned turn by up to one frame's increment.
                if (aimTime.TotalMilliseconds <= 0)
                {
                    currentMode = Mode.Shooting;
                }
            }
        }

        /// <summary>
        /// Calculate the angle increment value based on the direction
        /// </summary>
        float CalculateAngleIncrement()
        {
            // The rectangle should end perpendicular to the aim, so there are two end angles,
            // target ± π/2, each wrapped as an offset from innerAngle. Example: with innerAngle 0
            // and target π, candidate1 is π/2 and candidate2 is wrap(3π/2) = -π/2.
            float angleToPlayerCandidate1 = MathHelper.WrapAngle(targetAngle - MathHelper.PiOver2 - innerAngle);
            float angleToPlayerCandidate2 = MathHelper.WrapAngle(targetAngle + MathHelper.PiOver2 - innerAngle);

            // The shorter turn wins, and ties go to candidate2. With aimDuration 600, the example
            // gives -π/2 / 0.6 ≈ -2.62 rad/s.
            if (System.Math.Abs(angleToPlayerCandidate1) < System.Math.Abs(angleToPlayerCandidate2))
            {
                return angleToPlayerCandidate1 / (float)aimTime.TotalSeconds;
            }
            return angleToPlayerCandidate2 / (float) aimTime.TotalSeconds;
        }

        void Shoot(GameTime gameTime)
        {
            // Fire once at the start of the shooting phase, then wait ShotDelay before moving on.
            if (waitAfterShot.TotalMilliseconds <= 0)
            {
                // Get direction to shoot in
                Vector2 direction = new Vector2((float)System.Math.Cos(innerAngle), (float)System.Math.Sin(innerAngle));

                // All shots share one velocity, projectileVelocity along targetAngle. direction
                // only spaces their start points along the rectangle.
                Vector2 directionAim = projectileVelocity * new Vector2((float)System.Math.Cos(targetAngle),
                    (float)System.Math.Sin(targetAngle));

                // Random.Next(0, 3) yields 0, 1 or 2, giving a sideways value of 2, -2 or 0 shared
                // by the whole volley.
                int randomHMove = Random.Next(0, 3);
                float hMove = 0;
                if (randomHMove == 0)
                {
                    hMove = 2.0f;
                }
                else if (randomHMove == 1)
                {
                    hMove = -2.0f;
                }

                // Start points are 27 units apart and centred on the boss. shotBoundary 2 gives
                // offsets -54, -27, 0, 27 and 54.
                for (int i = -shotBoundary; i <= shotBoundary; i++)
                {
                    Vector2 startPosition = Position + i * 27 * direction;
                    CircleBossProjectile projectile = new CircleBossProjectile(startPosition, directionAim, this, hMove);
                    Screen.AddProjectile(projectile);
                    projectiles.Add(projectile);
                }

                Screen.AudioManager.PlayCue("circle_boss_shot");
                waitAfterShot = TimeSpan.FromMilliseconds(ShotDelay);
            }
            else
            {
                waitAfterShot -= gameTime.ElapsedGameTime;
                // Like aimTime, waitAfterShot ends at or below zero, so the next shooting phase
                // fires at once.
                if (waitAfterShot.TotalMilliseconds <= 0)
                {
                    currentMode = Mode.Moving;
                }
            }
        }

        void UpdateProjectiles()
        {
            // Walking backwards keeps RemoveAt from shifting entries not yet visited.
            for (int i = projectiles.Count - 1; i >= 0; i--)
            {
                if (!projectiles[i].Active)
                {
                    projectiles.RemoveAt(i);
                    continue;
                }
                else
                {
                    float projectileDistance = Vector2.Distance(projectiles[i].Position, Position);
                    // base.Radius is the true radius whatever the damage window, so overlap is
                    // tested the same way in both states.
                    float maxDistance = projectiles[i].Radius + base.Radius;
                    if (projectileDistance > maxDistance)
                    {
                        // Flag that the projectile is outside of the boss
                        projectiles[i].LeftBoss = true;
                        // distance points from the projectile to the boss, so a positive dot
                        // product means the projectile is already heading back towards it.
                        Vector2 distance = Position - projectiles[i].Position;
                        if (Vector2.Dot(distance, projectiles[i].Velocity) > 0)
                        {
                            // distance / LengthSquared has length 1 / |distance|, so the pull is
                            // 200000 / |distance|: 500 at 400 units, 1000 at 200.
                            projectiles[i].AddForce(200000f * distance / distance.LengthSquared());
                        }
                    }
                    else if (projectiles[i].LeftBoss)
                    {
                        // A projectile that left the boss and came back opens a three-second
                        // damage window and is used up. LeftBoss stops a freshly fired shot that
                        // starts overlapping the boss from doing this.
                        damageTimer = TimeSpan.FromSeconds(3);
                        
                        projectiles[i].Active = false;
                    }
                }
                    
            }
        }

        public override bool DecreaseHealth(float damage)
        {
            // Hits outside the window leave health and phase unchanged, and the return value still
            // reflects current health.
            if (damageTimer.TotalMilliseconds > 0)
            {
                Health -= damage;
                
                Screen.AudioManager.PlayCue("circle_boss_hurt");
                // On death, seven explosions appear at random offsets of up to 150 units on each
                // axis, then the boss is removed.
                if (Health <= 0)
                {
                    for (int i = 0; i < 7; i++)
                    {
                        Vector2 randomOffset = new Vector2(Random.NextFloat(-150, 150), Random.NextFloat(-150, 150));
                        Screen.AddExplosion(new Explosion(Position + randomOffset, Screen, 150, Color, null));
                    }
                    
                    Screen.AudioManager.PlayCue("circle_boss_explosion");
                    Screen.RemoveEnemy(this);
                }

                else if (Health <= startHealth / 4)
                {
                    // Thresholds are tested from the lowest upward so the strongest matching phase
                    // wins. With startHealth 100, health 40 lands in the half phase and 20 in the
                    // quarter phase.
                    shotBoundary = 3;
                    chanceToShoot = 0.05;
                    projectileVelocity = 650;
                    aimDuration = 300;
                    Velocity = new Vector2(200, 0);
                }
                else if (Health <= startHealth / 2)
                {
                    shotBoundary = 2;
                    chanceToShoot = 0.04;
                    projectileVelocity = 600;
                    aimDuration = 400;
                    Velocity = new Vector2(150, 0);
                }
                else if (Health <= 3 * startHealth / 4)
                {
                    shotBoundary = 1;
                    chanceToShoot = 0.03;
                    projectileVelocity = 550;
                    aimDuration = 500;
                    Velocity = new Vector2(100, 0);
                }
            }

            return Health <= 0;
        }

        public override int GetScore(float damage)
        {
            // Hits outside the damage window score nothing, matching DecreaseHealth.
            if (damageTimer.TotalMilliseconds > 0)
            {
                return base.GetScore(damage);
            }

            return 0;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Both sprites share position, flash colour and scale. The circle turns by Angle and
            // the rectangle by innerAngle.
            spriteBatch.Draw(Texture, Position, null, drawColor, Angle, TextureOrigin, Scale, SpriteEffects.None, 0);

            // The rectangle's origin is its centre, using integer halving of width and height.
            Vector2 rectangleOrigin = new Vector2(rectangleTexture.Width / 2, rectangleTexture.Height / 2);

            spriteBatch.Draw(rectangleTexture, Position, null, drawColor, innerAngle, rectangleOrigin, Scale, SpriteEffects.None, 0);
        }
    }
}
