/*
 * Builds a circle-heavy level by filling Enemies and PowerUps with timed spawns. These run from 5
 * s to a circle boss at 151 s, and many waves are laid out with loops and shared waypoint lists.
 * The boss is held in a field so that Completed can test its spawn time and health. The grid and
 * star-screen overrides only choose colours. GridSwitchTimes marks the level start and a point
 * shortly before the boss appears.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace MagneticWars
{
    /// <summary>
    /// Circle themed
    /// </summary>
    class Level2 : Level
    {
        /// <summary>
        /// Becomes true once elapsed time exceeds the boss's spawn time and its health is at or
        /// below zero. It needs CreateLevel to have assigned boss first.
        /// </summary>
        public override bool Completed
        {
            get { return ElapsedTime > boss.SpawnTime && boss.Health <= 0; }
        }

        EnemyCircleBoss boss;

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(new StarScreenNew(Color.Red, 150, 12, new Color(255, 50, 50, 45)));
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen,
                new Color(30, 30, 30),
                new Color(255, 150, 200),
                Color.Black,
                Color.DarkRed,
                false);
        }
        public override string GetLevelTip()
        {
            return "Maybe you can send them back?";
        }

        protected override void CreateLevel()
        {
            //Circle Train
            for (int i = 0; i < 3; i++)
                Enemies.Add(new EnemyCircle(new Vector2(1300, 240 + i * 120),
                    new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(5), Random.NextColor()));

            // A four-point loop: bottom, left, top, right. The true flag passed to WaypointSystem
            // with this list is shared by every circle that follows it.
            List<Vector2> allWaypoints = new List<Vector2>();
            allWaypoints.Add(new Vector2(640, 620));
            allWaypoints.Add(new Vector2(140, 360));
            allWaypoints.Add(new Vector2(640, 100));
            allWaypoints.Add(new Vector2(1140, 360));

            // Five circles, one per second from 12 s to 16 s. All start at (1300, 620), and all
            // share the same waypoint list instance.
            for (int i = 0; i < 5; i++)
            {
                EnemyCircle e = new EnemyCircle(new Vector2(1300, 620), new Vector2(140, 0),
                    Screen, TimeSpan.FromSeconds(12 + i), Random.NextColor());
                e.WaypointSystem = new WaypointSystem(e, allWaypoints, true);
                Enemies.Add(e);
            }

            //Lego Train
            List<Vector2> allWaypoints2 = new List<Vector2>();
            allWaypoints2.Add(new Vector2(640, 100));
            allWaypoints2.Add(new Vector2(140, 360));
            allWaypoints2.Add(new Vector2(640, 620));
            allWaypoints2.Add(new Vector2(1140, 360));

            // A 10 by 6 box of bricks entering from x = 1400 at 120 px/s leftward. The two
            // MultiUps below use the same time and velocity, so they travel alongside it.
            Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(
                new Vector2(1400, 180), new Vector2(-120, 0), Screen,
                TimeSpan.FromSeconds(13.5), 0, Color.Yellow), 10, 6));

            PowerUps.Add(new MultiUp(new Vector2(1350, 180), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(13.5), 3));
            PowerUps.Add(new MultiUp(new Vector2(1440, 180), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(13.5), 3));

            // Uses the second list, which visits the points in the order top, left, bottom, right.
            // It spawns from 21 s to 25 s.
            for (int i = 0; i < 5; i++)
            {
                EnemyCircle e = new EnemyCircle(new Vector2(1300, 100), new Vector2(140, 0),
                    Screen, TimeSpan.FromSeconds(21 + i), Random.NextColor());
                e.WaypointSystem = new WaypointSystem(e, allWaypoints2, true);
                Enemies.Add(e);
            }

            Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(
                new Vector2(1400, 540), new Vector2(-120, 0), Screen,
                TimeSpan.FromSeconds(22.5), 0, Color.Yellow), 10, 6));

            PowerUps.Add(new MultiUp(new Vector2(1350, 540), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(22.5), 3));
            PowerUps.Add(new MultiUp(new Vector2(1440, 540), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(22.5), 3));

            PowerUps.Add(new DoubleProjectileRate(new Vector2(1300, 360),
                new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(25)));

            for (int i = 0; i < 7; i++)
            {
                Color col = Random.Next(2) == 0 ? Color.Silver : Color.Gold;
                // Staggers the column. Even i sits at x = 1300 and odd i at x = 1390, with y
                // stepping 90 from 90 to 630. Each circle is silver or gold on a random coin flip.
                Enemies.Add(new EnemyCircle(new Vector2(1300 + 90 * (i % 2), 90 + 90 * i),
                    new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(30), col));
            }

            for (int i = 0; i < 7; i++)
            {
                Color col = Random.Next(2) == 0 ? Color.Silver : Color.Gold;
                // The (i + 1) % 2 offset swaps the stagger from the 30 s wave: even rows now start
                // at 1390 and odd rows at 1300.
                Enemies.Add(new EnemyCircle(new Vector2(1300 + 90 * ((i + 1) % 2), 90 + 90 * i),
                    new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(33), col));
            }

            PowerUps.Add(new HealthPack(new Vector2(1300, 210),
                new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(38), 3));

            // Twelve kamikazes in a column from y = 100 to 430, 30 px apart. Each has a random
            // colour and all appear at 43 s.
            for (int i = 0; i < 12; i++)
                Enemies.Add(new EnemyKamikaze(new Vector2(1300, 100 + 30 * i), Screen, TimeSpan.FromSeconds(43), Random.NextColor()));

            for (int i = 0; i < 7; i++)
            {
                // Even rows (0, 2, 4, 6) each get two hexagons at x = 1300 and 1480. Odd rows get
                // a single circle at 1390 between them, giving eight hexagons and three circles.
                if (i % 2 == 0)
                {
                    Enemies.Add(new EnemyHexagon(new Vector2(1300, 90 + 90 * i), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(47), Color.Purple));
                    Enemies.Add(new EnemyHexagon(new Vector2(1480, 90 + 90 * i), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(47), Color.Purple));
                }
                else
                    Enemies.Add(new EnemyCircle(new Vector2(1390, 90 + 90 * i), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(47), Color.CornflowerBlue));
            }

            Enemies.Add(new EnemyFlower(new Vector2(1300, 420), Vector2.Zero, Screen, TimeSpan.FromSeconds(60), 100, 5, 0.02f, 3));
            Enemies.Add(new EnemyFlower(new Vector2(1300, 420), Vector2.Zero, Screen, TimeSpan.FromSeconds(67), 100, 5, -0.02f, -3));
            Enemies.Add(new EnemyFlower(new Vector2(1300, 420), Vector2.Zero, Screen, TimeSpan.FromSeconds(75), 200, 20, 0.01f, 3));


            //Circle Crazy Train
            List<Vector2> allWaypoints3 = new List<Vector2>();
            allWaypoints3.Add(new Vector2(1100, 360));
            allWaypoints3.Add(new Vector2(900, 80));
            allWaypoints3.Add(new Vector2(700, 640));
            allWaypoints3.Add(new Vector2(500, 80));
            allWaypoints3.Add(new Vector2(300, 640));
            allWaypoints3.Add(new Vector2(150, 360));

            // The same x path as the previous list, with every 80 and 640 swapped, so the two
            // zigzags are vertical mirror images.
            List<Vector2> allWaypoints4 = new List<Vector2>();
            allWaypoints4.Add(new Vector2(1100, 360));
            allWaypoints4.Add(new Vector2(900, 640));
            allWaypoints4.Add(new Vector2(700, 80));
            allWaypoints4.Add(new Vector2(500, 640));
            allWaypoints4.Add(new Vector2(300, 80));
            allWaypoints4.Add(new Vector2(150, 360));

            for (int i = 0; i < 10; i++)
            {
                EnemyCircle e = new EnemyCircle(new Vector2(1300, 360), new Vector2(150, 0), Screen, TimeSpan.FromSeconds(88 + i), Random.NextColor());
                // Alternates the two mirrored zigzags: even i takes the first list and odd i the
                // second, across spawns at 88 to 97 s.
                e.WaypointSystem = i % 2 == 0 ? new WaypointSystem(e, allWaypoints3, true) : new WaypointSystem(e, allWaypoints4, true);
                Enemies.Add(e);
            }
            PowerUps.Add(new IncreasedArmor(new Vector2(1300, 200), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(87)));

            // The direction is +1 or -1 at random, and is drawn again for the second surround.
            int direction = Random.NextDouble() > .5 ? 1 : -1;
            Enemies.Add(new EnemyLegoSurround(150, 5, 100, direction, Color.White, Screen, TimeSpan.FromSeconds(93)));
            direction = Random.NextDouble() > .5 ? 1 : -1;
            Enemies.Add(new EnemyLegoSurround(150, 5, 100, direction, Color.White, Screen, TimeSpan.FromSeconds(96)));

            // Twelve kamikazes released half a second apart, from 103 s to 108.5 s, stepping down
            // from y = 300 to 630.
            for (int i = 0; i < 12; i++)
                Enemies.Add(new EnemyKamikaze(new Vector2(1300, 300 + 30 * i), Screen, TimeSpan.FromSeconds(103 + .5 * i), Color.Cornsilk));

            // Six concentric rings at 108 s, all centred on (1640, 360) and drifting left at 75
            // px/s. They come in pairs of radius 320 and 300, 200 and 180, and 80 and 60.
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1640, 360), new Vector2(-75, 0),
                320, 5, 0, 0, Color.Goldenrod, Screen, TimeSpan.FromSeconds(108)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1640, 360), new Vector2(-75, 0),
                300, 5, 0, 0, Color.Goldenrod, Screen, TimeSpan.FromSeconds(108)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1640, 360), new Vector2(-75, 0),
                200, 5, 0, 0, Color.IndianRed, Screen, TimeSpan.FromSeconds(108)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1640, 360), new Vector2(-75, 0),
                180, 5, 0, 0, Color.IndianRed, Screen, TimeSpan.FromSeconds(108)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1640, 360), new Vector2(-75, 0),
                80, 5, 0, 0, Color.White, Screen, TimeSpan.FromSeconds(108)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1640, 360), new Vector2(-75, 0),
                60, 5, 0, 0, Color.White, Screen, TimeSpan.FromSeconds(108)));

            PowerUps.Add(new MultiUp(new Vector2(1640, 360), new Vector2(-75, 0), Screen, TimeSpan.FromSeconds(108), 5));

            // The angle steps a third of a turn from π/3, giving π/3, π and 5π/3. That places
            // three hexagons on a radius-250 circle around the ring centre.
            for (float a = MathHelper.Pi / 3; a < MathHelper.TwoPi; a += MathHelper.TwoPi / 3)
            {
                Vector2 position = new Vector2(1640 + 250 * (float)Math.Cos(a), 360 + 250 * (float)Math.Sin(a));
                Enemies.Add(new EnemyHexagon(position, new Vector2(-75, 0), Screen, TimeSpan.FromSeconds(108), Color.Turquoise, 2, .75f));
            }

            // Starts at angle 0 instead of π/3, so this radius-130 set sits rotated against the
            // outer hexagons.
            for (float a = 0; a < MathHelper.TwoPi; a += MathHelper.TwoPi / 3)
            {
                Vector2 position = new Vector2(1640 + 130 * (float)Math.Cos(a), 360 + 130 * (float)Math.Sin(a));
                Enemies.Add(new EnemyHexagon(position, new Vector2(-75, 0), Screen, TimeSpan.FromSeconds(108), Color.Violet, 2, .75f));
            }

            PowerUps.Add(new HomingMissiles(new Vector2(1300, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(129)));

            // Crimson circles spawn at 131–137 s and green ones at 136–142 s. The two columns
            // overlap at 136 and 137 s.
            for (int i = 0; i < 7; i++)
                Enemies.Add(new EnemyCircle(new Vector2(1300, 90 + 90 * i),
                    new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(131 + i), Color.Crimson));

            for (int i = 0; i < 7; i++)
                Enemies.Add(new EnemyCircle(new Vector2(1300, 90 + 90 * i),
                    new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(136 + i), Color.ForestGreen));

            PowerUps.Add(new HealthPack(new Vector2(1300, 120), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(141), 3));

            //Boss
            MultiplierToggles.Add(TimeSpan.FromSeconds(151));
            // Spawns at 151 s, the same moment as the multiplier toggle above.
            boss = new EnemyCircleBoss(new Vector2(1350, 360), Screen, TimeSpan.FromSeconds(151));
            Enemies.Add(boss);

            GridSwitchTimes.Add(TimeSpan.Zero);
            // The second grid switch lands at 151 − 3 = 148 s, three seconds before the boss
            // spawns. No LevelDelay term is added here.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(3));
        }
    }
}
