/*
 * Scripts the tenth level as a timeline of enemy, power-up, multiplier-toggle and grid-switch
 * entries, each with its own spawn time, built by CreateLevel. Waves of brick rings, hexagons,
 * circles, kamikazes and surrounds arrive from the edges over about two and a half minutes, mixed
 * with power-ups, and a flower boss appears at 146 seconds. Completed reads the boss field, so
 * CreateLevel must have run before the level is queried. The level counts as finished once the
 * boss's spawn time has passed and its health is at or below zero.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    class Level10 : Level
    {
        #region properties

        /// <summary>
        /// The boss is kept apart from Enemies so that Completed can watch it; CreateLevel sets it.
        /// </summary>
        private EnemyFlower boss;

        public override bool Completed
        {
            get
            {
                // Both conditions are needed: the boss must have reached its spawn time and then
                // been brought to zero health or below.
                return (ElapsedTime > boss.SpawnTime && boss.Health <= 0);
            }
        }

        #endregion

        #region methods

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(new StarScreenNew(new Color(50, 255, 100),
                80, 15, new Color(100, 200, 255, 40)), null);
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen,
                new Color(30, 10, 30), Color.OrangeRed, Color.Black,
                Color.PaleGreen, false);
        }

        public override string GetLevelTip()
        {
            return "If you can't go around, go inside!";
        }

        /// <summary>
        /// Initializes the level data structure with the level's 
        /// specifications.
        /// </summary>
        protected override void CreateLevel()
        {
            // LevelDelay also shifts the second grid switch at the end of CreateLevel.
            LevelDelay = TimeSpan.FromSeconds(4);
            Color kamikazeColor = new Color(255, 50, 100);

            // yellow brick circle
            for (int k = 0; k < 3; k++)
            {
                // Spawns three waves two seconds apart (0, 2 and 4 s). Each wave is a brick ring
                // plus a turquoise hexagon sharing its start point and velocity, and the ring's
                // fifth argument steps down 60, 50, 40.
                Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1400, 360),
                    new Vector2(-150, 0), 100, 0, 60 - 10 * k,
                    0, Color.Yellow, Screen, TimeSpan.FromSeconds(2 * k)));
                Enemies.Add(new EnemyHexagon(new Vector2(1400, 360),
                    new Vector2(-150, 0), Screen, TimeSpan.FromSeconds(2 * k),
                     Color.Turquoise));
            }

            // A pale green ring anchored at (640, 360) with zero velocity arrives at 6 s.
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, 360),
                new Vector2(0, 0), 650, 25, 60,
                0, Color.PaleGreen, Screen, TimeSpan.FromSeconds(6)));

            // Red circles
            for (int k = 0; k < 2; k++)
            {
                // Adds two rings, each with a red circle, at y 560 and 160 for k = 0 and 1; both
                // are released at 9 s from x 1600.
                Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1600, 560 - k * 400),
                    new Vector2(-150, 0), 200, 15, 60,
                    0, Color.White, Screen, TimeSpan.FromSeconds(9)));
                Enemies.Add(new EnemyCircle(new Vector2(1600, 560 - k * 400),
                    new Vector2(-150, 0), Screen, TimeSpan.FromSeconds(9),
                    Color.OrangeRed));
            }

            // brick surround
            int multiplicator = 1;
            for (int k = 0; k < 2; k++)
            {
                // Two surrounds arrive at 25 s and 30 s, with the multiplicator argument
                // alternating 1 then -1.
                Enemies.Add(new EnemyLegoSurround(150, 5, 100, multiplicator, Color.White,
                    Screen, TimeSpan.FromSeconds(25 + 5 * k)));
                multiplicator = -multiplicator;
            }

            // orchid circles from top and bottom
            for (int k = 0; k < 2; k++)
            {
                // The term k - 2 puts the orchid circles at x 440 and 540. Each one above the
                // screen is paired with one below, at 25 s and 28 s, and the two move toward each
                // other vertically.
                Enemies.Add(new EnemyCircle(new Vector2(640 + (k - 2) * 100, -100),
                    new Vector2(0, 100), Screen, TimeSpan.FromSeconds(25 + 3 * k),
                    Color.Orchid));
                Enemies.Add(new EnemyCircle(new Vector2(640 + (k - 2) * 100, MainGame.TargetResolutionHeight + 100),
                    new Vector2(0, -100), Screen, TimeSpan.FromSeconds(25 + 3 * k),
                     Color.Orchid));
            }
            // The top and bottom rings at 33 s each travel with a MultiUp that shares their start
            // point and velocity.
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, -500),
                new Vector2(0, 100), 300, 5, 0, 0, Color.White, Screen,
                TimeSpan.FromSeconds(33)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, 1220),
                new Vector2(0, -100), 300, 5, 0, 0, Color.White, Screen,
                TimeSpan.FromSeconds(33)));
            PowerUps.Add(new MultiUp(new Vector2(640, -500),
                new Vector2(0, 100), Screen, TimeSpan.FromSeconds(33), 5));
            PowerUps.Add(new MultiUp(new Vector2(640, 1220),
                new Vector2(0, -100), Screen, TimeSpan.FromSeconds(33), 5));

            // big surround 
            Enemies.Add(new EnemyLegoSurround(300, 5, 70, 0, Color.Orchid,
                Screen, TimeSpan.FromSeconds(50)));

            // kamikaze circle
            Enemies.AddRange(EnemyKamikaze.CircleSpawn(new EnemyKamikaze(
                Vector2.Zero, Screen, TimeSpan.FromSeconds(54), kamikazeColor, -3), 10, 800));

            // white and orchid brick circles
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1800, 360),
                new Vector2(-70, 0), 300, 10, 0, 0, Color.White, Screen,
                TimeSpan.FromSeconds(61)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(1800, 360),
                new Vector2(-70, 0), 250, 10, 0, 0, Color.Orchid, Screen,
                TimeSpan.FromSeconds(61)));
            // This power-up travels with the two 61 s rings, starting from the same point at the
            // same speed.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(1800, 360),
                new Vector2(-70, 0), Screen, TimeSpan.FromSeconds(61)));

            // big hexagons
            double angle = 0;
            for (int k = 0; k < 6; k++)
            {
                // Places six hexagons at 60-degree steps starting from pi/3, at radius 200 around
                // (1800, 360); for example, k = 0 gives about (1900, 533).
                angle += Math.PI / 3;
                Vector2 pos = 200 * new Vector2((float)Math.Cos(angle),
                    (float)Math.Sin(angle)) + new Vector2(1800, 360);
                Enemies.Add(new EnemyHexagon(pos, new Vector2(-70, 0), Screen,
                    TimeSpan.FromSeconds(61), Color.OrangeRed));
            }
            // The inner ring starts half a step further on, so its six hexagons at radius 100 sit
            // at pi/2, 5pi/6 and so on, 30 degrees off the outer ring.
            angle = Math.PI / 3 / 2;
            for (int k = 0; k < 6; k++)
            {
                angle += Math.PI / 3;
                Vector2 pos = 100 * new Vector2((float)Math.Cos(angle),
                    (float)Math.Sin(angle)) + new Vector2(1800, 360);
                Enemies.Add(new EnemyHexagon(pos, new Vector2(-70, 0), Screen,
                    TimeSpan.FromSeconds(61), Color.OrangeRed));
            }

            // red and white bricks circle
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, 360),
                new Vector2(0, 0), 800, 120, 50, 0, Color.OrangeRed,
                Screen, TimeSpan.FromSeconds(75)));
            // Three identical rings arrive one second apart, at 75, 76 and 77 s, colored red,
            // white, red.
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, 360),
                new Vector2(0, 0), 800, 120, 50, 0, Color.White,
                Screen, TimeSpan.FromSeconds(76)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(640, 360),
                new Vector2(0, 0), 800, 120, 50, 0, Color.OrangeRed,
                Screen, TimeSpan.FromSeconds(77)));
            // Power-ups at 78 to 80 s follow the ring sequence in from the right, top and bottom.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(1300, 360),
                new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(80)));
            PowerUps.Add(new MultiUp(new Vector2(1300, 100),
                new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(78), 2));
            PowerUps.Add(new MultiUp(new Vector2(1300, 500),
                new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(79), 2));
            PowerUps.Add(new MultiUp(new Vector2(300, -100),
                new Vector2(0, 100), Screen, TimeSpan.FromSeconds(79), 2));
            PowerUps.Add(new MultiUp(new Vector2(700, MainGame.TargetResolutionHeight + 100),
                new Vector2(0, -100), Screen, TimeSpan.FromSeconds(80), 2));

            // yellow brick circles (reversed)
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(-300, 360),
                new Vector2(70, 0), 300, 10, 0, 0, Color.Yellow, Screen,
                TimeSpan.FromSeconds(93)));
            Enemies.AddRange(EnemyLegoBrick.CircleSpawn(new Vector2(-300, 360),
                new Vector2(70, 0), 250, 10, 0, 0, Color.White, Screen,
                TimeSpan.FromSeconds(93)));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(
                new Vector2(-300, 440), new Vector2(70, 0),
                Screen, TimeSpan.FromSeconds(93), 0, Color.Yellow), 10, 2));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(
                new Vector2(-400, 260), new Vector2(70, 0),
                Screen, TimeSpan.FromSeconds(93), 0, Color.Yellow), 2, 2));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(
                new Vector2(-200, 260), new Vector2(70, 0),
                Screen, TimeSpan.FromSeconds(93), 0, Color.Yellow), 2, 2));

            // kamikaze line (reversed)
            for (int k = 0; k < 5; k++)
            {
                // Five kamikazes sit at y -40, 160, 360, 560 and 760, from (k - 2) * 200. A red
                // line of the same shape follows at 102 s.
                Enemies.Add(new EnemyKamikaze(new Vector2(1300, 360 + (k - 2) * 200),
                    Screen, TimeSpan.FromSeconds(99), Color.PaleGreen, 0));
            }
            for (int k = 0; k < 5; k++)
            {
                Enemies.Add(new EnemyKamikaze(new Vector2(1300, 360 + (k - 2) * 200),
                    Screen, TimeSpan.FromSeconds(102), Color.Red, 0));
            }

            // various powerups
            PowerUps.Add(new IncreasedSpeed(new Vector2(300, 360),
                new Vector2(0, 0), Screen, TimeSpan.FromSeconds(114)));
            PowerUps.Add(new DoubleProjectileRate(new Vector2(500, 360),
                new Vector2(0, 0), Screen, TimeSpan.FromSeconds(120)));

            // multi-ups and health-packs
            for (int k = 0; k < 8; k++)
            {
                // One pair spawns each second from 117 s to 124 s. MultiUps move left at y 178 up
                // to 528 while HealthPacks move right at y 598 down to 248, so the two columns
                // cross.
                PowerUps.Add(new MultiUp(new Vector2(1300, 178 + k * 50),
                    new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(117 + k), 2));
                PowerUps.Add(new HealthPack(new Vector2(0, 598 - k * 50),
                    new Vector2(100, 0), Screen, TimeSpan.FromSeconds(117 + k), 1));
            }

            // wave rects moving to middle
            for (int k = 0; k < 3; k++)
            {
                for (int k2 = 0; k2 < 3; k2++)
                {
                    for (int k3 = 0; k3 < 2; k3++)
                    {
                        // The top waves drop from x 200, 600 and 1000 at 117 + 3*k2 + 2*k3 + 3.5*k
                        // seconds; the last one, with k = 2, k2 = 2 and k3 = 1, starts at 132 s.
                        Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(
                            new Vector2(200 + k2 * 400, -100), new Vector2(0, 200),
                            Screen, TimeSpan.FromSeconds(117 + 3 * k2 + 2 * k3 + 3.5 * k),
                            0, new Color(255, 50, 140)), 10, 2));
                    }
                    for (int k3 = 0; k3 < 2; k3++)
                    {
                        // The bottom waves rise from x 200, 500 and 800 on a slower schedule, 117
                        // + 4*k2 + 2*k3 + 4.5*k seconds, ending at 136 s.
                        Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(
                            new Vector2(200 + k2 * 300, MainGame.TargetResolutionHeight + 100), new Vector2(0, -200),
                            Screen, TimeSpan.FromSeconds(117 + 4 * k2 + 2 * k3 + 4.5 * k),
                            0, new Color(255, 50, 140)), 10, 2));
                    }
                }
            }

            // multiplier toggle
            MultiplierToggles.Add(TimeSpan.FromSeconds(146));

            // The boss spawns at 146 s, the same moment as the multiplier toggle above.
            boss = new EnemyFlower(new Vector2(1300, 360), Vector2.Zero,
                Screen, TimeSpan.FromSeconds(146), 400, 5, 0.01f, -3);
            boss.BossMode = true;

            Enemies.Add(boss);
            GridSwitchTimes.Add(TimeSpan.Zero);
            // The grid switches at level start and again at the boss spawn time minus 2 s plus
            // LevelDelay, that is 146 - 2 + 4 = 148 s.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(2) +
                LevelDelay);
        }

        #endregion
    }
}
