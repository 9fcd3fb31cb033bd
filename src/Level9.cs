/*
 * Scripts the ninth level: CreateLevel fills Enemies and PowerUps with objects stamped with spawn
 * times, stage by stage from 0 s up to the boss at 138 s, and records grid-switch and
 * multiplier-toggle times. Completed reads the boss field that CreateLevel assigns, so it needs
 * CreateLevel to have run first. The other overrides pick the star background, the grid colours
 * and the tip text. One height variable is flipped between +100 and -100 across stages, and its
 * sign carries from one stage's loop into the next.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class Level9 : Level
    {
        private EnemyBullyBoss boss;

        public override bool Completed
        {
            get
            {
                // Both conditions must hold: the boss's spawn time has passed and its health has
                // reached zero.
                return ElapsedTime > boss.SpawnTime && boss.Health <= 0;
            }
        }

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(new StarScreenNew(new Color(255, 0, 150), 150, 12, new Color(200, 100, 255, 40)));
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen, Color.Black,
                Color.White, Color.Black, Color.DarkBlue, false);
        }

        public override string GetLevelTip()
        {
            return "Don't even blink!";
        }

        protected override void CreateLevel()
        {
            // LevelDelay is set first because the last grid switch time at the end of this method
            // adds it.
            LevelDelay = TimeSpan.FromSeconds(4);

            // Each flip of height alternates a lane above or below y = 360. Every loop here flips
            // it an even number of times, so each stage that uses it starts with +100.
            float height = 100;

            /************************** Stage 1 **************************/

            for (int i = 0; i < 20; i++)
            {
                // Stage 1 runs one wave per second for 20 s. Bricks alternate between y = 460 and
                // y = 260, and the hexagon alternates between y = 660 and y = 60. Its vertical
                // speed is -height/2 (-50 from the bottom, +50 from the top), so it drifts toward
                // the middle.
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(1300, 360 + height), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(i),
                    0, Color.PaleGreen), 2, 7));

                // The MultiUp follows half a second behind the bricks, in the same lane and at the
                // same speed.
                PowerUps.Add(new MultiUp(new Vector2(1300, 360 + height), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(0.5 + i), 1));

                Enemies.Add(new EnemyHexagon(new Vector2(1300, 360 + 3 * height), new Vector2(-200, -height / 2), Screen, TimeSpan.FromSeconds(i), Color.Yellow));

                height = -height;
            }

            PowerUps.Add(new HealthPack(new Vector2(1300, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(23), 5f));

            /************************** Stage 2 **************************/

            for (int i = 0; i < 3; i++)
            {
                // Stage 2 spawns at 24, 26 and 28 s. Formations enter from above and below at x =
                // 640 and move toward each other at 50 units/s, and circles spawn from the right
                // at 28, 29 and 30 s.
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(640, -50), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(24 + 2 * i),
                    0, Color.PaleTurquoise), 40, 1));

                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(640, 770), new Vector2(0, -50), Screen, TimeSpan.FromSeconds(24 + 2 * i),
                    0, Color.PaleTurquoise), 40, 1));

                Enemies.Add(new EnemyCircle(new Vector2(1330, 360), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(28 + i),
                    new Color(255, 200, 50)));
            }

            // Both power-ups spawn with the box and at its speed, 100 units before and after its
            // centre, so they travel with it.
            Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(1500, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(38),
                0, Color.White), 20, 10));
            PowerUps.Add(new DoubleProjectileRate(new Vector2(1400, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(38)));
            PowerUps.Add(new DoubleDamage(new Vector2(1600, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(38)));

            /************************** Stage 3 **************************/

            List<Vector2> waypoints = new List<Vector2>();
            waypoints.Add(new Vector2(1100, 410));
            waypoints.Add(new Vector2(1000, 122));
            waypoints.Add(new Vector2(400, 122));
            waypoints.Add(new Vector2(300, 920));

            for (int i = 0; i < 10; i++)
            {
                // Stage 3 spawns ten circles, one per second from 40.5 s, that follow this path.
                // The second group mirrors every waypoint about y = 360 (410 and 310, 122 and 598,
                // 920 and -200), and the last waypoint of each path lies off screen.
                var e = new EnemyCircle(new Vector2(1300, 410), new Vector2(150, 0), Screen, TimeSpan.FromSeconds(40.5 + i),
                    new Color(255, 40, 100));
                e.WaypointSystem = new WaypointSystem(e, waypoints, false);
                Enemies.Add(e);
            }

            List<Vector2> waypoints2 = new List<Vector2>();
            waypoints2.Add(new Vector2(1100, 310));
            waypoints2.Add(new Vector2(1000, 598));
            waypoints2.Add(new Vector2(400, 598));
            waypoints2.Add(new Vector2(300, -200));

            for (int i = 0; i < 10; i++)
            {
                var e = new EnemyCircle(new Vector2(1300, 310), new Vector2(150, 0), Screen, TimeSpan.FromSeconds(40.5 + i),
                    new Color(255, 40, 100));
                e.WaypointSystem = new WaypointSystem(e, waypoints2, false);
                Enemies.Add(e);
            }

            /************************** Stage 4 **************************/

            Color brickColor = new Color(255, 100, 200);

            // Stage 4 sends top (y = 82) and bottom (y = 638) formations with differing counts in
            // pairs each second from 55 to 58 s, followed by centred ones at 59 and 60 s.
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnTop(new EnemyLegoBrick(new Vector2(1300, 82), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(55),
                0, brickColor), 2, 10));

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnBottom(new EnemyLegoBrick(new Vector2(1300, 638), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(55),
                0, brickColor), 2, 8));

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnTop(new EnemyLegoBrick(new Vector2(1300, 82), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(56),
                0, brickColor), 2, 4));

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnBottom(new EnemyLegoBrick(new Vector2(1300, 638), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(56),
                0, brickColor), 2, 12));

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnTop(new EnemyLegoBrick(new Vector2(1300, 82), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(57),
                0, brickColor), 2, 6));

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnBottom(new EnemyLegoBrick(new Vector2(1300, 638), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(57),
                0, brickColor), 2, 12));

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnTop(new EnemyLegoBrick(new Vector2(1300, 82), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(58),
                0, brickColor), 2, 13));

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnBottom(new EnemyLegoBrick(new Vector2(1300, 638), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(58),
                0, brickColor), 2, 8));

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(1300, 360), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(59),
                0, brickColor), 2, 14));

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(1300, 360), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(60),
                0, brickColor), 2, 14));

            /************************** Stage 5 **************************/

            for (int i = 0; i < 6; i++)
            {
                // Stage 5 overlaps stage 4 from 55.5 s. Height starts at +100, so the hexagons
                // alternate between y = 660 moving up at 100 and y = 60 moving down at 100.
                Enemies.Add(new EnemyHexagon(new Vector2(1300, 360 + 3 * height), new Vector2(-250, -height), Screen, TimeSpan.FromSeconds(55.5 + i), Color.Yellow));
                height = -height;
            }
            // These share a spawn point and time but move at speeds 100 and 50, so the two
            // power-ups separate instead of overlapping.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(1300, 600), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(61)));
            PowerUps.Add(new HealthPack(new Vector2(1300, 600), new Vector2(-50, 0), Screen, TimeSpan.FromSeconds(61), 5f));

            /************************** Stage 6 **************************/

            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // The inner loop flips height twice per step, so each 0.3 s step spawns one
                    // snake at y = 660 and one at y = 60 on the left edge: ten snakes from 63 to
                    // 64.2 s.
                    Enemies.Add(new EnemySnake(new Vector2(-100, 360 + height * 3), Vector2.Zero, Screen, TimeSpan.FromSeconds(63 + 0.3 * i), 6, -3));
                    height = -height;
                }
            }

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(1300, 360), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(72),
                0, brickColor), 2, 20));
            PowerUps.Add(new DoubleProjectileRate(new Vector2(1300, 360), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(72.5)));

            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // Same pattern from 74 to 75.2 s, with different snake arguments.
                    Enemies.Add(new EnemySnake(new Vector2(-100, 360 + height * 3), Vector2.Zero, Screen, TimeSpan.FromSeconds(74 + 0.3 * i), 8, 3));
                    height = -height;
                }
            }

            /************************** Stage 7 **************************/

            for (int i = 0; i < 4; i++)
            {
                // Stage 7 spawn times run backwards (83, 82, 81, 80 s). The first pair spawned (i
                // = 3) targets x = 478 and the last (i = 0) targets x = 178. The single waypoints
                // are x = 178, 278, 378 and 478, at y = 122 for the top hexagon and y = 598 for
                // the bottom one.
                EnemyHexagon e = new EnemyHexagon(new Vector2(-50, -50), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(83 - i),
                    new Color(50, 100, 255));

                List<Vector2> waypoints3 = new List<Vector2>();
                waypoints3.Add(new Vector2(128 + 50 * (2 * i + 1), 122));
                e.WaypointSystem = new WaypointSystem(e, waypoints3, false);
                Enemies.Add(e);

                EnemyHexagon f = new EnemyHexagon(new Vector2(-50, 770), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(83 - i),
                    new Color(50, 100, 255));

                List<Vector2> waypoints4 = new List<Vector2>();
                waypoints4.Add(new Vector2(128 + 50 * (2 * i + 1), 598));
                f.WaypointSystem = new WaypointSystem(f, waypoints4, false);
                Enemies.Add(f);
            }

            Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(1500, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(85),
                0, Color.White), 20, 10));
            Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(1500, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(85),
                0, Color.PaleGreen), 18, 8));
            PowerUps.Add(new DoubleProjectileRate(new Vector2(1400, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(85)));
            PowerUps.Add(new HealthPack(new Vector2(1600, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(85), 2f));

            /************************** Stage 8 **************************/
            for (int i = 0; i < 4; i++)
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(1300, 360), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(90 + i),
                    0, brickColor), 2, 24));

            // A larger health pack (5 rather than 2) is given when more than one logical player is
            // present.
            if (Screen.LogicalPlayers.Length > 1)
                PowerUps.Add(new HealthPack(new Vector2(1600, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(100), 5f));
            else
                PowerUps.Add(new HealthPack(new Vector2(1600, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(100), 2f));

            PowerUps.Add(new DoubleDamage(new Vector2(1600, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(102)));
            PowerUps.Add(new DoubleProjectileRate(new Vector2(1600, 360), new Vector2(-200, 0), Screen, TimeSpan.FromSeconds(103)));

            /************************** Stage 9 **************************/
            for (int i = 0; i < 10; i++)
            {
                // Stage 9 repeats stage 1's alternating lanes for 10 s from 107 s, with blue
                // bricks, MultiUp value 2 and circles instead of hexagons.
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(1300, 360 + height), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(107 + i),
                    0, new Color(50, 100, 255)), 2, 7));

                PowerUps.Add(new MultiUp(new Vector2(1300, 360 + height), new Vector2(-250, 0), Screen, TimeSpan.FromSeconds(107.5 + i), 2));

                Enemies.Add(new EnemyCircle(new Vector2(1300, 360 + 3 * height), new Vector2(-200, -height / 2), Screen, TimeSpan.FromSeconds(107 + i), Color.White));

                height = -height;
            }

            /************************** Stage 10 **************************/
            for (int i = 0; i < 4; i++)
                Enemies.Add(new EnemySnake(new Vector2(1300, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(117 + 0.1 * i), 1, 3f));

            PowerUps.Add(new DoubleProjectileRate(new Vector2(-100, 360), new Vector2(200, 0), Screen, TimeSpan.FromSeconds(120)));


            for (int i = 0; i < 30; i++)
            {
                // At 120 s sixty snakes appear at once: thirty along y = -20 and thirty along y =
                // 740, spaced 30 units apart from x = 0 to x = 870.
                Enemies.Add(new EnemySnake(new Vector2(30 * i, -20), Vector2.Zero, Screen, TimeSpan.FromSeconds(120), 1, 3f));
                Enemies.Add(new EnemySnake(new Vector2(30 * i, 740), Vector2.Zero, Screen, TimeSpan.FromSeconds(120), 1, 3f));
            }

            // The multiplier toggle time matches the 138 s given to the boss.
            MultiplierToggles.Add(TimeSpan.FromSeconds(138));

            /************************** Boss **************************/

            boss = new EnemyBullyBoss(new Vector2(1300, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(138));
            Enemies.Add(boss);

            GridSwitchTimes.Add(TimeSpan.Zero);
            // With the 138 s passed to the boss and a LevelDelay of 4 s, this second switch lands
            // at 138 - 2 + 4 = 140 s.
            GridSwitchTimes.Add(boss.SpawnTime-TimeSpan.FromSeconds(2)+LevelDelay);
        }
    }
}
