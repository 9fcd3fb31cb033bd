/*
 * Models an enemy that moves either along a waypoint system or by the base physics update, tracks
 * health, and reports points for a hit. Player and projectile damage both go through
 * DecreaseHealth, which, once health reaches zero, adds an explosion to the gameplay screen and
 * unregisters the enemy from it; AddToScreen is the matching registration.
 */
using System;
using Microsoft.Xna.Framework;

namespace MagneticWars
{
    class Enemy : GameObject
    {
        #region Fields

        #endregion

        #region Properties
        protected int HitScore { get; set; }
        protected int KillScore { get; set; }
        public float Health { get; protected set; }
        public WaypointSystem WaypointSystem { get; set; }
        public TimeSpan SpawnTime { get; private set; }
        protected TimeSpan ElapsedTime { get; set; }
        protected Random Random { get; private set; }
        public TimeSpan CrashTime { get; protected set; }
        #endregion

        #region Initialization
        public Enemy(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime) :
            base(position, velocity, screen)
        {
            this.SpawnTime = spawnTime;
            this.Random = screen.ScreenManager.Random;
            this.CrashTime = TimeSpan.Zero;
        }
        #endregion

        #region Update and Draw
        /// <summary>
        /// Compares the damage with health before it is applied, so it must be called before
        /// DecreaseHealth: with Health 10, damage 10 returns KillScore and damage 9 returns
        /// HitScore.
        /// </summary>
        public virtual int GetScore(float damage)
        {
            if (damage >= Health)
                return KillScore;
            else return HitScore;
        }

        public override void Update(GameTime gameTime)
        {
            // ElapsedTime keeps accumulating across frames and is not reset anywhere in this
            // class.
            ElapsedTime += gameTime.ElapsedGameTime;

            if (WaypointSystem != null)
            {
                // In this branch base.Update is skipped, so Velocity and queued forces do not move
                // the enemy; only the angle is advanced here, keeping the spin going.
                this.Position = WaypointSystem.GetNextPosition(gameTime);
                this.Angle += ((float)gameTime.ElapsedGameTime.TotalSeconds) * AngularVelocity;
            }
            else base.Update(gameTime);
        }

        public virtual bool DecreaseHealth(float damage)
        {
            // Returns true when this hit leaves health at or below zero, the same condition that
            // triggers the explosion and the removal from the screen.
            Health -= damage;
            if (Health <= 0)
            {
                AddExplosion();
                RemoveFromScreen();
            }
            return Health <= 0;
        }

        protected virtual void AddExplosion()
        {
            this.Screen.AddExplosion(new Explosion(this.Position, this.Screen, 50, this.Color));
        }

        public virtual bool DecreaseHealthPlayer(float damage)
        {
            return DecreaseHealth(damage);
        }

        public virtual bool DecreaseHealthProjectile(float damage)
        {
            return DecreaseHealth(damage);
        }

        public virtual void AddToScreen()
        {
            this.Screen.AddEnemy(this);
        }

        protected virtual void RemoveFromScreen()
        {
            this.Screen.RemoveEnemy(this);
        }
        #endregion
    }
}
