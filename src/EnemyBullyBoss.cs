/*
 * Runs a boss fight in which one central enemy owns a swarm of 20 bully minions that it alone
 * moves, updates and draws. Each living frame, random rolls may re-charge the whole group, lunge
 * everyone toward a random player, or fire a two-shot spread. Player charges push or pull each
 * bully, and overlapping bullies push each other apart. Once DecreaseHealth sets the dying flag,
 * movement stops and Update pops the bullies one by one before the final explosion removes the
 * boss.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemyBullyBoss : Enemy
    {
        /// <summary>
        /// Owned only by this boss: the constructor fills it, and the dying branch empties it front
        /// to back.
        /// </summary>
        List<EnemyBully> bullies;
        Color myColor = new Color(200, 50, 255);
        /// <summary>
        /// Set by DecreaseHealth; it switches Update from fighting to the dying sequence.
        /// </summary>
        bool dying;

        public EnemyBullyBoss(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime)
            : base(position, velocity, screen, spawnTime)
        {
            Health = 70;
            HitScore = 130;
            KillScore = 900;

            bullies = new List<EnemyBully>();
            Color = myColor;
            CrashTime = TimeSpan.FromSeconds(0.5);

            // Each bully starts behind and above the spawn point, offset by Random.NextFloat()
            // scaled by 200 in X and 100 in Y, with zero velocity and spawn time.
            for (int i = 0; i < 20; i++)
            {
                bullies.Add(new EnemyBully(new Vector2(position.X - 200 * Random.NextFloat(), position.Y - 100 + 100 * Random.NextFloat()), Vector2.Zero, screen, TimeSpan.Zero, myColor));
            }
            Texture = Screen.Content.Load<Texture2D>("Sprites/bully");
        }

        public override void Update(GameTime gameTime)
        {
            if (!dying)
            {
                // About 0.5% of frames: a new charge from Random.Next(-1, 2), which for
                // System.Random yields -1, 0 or 1, is copied to every bully so the swarm always
                // shares the boss's charge.
                if (Random.NextDouble() > 0.995)
                {
                    Charge = Random.Next(-1, 2);
                    SetMagneticColor(myColor);
                    foreach (var bully in bullies)
                    {
                        bully.Charge = Charge;
                        bully.SetMagneticColor(myColor);
                    }
                }
                int forceConstant = 100000;
                foreach (var player in Screen.Players)
                {
                    foreach (var bully in bullies)
                    {
                        var distanceVector = bully.Position - player.Position;
                        // The product of the two charges sets the direction: equal signs push the
                        // bully away from the player, opposite signs pull it in, and zero has no
                        // effect. The +1 keeps the divisor above zero. Example: like charges 100
                        // units apart give 100000·100/10001 ≈ 1000 outward.
                        bully.AddForce(forceConstant * player.Charge * bully.Charge * distanceVector / (distanceVector.LengthSquared() + 1));
                    }
                }
                if (Random.NextDouble() > 0.99 && Screen.Players.Count > 0)
                {
                    var player = Screen.RandomPlayer();
                    var distance = player.Position - Position;
                    // Normalizes to a unit vector; float.Epsilon keeps a zero-length vector from
                    // dividing by zero.
                    distance /= distance.Length() + float.Epsilon;

                    AddForce(5000 * distance);

                    foreach (var bully in bullies)
                    {
                        distance = player.Position - bully.Position;
                        distance /= distance.Length() + float.Epsilon;
                        bully.AddForce(5000 * distance);
                    }
                }
                // Each unordered pair is visited once (j > i), and the forces are equal and
                // opposite. Only overlapping pairs are pushed apart, and the +100 keeps
                // near-coincident bullies from getting huge forces.
                for (int i = 0; i < bullies.Count - 1; i++)
                {
                    for (int j = 1 + i; j < bullies.Count; j++)
                    {
                        var vector = bullies[i].Position - bullies[j].Position;
                        if (vector.Length() < bullies[i].Radius + bullies[j].Radius)
                        {
                            var repulsion = 20000 * vector / (vector.LengthSquared() + 100);
                            bullies[i].AddForce(repulsion);
                            bullies[j].AddForce(-repulsion);
                        }
                    }
                }
                foreach (var bully in bullies)
                {
                    bully.Update(gameTime);
                }

                // The firing threshold falls with Health: at 70 it is 0.991 (about 0.9% per
                // frame), at 1 it is 0.9703 (about 3%), so the boss fires more often as it
                // weakens.
                if (Random.NextDouble() > 0.97 + Health * 0.0003 && Screen.Players.Count > 0)
                {
                    var player = Screen.RandomPlayer();
                    Vector2 dir = player.Position - Position;
                    // The two shots go at -0.1 and +0.1 radians around the line to the player, at
                    // speed 500, with the opposite of the boss's charge.
                    double angle = Math.Atan2(dir.Y, dir.X) - 0.1;
                    SetMagneticColor(myColor);
                    for (int i = 0; i < 2; i++)
                    {
                        Vector2 vel = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
                        Screen.AddProjectile(new EnemyProjectile(Position, 500 * vel, this, -Charge));
                        angle += 0.2;
                    }
                    Screen.AudioManager.PlayCue("circle_shot");
                }
                AddForce(10 * Screen.GameFrame.GetAcceleration(this));

                Angle += 0.01f;

                base.Update(gameTime);
            }
            else
            {
                // About 13% of frames pop the front bully with a small ring. With none left, the
                // large explosion plays, Health goes to 0 and the boss leaves the screen.
                // base.Update is not called here.
                if (Random.NextDouble() > 0.87)
                {
                    if (bullies.Count > 0)
                    {
                        Screen.AddRingExplosion(new RingExplosion(bullies[0].Position, Screen, 5, myColor, 1));
                        bullies.RemoveAt(0);
                    }
                    else
                    {
                        Screen.AddRingExplosion(new RingExplosion(Position, Screen, 10, Color.Yellow, 0.5f));
                        Health = 0;
                        this.RemoveFromScreen();
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (var bully in bullies)
            {
                bully.Draw(gameTime, spriteBatch);
            }
            base.Draw(gameTime, spriteBatch);
        }

        public override void AddToScreen()
        {
            Screen.AudioManager.PlayCue("bully_boss_spawn");
            base.AddToScreen();
        }

        public override bool DecreaseHealth(float damage)
        {
            // Hits count only while Health is above 1. It returns true just on the hit that takes
            // Health to 1 or below, so a kill is reported once, and Health stays at or below 1
            // until the dying sequence sets it to 0.
            if (Health > 1)
            {
                Health -= damage;
                Color = Color.Red;
                if (Health <= 1)
                {
                    dying = true;
                }
                return dying;
            }
            return false;
        }
    }
}
