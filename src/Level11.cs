/*
 * Schedules one level's whole timeline: CreateLevel fills the inherited Enemies and PowerUps lists
 * with objects that each carry a spawn time, running from 1 s to a boss at 180 s. The boss is also
 * kept in a field, because Completed reads its spawn time and health. CreateStarScreen and
 * CreateRectangleGrid only set up visuals. GridSwitchTimes and MultiplierToggles get time stamps
 * around the boss's arrival.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace MagneticWars
{
    class Level11 : Level
    {
        /// <summary>
        /// True only once the clock has passed the boss's spawn time and its health has dropped to
        /// zero or below. This relies on CreateLevel having assigned boss before the property is
        /// read.
        /// </summary>
        public override bool Completed
        {
            get { return ElapsedTime > boss.SpawnTime && boss.Health <= 0; }
        }

        /// <summary>
        /// Set near the end of CreateLevel and also added to Enemies, so Completed and the enemy
        /// list share the same instance.
        /// </summary>
        EnemyTetrisBoss boss;

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(new StarScreenNew(Color.OrangeRed, 50, 12, new Color(255, 170, 50, 40)));
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen,
                new Color(0, 0, 0),
                Color.Yellow,
                Color.Black,
                Color.DarkRed,
                false);
        }

        public override string GetLevelTip()
        {
            return "In the end, don't care about shooting.";
        }

        protected override void CreateLevel()
        {
            // Also feeds the grid switch time at the end of CreateLevel, so changing it shifts
            // that switch.
            LevelDelay = TimeSpan.FromSeconds(2);

            PowerUps.Add(new DoubleProjectileRate(new Vector2(640, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(1)));

            //Probe Tetris
            for (int i = 0; i < 2; i++)
            {
                // Each pass mirrors the other. For i = 0 the brick starts at x = -100 and has a
                // waypoint at 440. For i = 1 it starts at x = 1380 and has a waypoint at 840.
                List<Vector2> wayPoints = new List<Vector2>();
                wayPoints.Add(new Vector2(440 + 400 * i, 360));
                EnemyLegoBrick e = new EnemyLegoBrick(new Vector2(-100 + 1480 * i, 360), new Vector2(100, 0), Screen,
                    TimeSpan.FromSeconds(1), 0, new Color(100, 50, 255));

                // RectangleSpawn expands the template brick into a group. SetWayPoints then gives
                // that group the single waypoint, passing the template's start position along.
                Enemies.AddRange(EnemyLegoBrick.SetWayPoints(EnemyLegoBrick.RectangleSpawn(e, 2, 22),
                    wayPoints, false, e.Position));
            }

            // The side is chosen at random: a result of 0 places it at x = -100 and a result of 1
            // places it at x = 1380.
            Enemies.Add(new EnemyFakePlayer(new Vector2(-100 + 1480 * Random.Next(0, 2), 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(6), false));

            for (int i = 0; i < 2; i++)
            {
                List<Vector2> wayPoints = new List<Vector2>();
                // The same pattern as the first pair, but with waypoints drawn inward to x = 540
                // and 740. These bricks appear at 18 s.
                wayPoints.Add(new Vector2(540 + 200 * i, 360));
                EnemyLegoBrick e = new EnemyLegoBrick(new Vector2(-100 + 1480 * i, 360), new Vector2(100, 0), Screen,
                    TimeSpan.FromSeconds(18), 0, new Color(150, 100, 255));

                Enemies.AddRange(EnemyLegoBrick.SetWayPoints(EnemyLegoBrick.RectangleSpawn(e, 2, 22),
                    wayPoints, false, e.Position));

                // One MultiUp per pass, at y = 160 and y = 560 above and below centre, both at 22
                // s.
                PowerUps.Add(new MultiUp(new Vector2(640, 160 + 400 * i), Vector2.Zero, Screen, TimeSpan.FromSeconds(22), 3));
            }

            PowerUps.Add(new DoubleProjectileRate(new Vector2(640, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(24)));

            //Snakes
            for (int i = 0; i < 2; i++)
                Enemies.Add(new EnemySnake(new Vector2(640, -100), Vector2.Zero, Screen, TimeSpan.FromSeconds(25), 10, 3));

            // These two snakes enter from y = 820, below the 720-high area that the other
            // coordinates suggest. They mirror the pair above at y = -100.
            for (int i = 0; i < 2; i++)
                Enemies.Add(new EnemySnake(new Vector2(640, 820), Vector2.Zero, Screen, TimeSpan.FromSeconds(25), 10, 3));

            //Line
            for (int i = 0; i < 9; i++)
                Enemies.Add(new EnemyKamikaze(new Vector2(1300, 360 + (i - 4) * 50), Screen, TimeSpan.FromSeconds(38), Color.White));

            //Slow Snake
            Enemies.Add(new EnemySnake(new Vector2(-100, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(40), 20, -3));

            //20s wall
            PowerUps.Add(new DoubleProjectileRate(new Vector2(1300, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(45)));
            // Shares its start point and velocity with the projectile power-up one second earlier,
            // so the two follow the same path.
            PowerUps.Add(new HealthPack(new Vector2(1300, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(46), 3));

            List<Vector2> wayPoints2 = new List<Vector2>();
            wayPoints2.Add(new Vector2(640, 360));
            // The template starts at x = 1700 and heads for the centre at (640, 360). It is reused
            // for two boxes.
            EnemyLegoBrick hugeE = new EnemyLegoBrick(new Vector2(1700, 360), new Vector2(-100, 0), Screen,
                TimeSpan.FromSeconds(58), 0, new Color(255, 80, 0));

            Enemies.AddRange(EnemyLegoBrick.SetWayPoints(EnemyLegoBrick.BoxSpawn(hugeE, 26, 18),
                wayPoints2, false, hugeE.Position));

            // The colour change sits between the two BoxSpawn calls. The second, smaller 24 by 16
            // box is built from the same template, now white.
            hugeE.Color = Color.White;
            Enemies.AddRange(EnemyLegoBrick.SetWayPoints(EnemyLegoBrick.BoxSpawn(hugeE, 24, 16),
                wayPoints2, false, hugeE.Position));

            //Strafing
            Enemies.Add(new EnemyFakePlayer(new Vector2(640, -100 + 920 * Random.Next(0, 2)), Vector2.Zero, Screen, TimeSpan.FromSeconds(75), false));
            // Arrives 10 s after the strafing enemy, which appears at either y = -100 or y = 820
            // depending on the random pick.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(640, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(85)));

            //Let's be reckless with force push
            for (int i = 0; i < 4; i++)
            {
                // Four waves from the left at 92, 96, 100 and 104 s. Each wave has a hexagon, a
                // circle and a MultiUp moving together at 100 px/s.
                Enemies.Add(new EnemyHexagon(new Vector2(-100, 320), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(92 + 4 * i), Color.Yellow));
                Enemies.Add(new EnemyCircle(new Vector2(-100, 400), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(92 + 4 * i), Color.PaleGreen));
                PowerUps.Add(new MultiUp(new Vector2(-100, 102), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(92 + 4 * i), 2));
            }

            for (int i = 0; i < 4; i++)
            {
                // Mirrors the left-hand waves from x = 1380 at the same times. The MultiUp rides
                // at y = 618 instead of 102.
                Enemies.Add(new EnemyHexagon(new Vector2(1380, 320), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(92 + 4 * i), Color.Yellow));
                Enemies.Add(new EnemyCircle(new Vector2(1380, 400), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(92 + 4 * i), Color.PaleGreen));
                PowerUps.Add(new MultiUp(new Vector2(1380, 618), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(92 + 4 * i), 2));
            }

            PowerUps.Add(new DoubleProjectileRate(new Vector2(228, 172), Vector2.Zero, Screen, TimeSpan.FromSeconds(116)));
            PowerUps.Add(new HealthPack(new Vector2(228, 548), Vector2.Zero, Screen, TimeSpan.FromSeconds(116), 5));
            
            Enemies.Add(new EnemyLegoSurround(200, 0, 0, 0, new Color(255, 50, 100), Screen, TimeSpan.FromSeconds(118)));
            //Circle flowers
            Enemies.Add(new EnemyFlower(new Vector2(-100, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(124), 300, 50, 0.02f, 3));
            Enemies.Add(new EnemyFlower(new Vector2(1380, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(124), 300, 50, -0.02f, 3));
            // Three flowers from the top at 150, 157 and 164 s. Across them the first integer
            // argument runs 100, 180, 260 and the float runs 0.2, 0.15, 0.1, all with -3 as the
            // last argument.
            for (int i = 0; i < 3; i++)
                Enemies.Add(new EnemyFlower(new Vector2(640, -100), Vector2.Zero, Screen, TimeSpan.FromSeconds(150 + 7 * i),
                 100 + 80 * i, 30, 0.2f - 0.05f * i, -3));

            Enemies.Add(new EnemyFakePlayer(new Vector2(-100, -100), Vector2.Zero, Screen, TimeSpan.FromSeconds(160), false));

            PowerUps.Add(new HealthPack(new Vector2(640, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(175), 5));

            //Boss
            MultiplierToggles.Add(TimeSpan.FromSeconds(182));
            // Spawns at 180 s. The multiplier toggle above is scheduled 2 s later, at 182 s.
            boss = new EnemyTetrisBoss(Screen, TimeSpan.FromSeconds(180));
            Enemies.Add(boss);

            GridSwitchTimes.Add(TimeSpan.Zero);
            // The second switch works out to 180 − 2 + 2 = 180 s, because LevelDelay adds back the
            // two seconds taken off.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(2) + LevelDelay);
        }
    }
}
