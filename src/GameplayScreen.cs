/*
 * Runs one level of play. It owns the lists of players, projectiles, enemies, magnets, explosions,
 * power-ups and score popups, and each frame it applies magnetic forces, resolves collisions, then
 * updates and draws every entity in them. LoadContent must run before Update or Draw, because it
 * creates the lists, the players, the HUD and the frame, and hands the screen to Level.Initialize.
 * Entities enter and leave the lists through the Add and Remove methods. Level.Update decides when
 * the level is complete, a player set that is empty or fully dead ends the game, and focus changes
 * switch between playing and paused.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    class GameplayScreen : Screen
    {
        #region Fields and property

        /// <summary>
        /// Update and the collision passes walk these lists from the last index. If an entity is
        /// removed during its own turn, the items still to be visited keep their indices.
        /// </summary>
        List<PlayerProjectile> playerProjectiles;
        List<EnemyProjectile> enemyProjectiles;
        List<Magnet> magnets;
        List<GameObject> explosions;
        List<PowerUp> powerUps;
        List<Score> scores;

        HUD HUD;
        /// <summary>
        /// While this is set, Update neither advances the level nor runs physics or entity updates.
        /// </summary>
        bool screenShot;

        public Level Level { get; private set; }
        public int LevelNumber { get; private set; }
        public RectangleGridNew RectangleGridNew { get; set; }
        public ContentManager Content { get; private set; }
        public List<Player> Players { get; private set; }
        public List<Enemy> Enemies { get; private set; }
        /// <summary>
        /// There is one entry per participating controller. Unlike Players, this array keeps its
        /// length when ships are removed, so pause checks, rejoining and statistics rely on it.
        /// </summary>
        public LogicalPlayer[] LogicalPlayers { get; private set; }
        public GameFrame GameFrame { get; private set; }

        public Difficulty Difficulty { get; set; }

        #endregion

        #region Initialization

        /// <summary>
        /// Only stores the arguments and resolves the Level; every list and entity is created later
        /// in LoadContent.
        /// </summary>
        public GameplayScreen(LogicalPlayer[] logicalPlayers, int levelNumber, Difficulty difficulty) : base()
        {
            this.LogicalPlayers = logicalPlayers;
            this.LevelNumber = levelNumber;
            this.Difficulty = difficulty;

            Level = Level.GetLevel(levelNumber, Difficulty);
        }

        public override void LoadContent()
        {
            // These capacities only reserve space up front; each list grows past its capacity if
            // needed.
            playerProjectiles = new List<PlayerProjectile>(40);
            enemyProjectiles = new List<EnemyProjectile>(60);
            Enemies = new List<Enemy>(400);
            magnets = new List<Magnet>(10);
            explosions = new List<GameObject>(20);
            powerUps = new List<PowerUp>(15);
            scores = new List<Score>(20);

            Content = ScreenManager.Game.Content;

            // Players are created before the HUD, the frame and Level.Initialize, all of which
            // receive this screen, so Players already exists when they run.
            InitializePlayers();
            HUD = new HUD(this);
            GameFrame = new GameFrame(this, Color.White);
            Level.Initialize(this);

            ScreenManager.GameState = GameState.Playing;

            AudioManager.PlayGameMusic();

            // Forces a full collection once loading has finished, before the first frame of play.
            GC.Collect();
        }

        /// <summary>
        /// Spaces the ships evenly along one axis by splitting the screen into
        /// LogicalPlayers.Length + 1 equal gaps. For a width of 1280 and two players the step is
        /// 1280 / 3 = 426, giving x = 426 and 852 at y = 520 on the retro layout. Otherwise the
        /// same split is made on the height, with x fixed at 200.
        /// </summary>
        private void InitializePlayers()
        {
            Players = new List<Player>(LogicalPlayers.Length);

            if (Level.UsingRetroScreen)
            {
                int xPosition = MainGame.TargetResolutionWidth / (LogicalPlayers.Length + 1);
                for (int i = 0; i < LogicalPlayers.Length; i++)
                {
                    Player player = new Player(new Vector2(xPosition, 520),
                                               Vector2.Zero, this, LogicalPlayers[i], true);
                    // The ship starts at rest, so its last non-zero velocity is seeded with
                    // straight up.
                    player.LastNonZeroVelocity = -Vector2.UnitY;
                    Players.Add(player);
                    xPosition += MainGame.TargetResolutionWidth / (LogicalPlayers.Length + 1);
                }
                return;
            }

            int yPosition = MainGame.TargetResolutionHeight / (LogicalPlayers.Length + 1);
            for (int i = 0; i < LogicalPlayers.Length; i++)
            {
                Players.Add(new Player(new Vector2(200, yPosition), Vector2.Zero, this, LogicalPlayers[i], true));
                yPosition += MainGame.TargetResolutionHeight / (LogicalPlayers.Length + 1);
            }
        }

        #endregion

        public override void UnloadContent()
        {
            // stops the game music immediately
            AudioManager.StopGameMusic(AudioStopOptions.Immediate);
        }

        #region Update and Draw

        /// <summary>
        /// Each frame this syncs the pause state with focus, lets the level report completion or
        /// detects game over, then runs physics and entity updates unless the game is paused or
        /// screenShot is set.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Losing focus to another screen, such as the pause menu added in HandleInput, pauses
            // the game, and regaining focus resumes it. Both checks run every frame, so focus
            // alone drives the Paused state.
            if (ScreenManager.GameState == GameState.Playing && otherScreenHasFocus)
            {
                ScreenManager.GameState = GameState.Paused;
                AudioManager.PauseGameMusic();
            }
            if ((ScreenManager.GameState == GameState.Paused) && !otherScreenHasFocus)
            {
                ScreenManager.GameState = GameState.Playing;
                AudioManager.ResumeGameMusic();
            }

            if (ScreenManager.GameState == GameState.Playing)
            {
                // Completion is tested before the death check, so finishing the level wins over a
                // simultaneous wipe-out. Either branch moves the state off Playing, so it runs
                // only once.
                if (!screenShot && Level.Update(gameTime))
                {
                    RectangleGridNew.Complete();
                    ScreenManager.AddScreen(new CompletedLevelScreen(this), null);
                    AudioManager.StopGameMusic(AudioStopOptions.AsAuthored);
                    ScreenManager.GameState = GameState.LevelCompleted;
                    // Clears the field after the completion screen is queued; enemies take lethal
                    // damage, while enemy projectiles are only deactivated.
                    KillAllEnemies();
                }
                else if (AllPlayersDead())
                {
                    RectangleGridNew.GameOver();
                    ScreenManager.AddScreen(new FailedLevelScreen(this), null);
                    AudioManager.StopGameMusic(AudioStopOptions.AsAuthored);
                    ScreenManager.GameState = GameState.GameOver;
                }
            }

            // This also runs in LevelCompleted and GameOver, so the scene keeps animating beneath
            // the result screens. Magnetism and collisions come before the entity updates, so the
            // forces and damage they apply are in place when those Update calls run.
            if (ScreenManager.GameState != GameState.Paused && !screenShot)
            {
                UpdateMagnetism();
                UpdateCollisions();
                GameFrame.Update(gameTime);
                RectangleGridNew.Update(gameTime);

                for (int i = Players.Count - 1; i >= 0; i--)
                    Players[i].Update(gameTime);
                for (int i = playerProjectiles.Count - 1; i >= 0; i--)
                    playerProjectiles[i].Update(gameTime);
                for (int i = enemyProjectiles.Count - 1; i >= 0; i--)
                    enemyProjectiles[i].Update(gameTime);
                for (int i = Enemies.Count - 1; i >= 0; i--)
                    Enemies[i].Update(gameTime);
                for (int i = magnets.Count - 1; i >= 0; i--)
                    magnets[i].Update(gameTime);
                for (int i = explosions.Count - 1; i >= 0; i--)
                    explosions[i].Update(gameTime);
                for (int i = powerUps.Count - 1; i >= 0; i--)
                    powerUps[i].Update(gameTime);
                for (int i = scores.Count - 1; i >= 0; i--)
                    scores[i].Update(gameTime);
            }
        }

        /// <summary>
        /// Deals each enemy damage equal to its current health and deactivates every enemy
        /// projectile. Iterating backward keeps the unvisited indices valid if a kill removes the
        /// enemy from Enemies.
        /// </summary>
        private void KillAllEnemies()
        {
            for (int i = Enemies.Count - 1; i >= 0; i--)
                Enemies[i].DecreaseHealth(Enemies[i].Health);
            for (int i = enemyProjectiles.Count - 1; i >= 0; i--)
                enemyProjectiles[i].Active = false;
        }

        /// <summary>
        /// Returns true only when every player's health is at or below zero. With no players left
        /// the loop never runs, so the result is true, which also ends the game.
        /// </summary>
        bool AllPlayersDead()
        {
            bool allPlayersDead = true;
            for (int i = 0; i < Players.Count; i++)
                allPlayersDead &= Players[i].Health <= 0f;

            return allPlayersDead;
        }

        /// <summary>
        /// Only charged players take part. Each one is pushed by every magnet and pushes every
        /// charged enemy and enemy projectile; magnets act only on players here. The force is
        /// multiplier × chargeA × chargeB × d / (|d|² + c), so like charges push apart, opposite
        /// charges pull together, and the strength falls off roughly as 1/|d|.
        /// </summary>
        private void UpdateMagnetism()
        {
            // magnet fields are present in the center of all magnets and charged players and
            // will attract or repell any charged particle in their
            // vicinity according to their respective charges.
            const int multiplier = 100000;
            for (int j = 0; j < Players.Count; j++ )
            {
                if (Players[j].Charge != 0f)
                {
                    for (int i = 0; i < magnets.Count; i++)
                    {
                        // d points from the magnet to the player, so a positive charge product
                        // pushes the player away. Example: d = (30, 40) with charges 1 and 1 gives
                        // |d|² + 200 = 2700 and a force of 100000 × (30, 40) / 2700 ≈ (1111,
                        // 1481). The +200 keeps the force finite when a player sits on a magnet.
                        Vector2 distance = Players[j].Position - magnets[i].Position;
                        Players[j].AddForce(multiplier * Players[j].Charge * magnets[i].Charge * distance /
                                            (distance.LengthSquared() + 200));
                    }
                    for (int i = 0; i < Enemies.Count; i++)
                    {
                        if (Enemies[i].Charge != 0f)
                        {
                            // Here d points from the player to the enemy and the force is applied
                            // to the enemy. The +1 only prevents division by zero, so at very
                            // close range this force is much stronger than a magnet's.
                            Vector2 distance = Enemies[i].Position - Players[j].Position;
                            Enemies[i].AddForce(multiplier * Players[j].Charge * Enemies[i].Charge * distance /
                                                (distance.LengthSquared() + 1));
                        }
                    }
                    for (int i = 0; i < enemyProjectiles.Count; i++)
                    {
                        if (enemyProjectiles[i].Charge != 0f)
                        {
                            Vector2 distance = enemyProjectiles[i].Position - Players[j].Position;
                            enemyProjectiles[i].AddForce(multiplier * Players[j].Charge * enemyProjectiles[i].Charge * 
                                                         distance / (distance.LengthSquared() + 1));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every overlap test compares the distance between centres with the sum of the two radii.
        /// The passes run in order: player shots against enemies, enemy shots against players,
        /// enemy rams, ship-to-ship repulsion, then power-up pickup.
        /// </summary>
        private void UpdateCollisions()
        {
            // Update collisions between playerProjectiles and Enemies
            for (int i = playerProjectiles.Count - 1; i >= 0; i--)
            {
                // Inactive projectiles are skipped, and a projectile is deactivated on its first
                // hit, so each one damages at most one enemy.
                if (playerProjectiles[i].Active)
                {
                    // there may be more projectiles than enemies -> outer loop uses playerProjectiles
                    for (int j = Enemies.Count - 1; j >= 0; j--)
                    {
                        Enemy enemy = Enemies[j]; // easier to read, avoids too many Enemies[j]...

                        float distance = Vector2.Distance(playerProjectiles[i].Position, enemy.Position);
                        if (distance < playerProjectiles[i].Radius + enemy.Radius)
                        {
                            // The damage given to GetScore is the same value passed to
                            // DecreaseHealthProjectile below, with the difficulty modifier
                            // applied.
                            int score = enemy.GetScore(GameSettings.PlayerDamageModifier(this) *
                                                       playerProjectiles[i].Damage); // score before enemy is damaged
                            // score for unlocking upgrades and score multiplier
                            playerProjectiles[i].Player.AddScore(score);

                            playerProjectiles[i].Active = false;

                            // update player statistics
                            playerProjectiles[i].Player.EnemiesHit += 1;

                            // If this projectile kills the enemy
                            if (enemy.DecreaseHealthProjectile(GameSettings.PlayerDamageModifier(this) *
                                                               playerProjectiles[i].Damage))
                            {
                                // update player statistics
                                playerProjectiles[i].Player.EnemiesKilled += 1;

                                // the explosions/popups are based on the score they give therefore may not be 
                                // modified by the Multiplier -> ! this is done after the score is calculated
                                if (score <= 0 || score >= 1000) // don't draw explosion if hit enough times before
                                {
                                    // All three breaks leave the enemy loop after the first hit. A
                                    // popup appears only for a kill whose score is between 1 and
                                    // 999. It shows the score times the player's multiplier, for
                                    // example 250 × 3 = 750, while AddScore above was passed the
                                    // plain 250.
                                    break;
                                }

                                // score explosion/popup
                                AddScore(new Score(enemy.Position, this, score * playerProjectiles[i].Player.Multiplier));

                                // continue outer loop
                                break;
                            }

                            // continue outer loop
                            break;
                        }
                    }

                }
            }

            // Update collisions between player and enemyProjectiles
            for (int i = enemyProjectiles.Count - 1; i >= 0; i--)
            {
                // Each active enemy projectile hits at most one player and is deactivated on
                // contact. Its damage is scaled by the difficulty's enemy modifier.
                if (enemyProjectiles[i].Active)
                {
                    for (int j = Players.Count - 1; j >= 0; j--)
                    {
                        float distance = Vector2.Distance(enemyProjectiles[i].Position, Players[j].Position);
                        if (distance < enemyProjectiles[i].Radius + Players[j].Radius)
                        {
                            enemyProjectiles[i].Active = false;
                            Players[j].DecreaseHealth(enemyProjectiles[i].Damage*
                                                      GameSettings.EnemyDamageModifier(this));

                            break; // continue outer loop
                        }
                    }
                }
            }

            // Check collisions between enemies and players
            for (int i = Enemies.Count - 1; i >= 0; i--)
            {
                // Counts how many ships this enemy rammed this frame. Ships already marked Crashed
                // are ignored, so the same contact is not counted again while that flag is set.
                int amountOfHits = 0;

                for (int j = Players.Count - 1; j >= 0; j--)
                {
                    float distance = Vector2.Distance(Enemies[i].Position, Players[j].Position);
                    // crash upon collision
                    if (distance < Enemies[i].Radius + Players[j].Radius && !Players[j].Crashed)
                    {
                        // The second argument is the enemy's CrashTime in seconds, scaled by the
                        // difficulty's crash-time modifier.
                        Players[j].Crash(GameSettings.PlayerCrashDamageModifier(this),
                                         Enemies[i].CrashTime.TotalSeconds *
                                         GameSettings.PlayerCrashTimeModifier(this));
                        amountOfHits++;
                    }
                }

                // The enemy takes one crash hit per ship it rammed, and the loop stops once
                // DecreaseHealthPlayer reports true. Example: ramming two ships gives two hits,
                // unless the first hit already returned true.
                for (int j = 0; j < amountOfHits; j++)
                {
                    if (Enemies[i].DecreaseHealthPlayer(GameSettings.EnemyCrashDamageModifier(this)))
                    {
                        break; // continue outer loop, enemies are destroyed/removed from enemy list.
                    }
                }
            }

            // repell player ship
            for (int i = 0; i < Players.Count - 1; i++)
            {
                // j starts at i + 1, so each pair is handled once and a ship is never paired with
                // itself.
                for (int j = 1 + i; j < Players.Count; j++)
                {
                    Vector2 distance = Players[i].Position - Players[j].Position;
                    if (distance.Length() < Players[i].Radius + Players[j].Radius)
                    {
                        // Equal and opposite forces push overlapping ships apart along the line
                        // between them. Example: ships 20 px apart on x give d = (20, 0) and |d|²
                        // + 100 = 500, so the force is 300000 × (20, 0) / 500 = (12000, 0) on ship
                        // i and (-12000, 0) on ship j.
                        Vector2 repelForce = 300000f * distance / (distance.LengthSquared() + 100f);
                        Players[i].AddForce(repelForce);
                        Players[j].AddForce(-repelForce);
                    }
                }
            }

            // collision check for powerup activation
            for (int i = powerUps.Count - 1; i >= 0; i--)
            {
                // Only power-ups that are not yet active can be picked up. The first overlapping
                // ship triggers Activate, and the remaining ships are not checked.
                if (!powerUps[i].Active)
                {
                    for (int j = Players.Count - 1; j >= 0; j--)
                    {
                        float distance = Vector2.Distance(powerUps[i].Position, Players[j].Position);
                        if (distance < powerUps[i].Radius + Players[j].Radius)
                        {
                            powerUps[i].Activate();
                            break; // continue outer loop
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When any participant presses pause, or any pad that was connected is no longer
        /// connected, the ships' own input is skipped for that frame. The pause menu is added only
        /// in the Playing state. Otherwise each ship reads its input, and a participant without a
        /// ship may rejoin.
        /// </summary>
        public override void HandleInput(InputState input, GameTime gameTime)
        {
            bool disconnected = false;
            bool pause = false;
            for (int i = 0; i < LogicalPlayers.Length; i++)
            {
                int pIndex = (int)LogicalPlayers[i].PlayerIndex;
                // The PlayerIndex is cast to an int to index the per-pad state arrays.
                disconnected |= !input.CurrentGamePadStates[pIndex].IsConnected && input.GamePadWasConnected[pIndex];
                pause |= input.IsPauseGame(LogicalPlayers[i].PlayerIndex);
            }

            if (pause || disconnected)
            {
                if (ScreenManager.GameState == GameState.Playing)
                {
                    ScreenManager.AddScreen(new PauseMenuScreen(this), null);
                }
            }
            else
            {
                foreach (Player player in Players)
                {
                    player.HandleInput(input, gameTime);
                }
                // Rejoining needs exactly two participants, a single remaining ship with at least
                // 200 health, and a new Back press from the participant who does not own that
                // ship.
                if (LogicalPlayers.Length == 2 && Players.Count == 1 && Players[0].Health >= 200)
                {
                    PlayerIndex index;
                    for (int i = 0; i < LogicalPlayers.Length; i++)
                    {
                        if (!Players[0].LogicalPlayer.Equals(LogicalPlayers[i]) &&
                            input.IsNewButtonPress(Buttons.Back, LogicalPlayers[i].PlayerIndex, out index))
                        {
                            RespawnPlayer(LogicalPlayers[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spawns a ship for the given participant at the layout's start point and shifts it aside
        /// if the existing ship is within two radii of that point. The existing ship's health is
        /// then split between the two ships. The new ship is constructed with false, where
        /// InitializePlayers passes true.
        /// </summary>
        private void RespawnPlayer(LogicalPlayer logicalPlayer)
        {
            Player player;

            float radius = Players[0].Radius;
            const float padding = 4; // times the radius of the player

            // make sure there is no overlap with the other player, if so - shift
            // could still mean that there is an enemy overlap, but that is too improbable to deal with
            if (Level.UsingRetroScreen)
            {
                // Example: with radius 20, if Players[0] is within 40 px of (640, 520), the new
                // ship goes to (640, 520 − 4 × 20) = (640, 440).
                if (Vector2.Distance(Players[0].Position, new Vector2(640, 520)) > 2*radius)
                {
                    player = new Player(new Vector2(640, 520),
                                        Vector2.Zero, this, logicalPlayer, false);
                }
                else
                {
                    player = new Player(new Vector2(640, 520 - padding * radius),
                                        Vector2.Zero, this, logicalPlayer, false);
                }
                player.LastNonZeroVelocity = -Vector2.UnitY;
            }
            else
            {
                // The same check on the standard layout shifts the ship right instead; with radius
                // 20 the fallback point is (280, 360).
                if (Vector2.Distance(Players[0].Position, new Vector2(200, 360)) > 2*radius)
                {
                    player = new Player(new Vector2(200, 360),
                                        Vector2.Zero, this, logicalPlayer, false);
                }
                else
                {
                    player = new Player(new Vector2(200 + padding * radius, 360),
                                        Vector2.Zero, this, logicalPlayer, false);
                }
            }


            // Both ships get half the original health, so 300 becomes 150 each. The 200-health
            // condition in HandleInput means each ship starts with at least 100.
            player.Health = Players[0].Health / 2;
            Players[0].Health /= 2;

            // crash the newly spawned player slightly
            player.Crash(0f, 1.5);

            // The new ship is appended, so Players[0] remains the original ship.
            Players.Add(player);
        }

        /// <summary>
        /// With Deferred sorting, sprites appear in call order and later calls draw on top. The
        /// frame and grid sit at the back, followed by ships, enemies, projectiles, magnets,
        /// explosions, score popups and power-ups, with the HUD over everything.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // draw in right order
            GameFrame.Draw(gameTime, spriteBatch);
            RectangleGridNew.Draw(gameTime, spriteBatch);
            for (int i = 0; i < Players.Count; i++)
                Players[i].Draw(gameTime, spriteBatch);
            for (int i = 0; i < Enemies.Count; i++)
                Enemies[i].Draw(gameTime, spriteBatch);
            for (int i = 0; i < playerProjectiles.Count; i++)
                playerProjectiles[i].Draw(gameTime, spriteBatch);
            for (int i = 0; i < enemyProjectiles.Count; i++)
                enemyProjectiles[i].Draw(gameTime, spriteBatch);
            for (int i= 0; i < magnets.Count; i++)
                magnets[i].Draw(gameTime, spriteBatch);
            for (int i= 0; i < explosions.Count; i++)
                explosions[i].Draw(gameTime, spriteBatch);
            for (int i = 0; i < scores.Count; i++)
                scores[i].Draw(gameTime, spriteBatch);
            for (int i= 0; i < powerUps.Count; i++)
                powerUps[i].Draw(gameTime, spriteBatch);

            HUD.Draw(gameTime, spriteBatch);

            spriteBatch.End();
        }

        #endregion

        #region Object functions
        // All following functions ADD or REMOVE objects from lists.

        public void AddProjectile(PlayerProjectile projectile)
        {
            playerProjectiles.Add(projectile);
        }

        public void AddProjectile(EnemyProjectile projectile)
        {
            enemyProjectiles.Add(projectile);
        }

        public void AddEnemy(Enemy enemy)
        {
            Enemies.Add(enemy);
        }

        public void AddExplosion(Explosion explosion)
        {
            explosions.Add(explosion);
        }

        /// <summary>
        /// Ring explosions share the explosions list with plain ones, so they update and draw
        /// together and leave through RemoveExplosion.
        /// </summary>
        public void AddRingExplosion(RingExplosion ringExplosion)
        {
            explosions.Add(ringExplosion);
        }

        public void AddPowerUp(PowerUp powerUp)
        {
            powerUps.Add(powerUp);
        }

        public void AddMagnet(Magnet magnet)
        {
            magnets.Add(magnet);
        }




        /// <summary>
        /// List.Remove deletes the first matching reference and does nothing if the item is absent,
        /// so removing the same object twice has no further effect.
        /// </summary>
        public void RemoveProjectile(PlayerProjectile projectile)
        {
            playerProjectiles.Remove(projectile);
        }

        public void RemoveProjectile(EnemyProjectile projectile)
        {
            enemyProjectiles.Remove(projectile);
        }

        public void RemoveEnemy(Enemy enemy)
        {
            Enemies.Remove(enemy);
        }

        public void RemoveExplosion(GameObject explosion)
        {
            explosions.Remove(explosion);
        }

        public void RemovePowerUp(PowerUp powerUp)
        {
            powerUps.Remove(powerUp);
        }

        public void RemoveMagnet(Magnet magnet)
        {
            magnets.Remove(magnet);
        }

        public void RemovePlayer(Player player)
        {
            Players.Remove(player);
        }

        /// <summary>
        /// Score popups are only created by the projectile collision pass, so adding them stays
        /// private, while RemoveScore is public.
        /// </summary>
        private void AddScore(Score score)
        {
            scores.Add(score);
        }

        public void RemoveScore(Score score)
        {
            scores.Remove(score);
        }

        // Chooses a random player, makes sure to avoid null pointer exceptions and uses the game randomizer.
        public Player RandomPlayer()
        {
            if (Players.Count > 0)
            {
                // The upper bound of Random.Next is exclusive, so the index falls in 0..Count−1.
                // Callers must handle the null returned when no ships remain.
                return Players[ScreenManager.Random.Next(0, Players.Count)];
            }
            return null;
        }

        #endregion
    }
}
