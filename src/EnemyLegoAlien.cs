using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace MagneticWars
{
    class EnemyLegoAlien : Enemy
    {
        /// <summary>
        /// The bricks still attached. Health is kept no higher than their count.
        /// </summary>
        private List<EnemyLegoBrick> bricks;

        private TimeSpan lastShot;

        private TimeSpan coolDown = TimeSpan.FromSeconds(1.5);

        public TimeSpan hitTimer;

        public bool shootingAllowed = true;

        // An alien has no body of its own: only its bricks collide.
        public override float Radius
        {
            get { return -500; }
        }

        public EnemyLegoAlien(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, Color brickColor, Color eyeColor, int shapeNumber, int distance) :
            base(position, velocity, screen, spawnTime)
        {
            Color = brickColor;
            // Every brick points back to this alien, so hits, scores and removals on a brick are
            // passed up to it.
            bricks = EnemyLegoBrick.AlienSpawn(new EnemyLegoBrick(position, velocity, screen, spawnTime, 0, brickColor), distance, eyeColor, shapeNumber);
            foreach (EnemyLegoBrick brick in bricks)
            {
                brick.alien = this;
            }
            // one health for each brick: the alien falls apart as it is hit
            Health = bricks.Count;
            HitScore = 30;
            KillScore = 100;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The bricks read this to flash in inverted colour for 0.12 s after a hit.
            if (hitTimer > TimeSpan.Zero)
                hitTimer -= gameTime.ElapsedGameTime;

            // Fires at most once every 1.5 s of ElapsedTime, and only while on screen.
            if (shootingAllowed && !OutOfScreen && ElapsedTime > lastShot + coolDown)
            {
                Player target = Screen.RandomPlayer();
                if (target != null)
                {
                    Vector2 direction = target.Position - Position;
                    direction.Normalize();
                    Screen.AddProjectile(new EnemyProjectile(Position, 500 * direction, this, Charge));
                    lastShot = ElapsedTime;
                    Screen.AudioManager.PlayCue("lego_creation_shot");
                }
            }

            if (bricks.Count == 0)
                RemoveFromScreen();
        }

        public override void AddToScreen()
        {
            base.AddToScreen();
            // Each brick is a separate enemy on the screen, and only the bricks collide.
            foreach (EnemyLegoBrick brick in bricks)
            {
                Screen.AddEnemy(brick);
            }
        }

        // A hit on any brick: as many bricks as the health lost break off.
        public override bool DecreaseHealth(float damage)
        {
            hitTimer = TimeSpan.FromSeconds(0.12);
            Health -= damage;
            // Each brick has 1 health, so DecreaseHealth(1) removes it and RemoveBrick shrinks the
            // list, which ends the loop. For example, 10 bricks and damage 3 break 3 random
            // bricks, which need not include the one that was hit.
            while (bricks.Count > 0 && bricks.Count > Health)
            {
                bricks[Random.Next(bricks.Count)].DecreaseHealth(1f);
            }
            if (bricks.Count == 0)
                RemoveFromScreen();
            return bricks.Count == 0;
        }

        public void RemoveBrick(EnemyLegoBrick brick)
        {
            bricks.Remove(brick);
            // Bricks lost by leaving the screen also lower Health, so later hits compare against
            // the real brick count.
            Health = Math.Min(Health, bricks.Count);
        }

        // Removes a piece of the Tetris boss's last wave once it has passed the left edge of the screen,
        // with the bricks that never entered the screen (those do not remove themselves).
        // Returns true once the piece is gone.
        public bool TetrisRemove()
        {
            foreach (EnemyLegoBrick brick in bricks)
            {
                // A single brick that has not fully passed the left edge keeps the whole piece.
                if (brick.Position.X + brick.Radius >= 0)
                    return false;
            }
            foreach (EnemyLegoBrick brick in bricks)
            {
                Screen.RemoveEnemy(brick);
            }
            bricks.Clear();
            RemoveFromScreen();
            return true;
        }
    }
}
