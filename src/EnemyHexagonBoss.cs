namespace MagneticWars
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A class that represents the hexagon boss enemy fleet.
    /// </summary>
    internal class EnemyHexagonBoss : Enemy
    {
        #region Private Fields
        /// <summary>
        /// Indices 0 to 3 are the permanent rings. During a spawn attack indices 4 to 7 are the
        /// temporary ones.
        /// </summary>
        private List<Hexagon> hexagons;
        private bool attacking;
        private TimeSpan lastAttack;
        private bool spawnAttack;
        private Vector4 spawnColor;
        private Vector4 originalColor;

        /// <summary>
        /// The modes run Create, then Transform, then Spawn, then back to Create.
        /// </summary>
        private enum SpawnMode
        {
            Create,
            Transform,
            Spawn
        }

        private SpawnMode currentSpawnMode;
        private TimeSpan transformTimer;
        private TimeSpan createTimer;

        /// <summary>
        /// Kept so DecreaseHealth can compare current health against quarters of the start.
        /// </summary>
        private float startHealth;

        private TimeSpan attackInterval;
        private TimeSpan createDuration;
        private TimeSpan transformDuration;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EnemyHexagonBoss"/> class.
        /// </summary>
        /// <param name="position">The position of the boss.</param>
        /// <param name="velocity">The initial velocity of the boss.</param>
        /// <param name="screen">The gameplay screen.</param>
        /// <param name="spawnTime">The time elapsed before this enemy spawns.</param>
        /// <param name="color">The color of the boss.</param>
        public EnemyHexagonBoss(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, Color color)
            : this(position, velocity, screen, spawnTime, color, 200.0f)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnemyHexagonBoss"/> class.
        /// </summary>
        /// <param name="position">The position of the boss.</param>
        /// <param name="velocity">The initial velocity of the boss.</param>
        /// <param name="screen">The gameplay screen.</param>
        /// <param name="spawnTime">The time elapsed before this enemy spawns.</param>
        /// <param name="color">The color of the boss.</param>
        /// <param name="health">The starting health of the boss</param>
        public EnemyHexagonBoss(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, Color color, float health)
            : base(position, velocity, screen, spawnTime)
        {
            Health = health;
            startHealth = health;
            HitScore = 40;
            KillScore = 2000;

            CrashTime = TimeSpan.FromMilliseconds(500.0);

            Color = color;
            ColorAlpha = 200;
            originalColor = Color.ToVector4();

            attackInterval = TimeSpan.FromSeconds(2);
            createDuration = TimeSpan.FromSeconds(0.5);
            transformDuration = TimeSpan.FromSeconds(1.5);

            hexagons = new List<Hexagon>(4);
            for (int i = 0; i < 4; i++)
            {
                // Scales are 1.0, 0.92, 0.84 and 0.76.
                hexagons.Add(new Hexagon(Random.NextFloat(MathHelper.Pi), Random.NextFloat(MathHelper.PiOver4, MathHelper.Pi, true), 1.0f - i * 0.08f, color));
            }

            Texture = Screen.Content.Load<Texture2D>("Sprites/hexagon_large");
            CreateWaypoints();
        }

        /// <summary>
        /// Creates the waypoints for the enemy fleet.
        /// </summary>
        private void CreateWaypoints()
        {
            var wayPoints = new List<Vector2>(9);
            wayPoints.Add(new Vector2(1100f, 150f));
            wayPoints.Add(new Vector2(640f, 150f));
            wayPoints.Add(new Vector2(180f, 150f));
            wayPoints.Add(new Vector2(180f, 360f));
            wayPoints.Add(new Vector2(640f, 360f));
            wayPoints.Add(new Vector2(1100f, 360f));
            wayPoints.Add(new Vector2(1100, 570f));
            wayPoints.Add(new Vector2(640f, 570f));
            wayPoints.Add(new Vector2(180f, 570f));

            // A 3 by 3 grid of rows at y 150, 360 and 570, visited in a snake order.
            WaypointSystem = new WaypointSystem(this, wayPoints, true);
        }

        /// <summary>
        /// Updates the boss state.
        /// </summary>
        /// <param name="gameTime">Frame time.</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            for (int i = 0; i < hexagons.Count; i++)
                hexagons[i].Angle += dt * hexagons[i].AngularVelocity;

            if (attacking)
            {
                Attack(gameTime);
            }
            else if (ElapsedTime > (lastAttack + attackInterval) && Screen.Players.Count > 0)
            {
                spawnAttack = Random.NextDouble() > 0.7;
                attacking = true;
            }
        }

        /// <summary>
        /// Performs the boss attack.
        /// </summary>
        /// <param name="gameTime">Frame time.</param>
        private void Attack(GameTime gameTime)
        {
            if (spawnAttack)
            {
                // One step runs per frame. attacking stays true until SpawnHexagon or
                // LaunchProjectiles clears it.
                switch (currentSpawnMode)
                {
                    case SpawnMode.Create:
                        CreateNewHexagons(gameTime);
                        break;
                    case SpawnMode.Transform:
                        TransformHexagons(gameTime);
                        break;
                    case SpawnMode.Spawn:
                        SpawnHexagon(gameTime);
                        break;
                }
            }
            else
            {
                LaunchProjectiles();
            }
        }

        /// <summary>
        /// Sets the hexagons orbiting the boss.
        /// </summary>
        /// <param name="gameTime">Frame time.</param>
        private void CreateNewHexagons(GameTime gameTime)
        {
            // While the timer is not positive this adds four rings, scaled 1.0, 0.9, 0.8 and 0.7,
            // and arms the timer. The next frames count it down.
            if (createTimer <= TimeSpan.Zero)
            {
                for (int i = 0; i < 4; i++)
                {
                    hexagons.Add(new Hexagon(Random.NextFloat(MathHelper.Pi), Random.NextFloat(MathHelper.PiOver4, MathHelper.Pi, true), 1.0f - i * 0.1f, Color));
                }

                Color newSpawnColor = Random.NextColor();
                // An alpha of 200 matches the boss's own ColorAlpha.
                newSpawnColor.A = 200;
                spawnColor = newSpawnColor.ToVector4();
                createTimer = createDuration;
            }
            else
            {
                createTimer -= gameTime.ElapsedGameTime;
                if (createTimer <= TimeSpan.Zero)
                    currentSpawnMode = SpawnMode.Transform;
            }
        }

        /// <summary>
        /// Smoothly transforms the orbiting hexagons to the color of the enemies they will spawn.
        /// </summary>
        /// <param name="gameTime">Frame time.</param>
        private void TransformHexagons(GameTime gameTime)
        {
            if (transformTimer <= TimeSpan.Zero)
            {
                // The first frame only arms the timer, so mod starts at 0.
                transformTimer = transformDuration;
            }
            else
            {
                // With a duration of 1.5 and 0.5 left, mod is 0.667. Ring 4's scale becomes 1 * (1
                // - 0.66 * 0.667), about 0.56.
                float mod = (float)((transformDuration.TotalSeconds - transformTimer.TotalSeconds) / transformDuration.TotalSeconds);
                for (int i = 4; i < 8; i++)
                {
                    hexagons[i].Color = new Color(Vector4.Lerp(originalColor, spawnColor, mod)); //color changing smoothly
                    hexagons[i].Scale = (1 - (i - 4) * 0.1f) * (1.0f - 0.66f * mod); // scale changing smoothly
                }

                transformTimer -= gameTime.ElapsedGameTime;
                if (transformTimer <= TimeSpan.Zero)
                    currentSpawnMode = SpawnMode.Spawn;
            }
        }

        /// <summary>
        /// Frees the spawned hexagons and creates a new fleet.
        /// </summary>
        /// <param name="gameTime">Frame time.</param>
        private void SpawnHexagon(GameTime gameTime)
        {
            // Removes from index 7 down so the lower indices stay valid. This needs exactly eight
            // rings.
            for (int i = 7; i > 3; i--)
                hexagons.RemoveAt(i);

            // Only one enemy spawns, although four rings were shown.
            Screen.AddEnemy(new EnemyHexagon(Position, Vector2.Zero, Screen, TimeSpan.Zero, new Color(spawnColor), 3.0f, 1.0f, false));

            Screen.AudioManager.PlayCue("hexagon_boss_spawn");
            currentSpawnMode = SpawnMode.Create;
            // The interval counts from the end of the attack.
            lastAttack = ElapsedTime;
            attacking = false;
        }

        /// <summary>
        /// Launches some projectiles at the player.
        /// </summary>
        private void LaunchProjectiles()
        {
            Player player = Screen.RandomPlayer();
            if (player != null)
            {
                Vector2 direction = player.Position - Position;
                double angle = Math.Atan2(direction.Y, direction.X);

                for (int i = -1; i <= 1; i++)
                {
                    // Three shots at speed 700, spread 0.1 rad apart around the aim.
                    Vector2 vel = 700f * new Vector2((float)Math.Cos(angle + i * 0.1), (float)Math.Sin(angle + i * 0.1));
                    Screen.AddProjectile(new SpiralBossProjectile(Position, vel, this, 0.0f));
                }

                Screen.AudioManager.PlayCue("spiral_boss_multiple_shot");
            }

            // The reset happens even when no player was found.
            lastAttack = ElapsedTime;
            attacking = false;
        }

        /// <summary>
        /// Decreases the enemy health.
        /// </summary>
        /// <param name="damage">The enemy hit damage.</param>
        /// <returns>True whether the enemy were destroyed; otherwise false.</returns>
        public override bool DecreaseHealth(float damage)
        {
            // Zero or negative damage skips both branches. Health here is still the value before
            // the hit.
            if (damage > 0f && damage < Health)
            {
                Screen.AudioManager.PlayCue("circle_boss_hurt");

                // With a start of 200, the thresholds are below 150, below 100 and below 50. New
                // durations apply the next time a timer is armed.
                if (Health < startHealth / 4f)
                {
                    attackInterval = TimeSpan.FromSeconds(1d);
                    createDuration = TimeSpan.FromSeconds(0.2);
                    transformDuration = TimeSpan.FromSeconds(0.75);
                }
                else if (Health < startHealth / 2f)
                {
                    attackInterval = TimeSpan.FromSeconds(1.25);
                    createDuration = TimeSpan.FromSeconds(0.3);
                    transformDuration = TimeSpan.FromSeconds(1d);
                }
                else if (Health < 3 * startHealth / 4f)
                {
                    attackInterval = TimeSpan.FromSeconds(1.5);
                    createDuration = TimeSpan.FromSeconds(0.4);
                    transformDuration = TimeSpan.FromSeconds(1.25);
                }
            }
            else if (damage >= Health)
            {
                // A lethal hit makes seven explosions within 150 of the centre. The base is still
                // called afterwards.
                for (int i = 0; i < 7; i++)
                {
                    Vector2 center = Position + new Vector2(Random.NextFloat(-150, 150), Random.NextFloat(-150, 150));
                    Screen.AddExplosion(new Explosion(center, Screen, 150, Color, null));
                }

                Screen.AudioManager.PlayCue("circle_boss_explosion");
                RemoveFromScreen();
            }

            return base.DecreaseHealth(damage);
        }

        /// <summary>
        /// Draws the boss.
        /// </summary>
        /// <param name="gameTime">Frame time.</param>
        /// <param name="spriteBatch">The active sprite batch.</param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i < hexagons.Count; i++)
            {
                // Every ring uses the same texture, with its own colour, angle and scale.
                spriteBatch.Draw(Texture, Position, null, hexagons[i].Color, hexagons[i].Angle, TextureOrigin, hexagons[i].Scale, SpriteEffects.None, 0.0f);
            }
        }
    }
}
