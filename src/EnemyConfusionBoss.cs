/*
 * Runs a boss that draws no sprite of its own. Instead it owns a row of fake players, spawns them
 * after five seconds, and then cycles between a free phase and a two-second freeze. In the free
 * phase a clock re-enables shooting after one second and disables it after 5.5 seconds. After six
 * seconds, each update has a one-in-a-hundred chance of freezing everyone and swapping some real
 * players with the fakes that target them. On every update the boss moves each fake through
 * MasterUpdate and draws the fakes itself. It removes itself once RemoveFakePlayer has emptied its
 * list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MagneticWars
{
    class EnemyConfusionBoss : Enemy
    {
        List<EnemyFakePlayer> fakePlayers;
        TimeSpan spawnClock = TimeSpan.Zero;
        TimeSpan randomizeClock = TimeSpan.Zero;
        bool spawned = false;
        bool freeze = false;
        bool shootingAllowed = true;
        
        /// <summary>
        /// Health stays at 1 because DecreaseHealth never lowers it, so the boss ends only when its
        /// fake list is empty.
        /// </summary>
        public EnemyConfusionBoss(GameplayScreen screen, TimeSpan spawnTime, int numberOfPlayers)
            : base(new Vector2(-666,-666), Vector2.Zero, screen, spawnTime)
        {
            Health = 1;
            fakePlayers = new List<EnemyFakePlayer>();
            for (int i = 0; i < numberOfPlayers; i++)
            { 
                // Fakes are centred on x = 640 and spaced 300 apart at y = 172. Three fakes land
                // at 340, 640 and 940; two land at 490 and 790.
                fakePlayers.Add(new EnemyFakePlayer(new Vector2(640 + (i - (numberOfPlayers-1)/2f) * 300, 172), Vector2.Zero, screen, TimeSpan.Zero, true));
            }
            foreach (EnemyFakePlayer fakePlayer in fakePlayers)
            {
                fakePlayer.Angle = -MathHelper.PiOver2;
                fakePlayer.boss = this;
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (!spawned)
            {
                spawnClock += gameTime.ElapsedGameTime;
                // The fakes join the screen only after this five-second delay, and that is also
                // when they are unfrozen.
                if (spawnClock > TimeSpan.FromSeconds(5))
                {    
                    foreach (EnemyFakePlayer fakePlayer in fakePlayers)
                    {
                        fakePlayer.AddToScreen();
                        fakePlayer.freeze = false;
                    }

                    spawned = true;
                    Screen.AudioManager.PlayCue("ballon_spawn");
                }
            }
            else
            {
                if (!freeze)
                {
                    randomizeClock += gameTime.ElapsedGameTime;

                    // Only the first pass after 5.5 s disables shooting, because the flag guards
                    // it.
                    if(randomizeClock > TimeSpan.FromSeconds(5.5))
                    {
                        if (shootingAllowed)
                        {
                            shootingAllowed = false;
                            foreach (EnemyFakePlayer fakePlayer in fakePlayers)
                            {
                                fakePlayer.shootingAllowed = false;
                            }
                        }
                    }
                    else if (randomizeClock > TimeSpan.FromSeconds(1) && !shootingAllowed)
                    {
                        shootingAllowed = true;
                        foreach (EnemyFakePlayer fakePlayer in fakePlayers)
                        {
                            fakePlayer.shootingAllowed = true;
                        }
                    }

                    // The 0.99 threshold gives roughly a 1% chance per update once six seconds
                    // have passed. No freeze starts after game over.
                    if (randomizeClock > TimeSpan.FromSeconds(6) && Random.NextDouble() > 0.99 && Screen.ScreenManager.GameState != GameState.GameOver)
                    {
                        Screen.AudioManager.PlayCue("confusionboss_freeze");
                        freeze = true;
                        randomizeClock = TimeSpan.Zero;
                        
                        foreach (EnemyFakePlayer fakePlayer in fakePlayers)
                        {
                            fakePlayer.freeze = true;
                        }

                        foreach (Player player in Screen.Players)
                        {
                            player.Freeze = true;
                            foreach (EnemyFakePlayer fakePlayer in fakePlayers)
                            {
                                // Each fake aimed at this player has a 50% chance to trade
                                // position, velocity, angle and hit timer with it. If several
                                // fakes target the same player, the swaps chain one after another.
                                if (fakePlayer.targetPlayer == player && Random.NextDouble() > 0.5)
                                {
                                    Vector2 tempPos = player.Position;
                                    Vector2 tempVel = player.Velocity;
                                    float tempAngle = player.Angle;
                                    TimeSpan temptimer = player.hitTimer;

                                    player.Position = fakePlayer.Position;
                                    player.Velocity = fakePlayer.Velocity;
                                    player.Angle = fakePlayer.Angle;
                                    player.hitTimer = fakePlayer.hitTimer;

                                    fakePlayer.Position = tempPos;
                                    fakePlayer.Velocity = tempVel;
                                    fakePlayer.Angle = tempAngle;
                                    fakePlayer.hitTimer = temptimer;
                                }
                            }
                        }
                    }

                    // Visits each unordered pair once, and only overlapping pairs are pushed
                    // apart. The push is equal and opposite on the two fakes. At a distance of 10
                    // its strength is 300000*10/(100+100) = 15000, and the +100 keeps it finite
                    // when the fakes coincide.
                    for (int i = 0; i < fakePlayers.Count - 1; i++)
                    {
                        for (int j = 1 + i; j < fakePlayers.Count; j++)
                        {
                            Vector2 diff = fakePlayers[i].Position - fakePlayers[j].Position;
                            if (diff.Length() < fakePlayers[i].Radius + fakePlayers[j].Radius)
                            {
                                Vector2 normal = 300000 * diff / (diff.LengthSquared() + 100);
                                fakePlayers[i].AddForce(normal);
                                fakePlayers[j].AddForce(-normal);
                            }
                        }
                    }
                }
                else
                {
                    // The same clock times the freeze, which ends after 2 s with the same cue and
                    // resets the clock for the next free phase.
                    randomizeClock += gameTime.ElapsedGameTime;

                    if (randomizeClock > TimeSpan.FromSeconds(2))
                    {
                        Screen.AudioManager.PlayCue("confusionboss_freeze");
                        randomizeClock = TimeSpan.Zero;
                        freeze = false;
                        foreach (EnemyFakePlayer fakePlayer in fakePlayers)
                        {
                            fakePlayer.freeze = false;
                        }
                        foreach (Player player in Screen.Players)
                        {
                            player.Freeze = false;
                        }
                    }
                }
            }

            // The fakes move here on every update, including before they spawn and while they are
            // frozen.
            foreach (EnemyFakePlayer fakePlayer in fakePlayers)
            {
                fakePlayer.MasterUpdate(gameTime);
            }

            // Players are unfrozen before removal so that the boss dying mid-freeze cannot leave
            // them stuck.
            if (fakePlayers.Count < 1)
            {
                foreach (Player player in Screen.Players)
                {
                    player.Freeze = false;
                }
                Health = 0;
                RemoveFromScreen();
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (EnemyFakePlayer fakePlayer in fakePlayers)
            {
                fakePlayer.DrawTraces(gameTime, spriteBatch);
            }
            // During a freeze the boss also draws the real players, after their traces and before
            // the fakes. The fakes are drawn last, so they appear on top.
            if (freeze)
            {
                foreach (Player player in Screen.Players)
                {
                    player.DrawTraces(gameTime, spriteBatch);
                }
                foreach (Player player in Screen.Players)
                {
                    player.DrawPlayer(gameTime, spriteBatch);
                }
            }
            foreach (EnemyFakePlayer fakePlayer in fakePlayers)
            {
                fakePlayer.DrawFakePlayer(gameTime, spriteBatch);
            }
            
            
        }

        public override bool DecreaseHealth(float damage)
        {
            return false;
        }

        public void RemoveFakePlayer(EnemyFakePlayer fakePlayer)
        {
            fakePlayers.Remove(fakePlayer);   
        }

        public override void AddToScreen()
        {
            Screen.AudioManager.PlayCue("confusionboss_spawn");
            base.AddToScreen();
        }
    }
}
