/*
 * Defines the tenth, "impossible" level as a fixed timeline of enemy waves, power-ups and a final
 * boss. CreateLevel fills the inherited Enemies and PowerUps lists, each entry carrying its own
 * spawn time in seconds. It also records a multiplier toggle and the times the grid switches. The
 * boss is kept in a field because Completed reads it, so CreateLevel must run before Completed is
 * queried.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class Level10Impossible : Level
    {
        /// <summary>
        /// Set only in CreateLevel and read by Completed; it is null until CreateLevel has run.
        /// </summary>
        private EnemyFlower boss;

        public override bool Completed
        {
            // The elapsed-time check keeps the level from counting as finished before the boss has
            // spawned at 142 s, whatever its health value is then.
            get { return ElapsedTime > boss.SpawnTime && boss.Health <= 0; }
        }

        #region Creation Methods

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(new StarScreenNew(new Color(50, 255, 100), 80.0, 15, new Color(100, 200, 255, 40)), null);
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen, new Color(30, 10, 30), Color.OrangeRed, Color.Black, Color.PaleGreen, true);
        }

        public override string GetLevelTip()
        {
            return "It's almost the same, only superfast!";
        }

        protected override void CreateLevel()
        {
            // Added to the boss spawn time when the second grid switch is computed below, so
            // changing it moves that switch.
            LevelDelay = TimeSpan.FromSeconds(4);

            #region Phase 0

            Color kamiRed = new Color(255, 50, 100);

            // Three waves one second apart at the same entry point; the fifth CircleSpawn argument
            // shrinks per wave, 60, 50, 40, while each wave also gets a turquoise hexagon.
            for (int i = 0; i < 3; i++)
            {
                Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1400, 360), new Vector2(-150, 0), 100, 0, 60 - 10 * i, 0, Color.Yellow, Screen, TimeSpan.FromSeconds(i)));
                Enemies.Add(new EnemyHexagon(new Vector2(1400, 360), new Vector2(-150, 0), Screen, TimeSpan.FromSeconds(i), Color.Turquoise));
            }
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, 360), new Vector2(0, 0), 650, 25, 100, 0, Color.PaleGreen, Screen, TimeSpan.FromSeconds(4)));
            // For i = 0 and 1 the y coordinate 560 - i * 400 gives two entry rows, 560 and 160,
            // both spawning at 9 s.
            for (int i = 0; i < 2; i++)
            {
                Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1600, 560 - i * 400), new Vector2(-150, 0), 200, 15, 60, 0, Color.White, Screen, TimeSpan.FromSeconds(9)));
                Enemies.Add(new EnemyCircle(new Vector2(1600, 560 - i * 400), new Vector2(-150, 0), Screen, TimeSpan.FromSeconds(9), Color.OrangeRed));
            }

            // The sign flips after each use, giving 1, -1, 1, -1 to the four surrounds spawned at
            // 20, 23, 26 and 29 s.
            int sign = 1;
            for (int i = 0; i < 4; i++)
            {
                Enemies.Add(new EnemyLegoSurround(150, 5, 100, sign, Color.White, Screen, TimeSpan.FromSeconds(20 + 3 * i)));
                sign *= -1;
            }

            // x = 640 + (i - 2) * 100 gives columns 440, 540, 640 and 740; each column gets one
            // circle from above and one from below, at 25 to 28 s.
            for (int i = 0; i < 4; i++)
            {
                Enemies.Add(new EnemyCircle(new Vector2(640 + (i - 2) * 100, -100), new Vector2(0, 100), Screen, TimeSpan.FromSeconds(25 + i), Color.Orchid));
                Enemies.Add(new EnemyCircle(new Vector2(640 + (i - 2) * 100, 820), new Vector2(0, -100), Screen, TimeSpan.FromSeconds(25 + i), Color.Orchid));
            }

            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, -500), new Vector2(0, 200), 300, 5, 0, 0, Color.White, Screen, TimeSpan.FromSeconds(33)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, 1220), new Vector2(0, -200), 300, 5, 0, 0, Color.White, Screen, TimeSpan.FromSeconds(33)));

            PowerUps.Add(new MultiUp(new Vector2(640, -500), new Vector2(0, 200), Screen, TimeSpan.FromSeconds(33), 5));
            PowerUps.Add(new MultiUp(new Vector2(640, 1220), new Vector2(0, -200), Screen, TimeSpan.FromSeconds(33), 5));

            Enemies.Add(new EnemyLegoSurround(400, 5, 100, 0, Color.Orchid, Screen, TimeSpan.FromSeconds(40)));

            // The template kamikaze has a zero position and is passed with 10 and 800 to
            // CircleSpawn, which builds the ring from it.
            Enemies.AddRange(EnemyKamikaze.CircleSpawn(new EnemyKamikaze(Vector2.Zero, Screen, TimeSpan.FromSeconds(45), kamiRed, -3), 10, 800));

            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(-520, 360), new Vector2(100, 0), 300, 10, 0, 0, Color.White, Screen, TimeSpan.FromSeconds(52)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1800, 360), new Vector2(-100, 0), 250, 10, 0, 0, Color.Orchid, Screen, TimeSpan.FromSeconds(52)));

            PowerUps.Add(new DoubleProjectileRate(new Vector2(1800, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(61)));
            
            // Theta is advanced before it is used, so the six hexagons sit at pi/3, 2pi/3 … 2pi
            // around (-520, 360), 200 units out.
            double theta = 0;
            for (int i = 0; i < 6; i++)
            {
                theta += Math.PI / 3;
                Vector2 offset = 200 * new Vector2((float)Math.Cos(theta), (float)Math.Sin(theta));
                Enemies.Add(new EnemyHexagon(new Vector2(-520, 360) + offset, new Vector2(100, 0), Screen, TimeSpan.FromSeconds(52), Color.OrangeRed));
            }

            // Starting at pi/6 and advancing first puts these six at pi/2, 5pi/6 and so on, 100
            // units around (1800, 360).
            theta = Math.PI / 6;
            for (int i = 0; i < 6; i++)
            {
                theta += Math.PI / 3;
                Vector2 offset = 100 * new Vector2((float)Math.Cos(theta), (float)Math.Sin(theta));
                Enemies.Add(new EnemyHexagon(new Vector2(1800, 360) + offset, new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(52), Color.OrangeRed));
            }

            //CircularWaveTable
            for (int i = 0; i < 10; i++)
            {
                theta += 2 * Math.PI / 10;
                // Each yellow circle starts 800 units from the screen centre (640, 360).
                Vector2 offset = 800 * new Vector2((float)Math.Cos(theta), (float)Math.Sin(theta));
                EnemyCircle circle1 = new EnemyCircle(new Vector2(640, 360) + offset, new Vector2(300, 0), Screen, TimeSpan.FromSeconds(73), Color.Yellow);
                Enemies.Add(circle1);

                // The negated, smaller offset puts the single waypoint 200 units from the centre
                // on the opposite side from where the circle starts, so every circle heads across
                // the middle.
                offset = -200 * new Vector2((float)Math.Cos(theta), (float)Math.Sin(theta));
                // The list holds just this one point; the meaning of the false flag is left to
                // WaypointSystem.
                circle1.WaypointSystem = new WaypointSystem(circle1, new List<Vector2>() { new Vector2(640, 360) + offset }, false);
            }

            // Three identical rings one second apart at 75, 76 and 77 s, differing only in colour.
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, 360), new Vector2(0, 0), 800, 120, 50, 0, Color.OrangeRed, Screen, TimeSpan.FromSeconds(75)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, 360), new Vector2(0, 0), 800, 120, 50, 0, Color.White, Screen, TimeSpan.FromSeconds(76)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, 360), new Vector2(0, 0), 800, 120, 50, 0, Color.OrangeRed, Screen, TimeSpan.FromSeconds(77)));

            PowerUps.Add(new DoubleProjectileRate(new Vector2(1300, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(80)));
            PowerUps.Add(new MultiUp(new Vector2(1300, 100), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(78), 2));
            PowerUps.Add(new MultiUp(new Vector2(1300, 500), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(79), 2));

            PowerUps.Add(new MultiUp(new Vector2(300, -100), new Vector2(0, 100), Screen, TimeSpan.FromSeconds(79), 2));
            PowerUps.Add(new MultiUp(new Vector2(700, 820), new Vector2(0, -100), Screen, TimeSpan.FromSeconds(80), 2));

            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(- 300, 360), new Vector2(70, 0), 300, 10, 0, 0, Color.Yellow, Screen, TimeSpan.FromSeconds(90)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(- 300, 360), new Vector2(70, 0), 250, 10, 0, 0, Color.White, Screen, TimeSpan.FromSeconds(90)));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2( -300, 440), new Vector2(70, 0), Screen, TimeSpan.FromSeconds(90), 0, Color.Yellow), 10, 2));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(-400, 260), new Vector2(70, 0), Screen, TimeSpan.FromSeconds(90), 0, Color.Yellow), 2, 2));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(-200, 260), new Vector2(70, 0), Screen, TimeSpan.FromSeconds(90), 0, Color.Yellow), 2, 2));

            for (int i = 0; i < 8; i++)
            {
                // y = 360 + (i - 2) * 200 spans -40 to 1360 in steps of 200, so several of these
                // start above or below the 0 to 720 band used elsewhere.
                Enemies.Add(new EnemyKamikaze(new Vector2(1300, 360 + (i - 2) * 200), Screen, TimeSpan.FromSeconds(96), Color.PaleGreen, 0));
            }

            // Same eight positions as the previous loop, spawned two seconds later at 98 s.
            for (int i = 0; i < 8; i++)
            {
                Enemies.Add(new EnemyKamikaze(new Vector2(1300, 360 + (i - 2) * 200), Screen, TimeSpan.FromSeconds(98), Color.Red, 0));
            }

            PowerUps.Add(new IncreasedSpeed(new Vector2(300, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(110)));
            PowerUps.Add(new DoubleProjectileRate(new Vector2(500, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(116)));

            // Paired streams from opposite sides, one per second from 114 to 121 s: multi-ups at y
            // 178 up to 528 moving left, health packs at y 598 down to 248 moving right.
            for (int i = 0; i < 8; i++)
            {
                PowerUps.Add(new MultiUp(new Vector2(1300, 178 + i * 50), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(114 + i), 2));
                PowerUps.Add(new HealthPack(new Vector2(0, 598 - i * 50), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(114 + i), 1));
            }

            Color truePink = new Color(255, 50, 140);

            // Nested loops schedule pink brick blocks from the top and bottom.
            for (int i = 0; i < 3; i++)
            {
                for(int j = 0; j < 3; j++)
                {
                    for(int k = 0; k < 2; k++)
                    {
                        // Top blocks: x = 200, 600, 1000 and time 114 + 3j + 2k + 3.5i, from 114 s
                        // up to 129 s at i = j = k = 2, 2, 1.
                        EnemyLegoBrick brick = new EnemyLegoBrick(new Vector2(200 + 400 * j, -100), new Vector2(0, 220), Screen, TimeSpan.FromSeconds(114 + 3 * j + 2 * k + 3.5 * i), 0, truePink);
                        Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(brick, 10, 2));
                    }
                    for(int k = 0; k < 2; k++)
                    {
                        // Bottom blocks: x = 200, 500, 800 and time 114 + 4j + 2k + 2.5i, which
                        // also ranges from 114 to 129 s, so both streams overlap throughout.
                        EnemyLegoBrick brick = new EnemyLegoBrick(new Vector2(200 + 300 * j, 820), new Vector2(0, -220), Screen, TimeSpan.FromSeconds(114 + 4 * j + 2 * k + 2.5 * i), 0, truePink);
                        Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(brick, 10, 2));
                    }
                }
            }

            // Recorded at 142 s, the same second the boss spawns.
            MultiplierToggles.Add(TimeSpan.FromSeconds(142));

            // The boss must be created before the grid switch time below, which reads its
            // SpawnTime.
            boss = new EnemyFlower(new Vector2(1300, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(142), 400, 5, 0.01f, -3);
            boss.BossMode = true;
            Enemies.Add(boss);

            // The first switch is at the level start.
            GridSwitchTimes.Add(TimeSpan.Zero);
            // With the boss at 142 s and a 4 s LevelDelay, this evaluates to 142 - 2 + 4 = 144 s.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(2.0) + LevelDelay);

            #endregion
        }

        #endregion
    }
}
