using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    /// <summary>
    /// The final boss - moves between random waypoints and attacks by shooting brick pieces at targets,
    /// setting traps, building lightning bolts and spawning smaller enemies.
    /// </summary>
    class EnemyLegoBoss : EnemyLegoCreation
    {
        private enum MoveMode
        {
            Still,  // Stand until waypoints are created
            Move,   // Follow the specified waypoints
            CreateWaypoints // Create new random waypoints
        };

        private enum Attack
        {
            Shoot,      // Shoot brick pieces at the player
            Trap,       // Surround the player with bricks
            Lightning,  // Shoot lightning bolts
            Spawn,      // Spawn small lego creatures
            None        // Waiting to do an attack
        };

        #region Fields

        private MoveMode currentMoveMode; // How the enemy will move
        private Attack currentAttack = Attack.None; // An attack the enemy is waiting to do

        #region Variables that need to last across several Update calls during an attack

        private Player targetPlayer; // The target player
        private bool initializedAttack; // Set after the attack has been initiated
        private int buildNumber; // Counts the number of things built for attacks
        private Vector2 buildPosition; // The position where something will next be built

        private System.TimeSpan freezeTimer; // Timer for freezing the player during a trap
        private Vector2 freezePosition; // The position where the player gets frozen
        
        #endregion

        #region Timers

        /// <summary>
        /// Starting at 1 s makes the first Still update pass the threshold at once, so waypoints
        /// are created on the first frame.
        /// </summary>
        private System.TimeSpan stillTimer = System.TimeSpan.FromSeconds(1); // Keeps track of how long the enemy has been still
        private System.TimeSpan attackTimer; // Keeps track of how long it is until next attack
        /// <summary>
        /// Starting at −12 s means the spawn attack becomes possible 3 s into the fight (15 − 12).
        /// </summary>
        private System.TimeSpan lastSpawnTime = System.TimeSpan.FromSeconds(-12); // Time of the last spawn attack

        #endregion

        private bool isDead; // Has this boss been killed?

        #endregion

        #region Properties

        /// <summary>
        /// Read-only access to whether this boss is dead or not.
        /// </summary>
        public bool IsDead { get { return isDead; } }

        #endregion

        #region Initialization
        
        /// <summary>
        /// Initialize a boss instance (position, screen information and spawn time).
        /// </summary>
        public EnemyLegoBoss(Vector2 position, GameplayScreen screen, System.TimeSpan spawnTime, float brickHealth)
            : base(position, Vector2.Zero, screen, spawnTime, "Sprites/lego_head", true, brickHealth)
        {
            Velocity = new Vector2(80, 0);

            // Set higher scores for the boss
            foreach (EnemyLegoBrickPart brick in LegoBricks)
                brick.SetScores(70, 140);
        }

        /// <summary>
        /// Initialize a boss instance (position, screen information and spawn time) with default health.
        /// </summary>
        public EnemyLegoBoss(Vector2 position, GameplayScreen screen, System.TimeSpan spawnTime)
            : this(position, screen, spawnTime, 3)
        { }

        #endregion

        #region Update methods

        /// <summary>
        /// Calls all update logic for boss enemies.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // ElapsedTime is advanced here because base.Update is never called. The spawn cooldown
            // depends on it, and movement comes only from the waypoints.
            ElapsedTime += gameTime.ElapsedGameTime;

            // An empty LegoBricks list means the boss has been destroyed. From then on, each
            // update only runs the cleanup.
            if (LegoBricks.Count > 0)
            {
                UpdateMoveMode(gameTime);
                UpdateAttack(gameTime);
            }
            else KillAllEnemies(); // The boss has been dead for a little bit so do final cleanup.
        }
        
        /// <summary>
        /// Called if this boss is dead. Cleans up other enemies once there is just one left.
        /// </summary>
        private void KillAllEnemies()
        {
            if (Screen.Enemies.Count > 1)
            {
                // On average one kill every four updates. If the pick is this boss, nothing
                // happens, because its DecreaseHealth has no effect.
                if (Random.Next(4) == 0)
                {
                    Enemy enemy = Screen.Enemies[Random.Next(0, Screen.Enemies.Count)];
                    enemy.DecreaseHealth(enemy.Health);
                }
            }
            else
            {
                // A count of 1 is taken to mean only the boss is left. IsDead becomes true only
                // here.
                Screen.RemoveEnemy(this);
                isDead = true;
            }
        }

        #region Move logic

        /// <summary>
        /// Updates how/where the enemy will move on the screen.
        /// </summary>
        private void UpdateMoveMode(GameTime gameTime)
        {
            // Check how to move this enemy
            if (currentMoveMode == MoveMode.Still)
            {
                stillTimer += gameTime.ElapsedGameTime; // Add to timer
                if (stillTimer > System.TimeSpan.FromSeconds(1)) // If taken more than 1 second
                {
                    currentMoveMode = MoveMode.CreateWaypoints; // create new waypoints
                    stillTimer = System.TimeSpan.Zero;
                }
            }
            else if (currentMoveMode == MoveMode.CreateWaypoints)
                CreateWaypoints();
            else if (currentMoveMode == MoveMode.Move)
                UpdatePosition(gameTime);
        }

        /// <summary>
        /// Creates new random waypoints for this enemy to move to.
        /// </summary>
        private void CreateWaypoints()
        {
            // Create new waypoints
            int numberPositions = Random.Next(1, 5); // Random number between 1-4 possible points to move to
            // Between 1 and 4 waypoints, each inside x 160–1120 and y 100–620, a box centred on
            // (640,360).
            List<Vector2> waypoints = new List<Vector2>(numberPositions);
            for (int i = 0; i < numberPositions; ++i)
            {
                // Use the map size to create ther waypoints
                Vector2 randomPosition = new Vector2(Random.NextFloat(160, 1120),
                                                     Random.NextFloat(100, 620));
                waypoints.Add(randomPosition);
            }

            // The waypoint system is built with false as its last argument. UpdatePosition goes
            // back to Still once the returned position stops changing.
            WaypointSystem = new WaypointSystem(this, waypoints, false);
            currentMoveMode = MoveMode.Move;
        }

        /// <summary>
        /// Updates the position of the enemy according to its active WaypointSystem.
        /// </summary>
        private void UpdatePosition(GameTime gameTime)
        {
            // Update position
            Vector2 newPosition = WaypointSystem.GetNextPosition(gameTime);
            Vector2 positionChange = newPosition - Position;

            // Have we stopped moving?
            if (positionChange == Vector2.Zero)
                currentMoveMode = MoveMode.Still;
            else foreach (EnemyLegoBrickPart brick in LegoBricks)
                brick.Position += positionChange;

            // Update this enemy's position
            Position = newPosition;
        }

        #endregion

        #region Attack logic

        /// <summary>
        /// Decides which attacks the boss should do, and calls any of the attack methods.
        /// </summary>
        private void UpdateAttack(GameTime gameTime)
        {
            if (currentAttack == Attack.None)
            {
                attackTimer += gameTime.ElapsedGameTime; // Add to timer
                // From 2 s on, the chance per update is attackTimer/200. That is 1% at 2 s and 5%
                // at 10 s, so a long wait makes an attack near certain.
                if (attackTimer > System.TimeSpan.FromSeconds(2) &&
                    Random.NextDouble() > 1 - attackTimer.TotalSeconds / 200)
                {
                    // After 2 seconds the chance of attacking grows with the time waited

                    // Pick an attack, spawning only if the last spawn was long enough ago
                    double randomNumber = Random.NextDouble();
                    // Odds are 40% shoot, 15% trap, 20% lightning and 25% spawn. A spawn during
                    // its 15 s cooldown becomes one of the first three.
                    if (randomNumber < 0.4)
                        currentAttack = Attack.Shoot;
                    else if (randomNumber < 0.55)
                        currentAttack = Attack.Trap;
                    else if (randomNumber < 0.75)
                        currentAttack = Attack.Lightning;
                    else
                    {
                        if (ElapsedTime > lastSpawnTime + System.TimeSpan.FromSeconds(15))
                            currentAttack = Attack.Spawn;
                        else // Pick one of the other attacks
                            currentAttack = (Attack)Random.Next(0, 3);
                    }

                    // Reset the timer for the next attack
                    attackTimer = System.TimeSpan.Zero;
                }
                // Choosing an attack and carrying it out happen on separate updates.
                return;
            }
            else if (currentAttack == Attack.Trap)
                TrapAttack(gameTime);
            else if (currentAttack == Attack.Shoot)
                ShootAttack();
            else if (currentAttack == Attack.Lightning)
                LightningAttack();
            else if (currentAttack == Attack.Spawn)
                SpawnAttack();
        }

        #region Individual attacks

        /// <summary>
        /// The trap attack freezes the player in place, then the boss surrounds
        /// the player with bricks. When the freeze ends the boss either shoots
        /// at the player or goes back to waiting for the next attack.
        /// </summary>
        /// <param name="gameTime"></param>
        private void TrapAttack(GameTime gameTime)
        {
            if (HasValidTarget())
            {
                // One-time initialization for the trap attack
                if (!initializedAttack)
                {
                    // Relative to the frozen player, the trap runs in 32-unit steps left, down,
                    // right and then up around a 128-unit square with corners at (65,−69) and
                    // (−63,59).
                    buildPosition = targetPlayer.Position + new Vector2(65, -69); // Slightly to the top right of the player
                    freezePosition = targetPlayer.Position;
                    freezeTimer = System.TimeSpan.FromSeconds(2);

                    buildNumber = 0;
                    initializedAttack = true;

                    // Play a sound so the player knows what's about to happen
                    Screen.AudioManager.PlayCue("lego_boss_trap");
                }
                else
                {
                    // Keep the player frozen at its current position
                    targetPlayer.Position = freezePosition;

                    // Keep subtracting time until 2s is up
                    freezeTimer -= gameTime.ElapsedGameTime;
                    // During the first second the player is only held. After that, one brick is
                    // added per update until 17 are placed. Building comes before the release
                    // check, so release waits for the 17th brick.
                    if (freezeTimer < System.TimeSpan.FromSeconds(1) && buildNumber < 17)
                    {
                        // Add a new brick
                        EnemyLegoBrickPart brick = new EnemyLegoBrickPart(buildPosition, Vector2.Zero, Screen, System.TimeSpan.Zero,
                                                            Color.Red, true, 1);
                        Screen.AddEnemy(brick);
                        buildNumber++;

                        // Build the trap in a rough rectangle around the player
                        if (buildNumber < 5)
                            buildPosition.X -= 32;
                        else if (buildNumber < 9)
                            buildPosition.Y += 32;
                        else if (buildNumber < 13)
                            buildPosition.X += 32;
                        else if (buildNumber < 17)
                            buildPosition.Y -= 32;
                    }
                    else if (freezeTimer <= System.TimeSpan.Zero)
                    {
                        // Let the player go
                        initializedAttack = false;
                        // Clearing the target makes a follow-up shot pick a random player, who may
                        // be a different one.
                        targetPlayer = null;

                        // Either shoot bricks at the player or remove the trap
                        currentAttack = Random.NextDouble() > 0.6 ? Attack.Shoot : Attack.None;
                    }
                }
            }
            else currentAttack = Attack.None; // Can't attack if there is no valid target
        }

        /// <summary>
        /// Shoot 1-4 lego bricks at random angles towards the player.
        /// </summary>
        private void ShootAttack()
        {
            if (HasValidTarget())
            {
                // Make several bricks
                int numberBricks = Random.Next(1, 5);
                for (int i = 0; i < numberBricks; ++i)
                {
                    // The velocity forms a small cone towards the player
                    Vector2 direction = targetPlayer.Position - Position;
                    direction.Normalize(); // Make a necessary vector to point at the player
                    // Spreads each brick up to π/15 (12°) to either side of the direct line.
                    direction = ExtensionMethods.Rotate(direction, Random.NextFloat(-(float)System.Math.PI / 15, ((float)System.Math.PI) / 15));

                    // Add a new brick
                    EnemyLegoBrickPart brick = new EnemyLegoBrickPart(Position, direction * 600, Screen, System.TimeSpan.Zero,
                                                        Color.LightYellow, true, 1, Random.NextFloat((float)System.Math.PI / 2));
                    Screen.AddEnemy(brick);
                }

                // Used the attack on this target, so clear it
                targetPlayer = null;

                // Play a spinning sound if the attack happens
                Screen.AudioManager.PlayCue("lego_boss_shot");
            }

            // The attack has been carried out, reset that it's waiting for an attack
            currentAttack = Attack.None;
        }

        /// <summary>
        /// Build a lightning bolt of bricks that moves towards the player until it
        /// reaches the player or has been built for long enough.
        /// </summary>
        private void LightningAttack()
        {
            if (HasValidTarget())
            {
                // One-time initialization for the lightning attack
                if (!initializedAttack)
                {
                    buildNumber = 0; // Counts up to 3 to indicate when to add a brick on the lightning bolt
                    buildPosition = Position; // Bolt starts at the boss position
                    initializedAttack = true;

                    // Play a sound so the player is warned something is coming
                    Screen.AudioManager.PlayCue("lego_boss_lightning"); 
                }
                else
                {
                    // Bricks are added on counts 1, 4, 7 … 46. That gives at most 16 bricks, 30
                    // units apart, up to 480 units in total.
                    ++buildNumber; // Add one to the counter

                    // Move the lightning towards the player and add a brick every three updates
                    if (buildNumber % 3 == 1)
                    {
                        // Get the vector towards the player and add that vector to the bolt position
                        Vector2 direction = targetPlayer.Position - buildPosition;
                        direction.Normalize();
                        buildPosition += 30 * direction;

                        // Add a new brick
                        EnemyLegoBrickPart brick = new EnemyLegoBrickPart(buildPosition, Vector2.Zero, Screen, System.TimeSpan.Zero,
                                                            Color.Turquoise, true, 1);
                        Screen.AddEnemy(brick);
                    }

                    // Also check if we should bail out of the attack
                    if (buildNumber == 46 || Vector2.Distance(buildPosition, targetPlayer.Position) < 20)
                    {
                        initializedAttack = false;
                        targetPlayer = null;

                        // The attack has been carried out, reset that it's waiting for an attack
                        currentAttack = Attack.None;
                    }
                }
            }
            else currentAttack = Attack.None; // Can't attack if there is no valid target
        }

        /// <summary>
        /// Spawns one small lego alien, picked at random from three kinds,
        /// so that it's easier for a player to lose a life.
        /// </summary>
        private void SpawnAttack()
        {
            // Nothing spawns with no players or outside the game frame. The cooldown is then not
            // restarted, but the attack is still used up.
            if (Screen.Players.Count > 0 && !OutOfGameFrame)
            {
                // Pick one of three alien sprites at random
                string spriteName;
                int minionKind = Random.Next(0, 3);
                if (minionKind == 0)
                    spriteName = "Sprites/lego_alien1";
                else if (minionKind == 1)
                    spriteName = "Sprites/lego_alien2";
                else
                    spriteName = "Sprites/lego_alien3";

                EnemyLegoCreation minion = new EnemyLegoCreation(
                    Position, Vector2.Zero, Screen, System.TimeSpan.Zero,
                    spriteName, true, 1, false);
                minion.AddToScreen();
                lastSpawnTime = ElapsedTime;

                // Play a sound to show the player something is happening
                Screen.AudioManager.PlayCue("spiral_boss_spawn");
            }

            // The attack has been carried out, reset that it's waiting for an attack
            currentAttack = Attack.None;
        }

        #endregion
        #endregion
        #endregion

        #region Health and targeting method

        /// <summary>
        /// Tries to find a target to attack on the screen.
        /// </summary>
        /// <returns>True if targetPlayer has a value.</returns>
        private bool HasValidTarget()
        {
            // A chosen target is kept across updates until the attack clears it.
            if (targetPlayer != null)
                return true;

            // Try to get a new player
            targetPlayer = Screen.RandomPlayer();

            // Could have not found one because there are no players on the screen
            if (targetPlayer == null)
                currentAttack = Attack.None;

            return targetPlayer != null;
        }

        /// <summary>
        /// This boss cannot be killed through normal means. Therefore
        /// this method can return false all times (because the boss cannot be
        /// killed easily). The killing is done through the cleanup in Update.
        /// </summary>
        /// <returns>False all times.</returns>
        public override bool DecreaseHealth(float damage)
        {
            return false;
        }

        #endregion
    }
}
