/*
 * Controls a swarm of balloon enemies from a single controller object. Before release it shows a
 * pulsing sprite at its spawn point. After three seconds it moves itself off the field, gives
 * every balloon a random velocity and adds them to the screen. From then on Update drives each
 * balloon through MasterUpdate and, after a two-second grace, pushes overlapping pairs apart. Some
 * balloons are marked deadly, and removing a deadly one promotes a non-deadly survivor; the
 * controller removes itself once its list is empty.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemyBallonMaster : Enemy
    {
        private List<EnemyBallon> ballons;
        /// <summary>
        /// Holds the balloons that are not yet deadly. It starts as a copy of ballons and SetDeadly
        /// removes each balloon it picks, so a balloon stays here only while it is non-deadly.
        /// </summary>
        private List<EnemyBallon> undeadlyBallons;
        private bool spawned;
        private TimeSpan spawnClock = TimeSpan.Zero;

        public EnemyBallonMaster(Vector2 position, GameplayScreen screen,
            TimeSpan spawnTime, int numberOfBallons, Color color,
            float charge, int deadlyballons)
            : base(position, Vector2.Zero, screen, spawnTime)
        {
            HitScore = 0;
            KillScore = 0;
            Charge = charge;
            SetMagneticColor(color);
            ColorAlpha = 0;

            ballons = new List<EnemyBallon>();

            Texture = Screen.Content.Load<Texture2D>("Sprites/ballon");

            CrashTime = TimeSpan.FromSeconds(0.2);

            for (int k = 0; k < numberOfBallons; k++)
            {
                EnemyBallon newBallon = new EnemyBallon(position, Velocity, 
                    screen, color, charge);
                newBallon.ballonMaster = this;
                ballons.Add(newBallon);
            }

            undeadlyBallons = new List<EnemyBallon>();
            // SetDeadly then marks deadlyballons of them at random, capped by how many non-deadly
            // balloons exist.
            undeadlyBallons.AddRange(ballons);

            SetDeadly(deadlyballons);
        }

        public EnemyBallonMaster(Vector2 position, GameplayScreen screen,
            TimeSpan spawnTime, int numberOfNegative, int numberOfPositive,
            float charge, int deadlyballons)
            : base(position, Vector2.Zero, screen, spawnTime)
        {
            Color = Color.White;
            ColorAlpha = 0;

            ballons = new List<EnemyBallon>();

            Texture = Screen.Content.Load<Texture2D>("Sprites/ballon");

            for (int k = 0; k < numberOfNegative; k++)
            {
                EnemyBallon newBallon = new EnemyBallon(position, Velocity,
                    screen, Color.White, -charge);
                newBallon.ballonMaster = this;
                ballons.Add(newBallon);
            }
            for (int k = 0; k < numberOfPositive; k++)
            {
                EnemyBallon newBallon = new EnemyBallon(position, Velocity,
                    screen, Color.White, charge);
                newBallon.ballonMaster = this;
                ballons.Add(newBallon);
            }

            undeadlyBallons = new List<EnemyBallon>();
            undeadlyBallons.AddRange(ballons);

            SetDeadly(deadlyballons);
        }

        public override void Update(GameTime gameTime)
        {
            if (!spawned)
            {
                spawnClock += gameTime.ElapsedGameTime;
                // Alpha climbs by 5 each frame and resets to 0 once it passes 150, so the
                // unreleased sprite pulses repeatedly.
                ColorAlpha += 5;
                if (ColorAlpha > 150) ColorAlpha = 0;
                if (spawnClock > TimeSpan.FromSeconds(3))
                {
                    Position = new Vector2(-666, -666);

                    foreach (EnemyBallon ballon in ballons)
                    {
                        // Each component is 300 * (0.5 - r) with r in [0, 1), which gives a range
                        // of (-150, 150]; for example, r = 0.1 gives 120.
                        ballon.Velocity = 300f * (new Vector2(0.5f - 
                            Random.NextFloat(), 0.5f - Random.NextFloat()));
                        ballon.AddToScreen();
                    }

                    spawned = true;
                    Screen.AudioManager.PlayCue("ballon_spawn");
                    spawnClock = TimeSpan.Zero;
                }
            }
            else
            {
                if (spawnClock < TimeSpan.FromSeconds(2))
                {
                    spawnClock += gameTime.ElapsedGameTime;
                }
                else
                {
                    // Each unordered pair is checked once, since j starts after k, and the pair
                    // gets equal and opposite forces.
                    for (int k = 0; k < ballons.Count - 1; k++)
                    {
                        for (int j = 1 + k; j < ballons.Count; j++)
                        {
                            Vector2 direction = ballons[k].Position -
                                ballons[j].Position;
                            if (direction.Length() < ballons[k].Radius +
                                ballons[j].Radius)
                            {
                                // The force weakens with distance: a 10-unit separation gives
                                // 20000 * 10 / (100 + 100) = 1000. The +100 keeps the divisor
                                // nonzero when two centres coincide.
                                Vector2 boost = 20000f * direction / 
                                    (direction.LengthSquared() + 100);
                                ballons[k].AddForce(boost);
                                ballons[j].AddForce(-boost);
                            }
                        }
                    }
                }
                foreach (EnemyBallon ballon in ballons)
                {
                    ballon.MasterUpdate(gameTime);
                }
            }
            // This check also runs before release, so a controller built with no balloons removes
            // itself on its first Update.
            if (ballons.Count < 1) RemoveFromScreen();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!spawned)
            {
                base.Draw(gameTime, spriteBatch);
            }
        }

        public void RemoveBallon(EnemyBallon ballon)
        {
            // A deadly balloon is already absent from undeadlyBallons. Losing it promotes one
            // random non-deadly balloon, so the deadly count holds while non-deadly balloons
            // remain.
            if (ballon.deadly)
            {
                ballons.Remove(ballon);
                SetDeadly(1);
            }
            else
            {
                undeadlyBallons.Remove(ballon);
                ballons.Remove(ballon);
            }
        }

        private void SetDeadly(int amount)
        {
            for (int k = 0; k < amount; k++)
            {
                if (undeadlyBallons.Count <= 0) break;

                int index = Random.Next(0, undeadlyBallons.Count);

                undeadlyBallons[index].deadly = true;
                undeadlyBallons[index].alphaChange = 10;
                // Deadly balloons lose their charge and get alphaChange 10. When players are
                // present, each one is tied to a random player and takes that player's color;
                // otherwise it turns white.
                undeadlyBallons[index].Charge = 0;

                if (Screen.Players != null && Screen.Players.Count > 0)
                {
                    undeadlyBallons[index].player = Screen.Players[Random.Next(0,
                        Screen.Players.Count)];
                    undeadlyBallons[index].Color = undeadlyBallons[index].player.Color;
                }
                else
                {
                    undeadlyBallons[index].Color = Color.White;
                }

                undeadlyBallons.RemoveAt(index);
            }
        }

        public override bool DecreaseHealth(float damage)
        {
            // The controller never takes damage; it ends only when its balloons run out.
            return false;
        }
    }
}
