/*
 * Builds a scripted level that ends with a snake boss. Completed tests the boss, the two Create
 * overrides set up the star backdrop and the grid, and CreateLevel fills the inherited Enemies,
 * PowerUps, Magnets, MultiplierToggles and GridSwitchTimes lists with timed entries. Each entry
 * carries its own TimeSpan, so the order of the Add calls does not define the schedule. The boss
 * field is assigned only inside CreateLevel and is read by Completed and by the last grid switch
 * time, so CreateLevel must run before Completed is queried. A few pickups depend on the number of
 * logical players.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class Level3Impossible : Level
    {
        /// <summary>
        /// Assigned near the end of CreateLevel and null until then.
        /// </summary>
        private EnemySnakeBoss boss;

        public override bool Completed
        {
            get
            {
                // Both tests must hold, so the level cannot complete before the boss's spawn time
                // has passed, and only then does the boss's health, at zero or below, end it.
                return ElapsedTime > boss.SpawnTime && boss.Health <= 0;
            }
        }

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(new StarScreenNew(new Color(255, 70, 150), 100, 12, new Color(255, 70, 150, 40)));
        }


        protected override void CreateRectangleGrid()
        {
            RectangleGridNew rectGrid = new RectangleGridNew(Screen, new Color(30, 0, 20), Color.Turquoise, Color.Black, new Color(80, 100, 40), true);
            rectGrid.usingMag = true;
            Screen.RectangleGridNew = rectGrid;
        }

        public override String GetLevelTip()
        {
            return "Get a tactic!";
        }

        protected override void CreateLevel()
        {
            // This two-second delay is added to the grid switch times at the end of this method,
            // but not to any spawn time here.
            LevelDelay = TimeSpan.FromSeconds(2);

            // Reused for several alternating patterns below and reset to 3 and -3 before later
            // loops.
            int sign = 1;

            #region wave 1 *
            // Kamikaze rings built from prototypes placed at Vector2.Zero: this one spawns at 2s
            // with last argument 3, the one below at 15s with -3 and a count argument of 22
            // instead of 18.
            EnemyKamikaze prototypeKamikaze1 = new EnemyKamikaze(Vector2.Zero, Screen, TimeSpan.FromSeconds(2), Color.White, 3);
            Enemies.AddRange(EnemyKamikaze.CircleSpawn(prototypeKamikaze1, 18, 800));
            Enemies.Add(new EnemyLegoSurround(150, 5, 100, -1, Color.White, Screen, TimeSpan.FromSeconds(13)));

            EnemyKamikaze prototypeKamikaze2 = new EnemyKamikaze(Vector2.Zero, Screen, TimeSpan.FromSeconds(15), Color.White, -3);
            Enemies.AddRange(EnemyKamikaze.CircleSpawn(prototypeKamikaze2, 22, 800));

            HealthPack hPack = new HealthPack(new Vector2(1300, 360), new Vector2(-300, 0), Screen, TimeSpan.FromSeconds(30), 3);
            PowerUps.Add(hPack);

            // Two MultiUps at 41s, mirrored 140 above and below y 360 (y 500 and 220).
            MultiUp multiUp1 = new MultiUp(new Vector2(1375, 360 + 140), new Vector2(-140, 0), Screen, TimeSpan.FromSeconds(41), 5);
            MultiUp multiUp2 = new MultiUp(new Vector2(1375, 360 - 140), new Vector2(-140, 0), Screen, TimeSpan.FromSeconds(41), 5);

            PowerUps.Add(multiUp1);
            PowerUps.Add(multiUp2);

            // Five rounds 4 seconds apart, each putting red circles at y 620 and 470 (35, 39, ...
            // 51s) and, two seconds later, a block formation (37, 41, ... 53s) whose sign flips
            // each round: 1, -1, 1, -1, 1.
            for (int j = 0; j < 5; j++)
            {
                for (int i = 0; i < 2; i++)
                {
                    EnemyCircle ec = new EnemyCircle(new Vector2(1350, 620 - 150 * i), new Vector2(-140, 0), Screen, TimeSpan.FromSeconds(35 + 4 * j), new Color(255, 0, 50));
                    Enemies.Add(ec);
                }

                EnemyBlock en = new EnemyBlock(Vector2.Zero, new Vector2(-140, 0), Screen, TimeSpan.FromSeconds(37 + 4 * j), sign);
                Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(en, 2, 7, new Vector2(1300, 65), 100));
                sign = -sign;
            }

            // Uses the same five time slots as the loop above, with teal circles at y 100 and 250,
            // so each round has circles near both the top and the bottom.
            for (int j = 0; j < 5; j++)
            {
                for (int i = 0; i < 2; i++)
                {
                    EnemyCircle ec = new EnemyCircle(new Vector2(1350, 600 + 150 * i - 500), new Vector2(-140, 0), Screen, TimeSpan.FromSeconds(35 + 4 * j), new Color(50, 255, 200));
                    Enemies.Add(ec);
                }
            }

            //AddChallengeUpgrades
            MultiUp multiUp3 = new MultiUp(new Vector2(1300, 100), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(66), 5);
            MultiUp multiUp4 = new MultiUp(new Vector2(1300, 600 - 200), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(70), 5);
            MultiUp multiUp5 = new MultiUp(new Vector2(1300, 600 - 300), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(80), 5);
            MultiUp multiUp6 = new MultiUp(new Vector2(1300, 600 - 100), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(86), 5);
            MultiUp multiUp7 = new MultiUp(new Vector2(1300, 600 - 100), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(113), 5);
            MultiUp multiUp8 = new MultiUp(new Vector2(1300, 200), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(120), 5);
            // Six MultiUps at 66, 70, 80, 86, 113 and 120s; multiUp6 and multiUp7 share the y 500
            // position and differ only in time.
            PowerUps.Add(multiUp3);
            PowerUps.Add(multiUp4);
            PowerUps.Add(multiUp5);
            PowerUps.Add(multiUp6);
            PowerUps.Add(multiUp7);
            PowerUps.Add(multiUp8);

            // Restarted at 3 so the five snakes at 70, 73, 76, 79 and 82s get last arguments 3,
            // -3, 3, -3, 3.
            sign = 3;
            for (int i = 0; i < 5; i++)
            {
                EnemySnake es = new EnemySnake(new Vector2(1300, 600 - 100), Vector2.Zero, Screen, TimeSpan.FromSeconds(70 + 3 * i), 8, sign);
                Enemies.Add(es);
                sign *= -1;
            }


            for (int i = 0; i < 5; i++)
            {
                // All five slow white circles arrive together at 86s, at y 160, 260, 360, 460 and
                // 560.
                EnemyCircle ec = new EnemyCircle(new Vector2(1350, 360 + (i - 2) * 100), new Vector2(-60, 0), Screen, TimeSpan.FromSeconds(86), new Color(255, 255, 255));
                Enemies.Add(ec);
            }

            // One kamikaze per second from 90s to 119s, stepping 20 units each time: y 0, 20, ...
            // 580, with last argument 0.
            for (int i = 0; i < 30; i++)
            {
                EnemyKamikaze kamikaze = new EnemyKamikaze(new Vector2(1300, 20 * i), Screen, TimeSpan.FromSeconds(90 + i), Color.White, 0);
                Enemies.Add(kamikaze);
            }

            // Top row of ten magnets at y 150, one every 6s from 64s to 118s with sign -3; from
            // the sixth one on (i > 4, 94s onward), each also brings a RectangleSpawnTop brick
            // group at the same place and time.
            sign = -3;
            for (int i = 0; i < 10; i++)
            {
                Magnet mag = new Magnet(new Vector2(1300, 600 - 450), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(64 + 6 * i), sign, Color.White);
                Magnets.Add(mag);

                if (i > 4)
                {
                    Enemies.AddRange(EnemyLegoBrick.RectangleSpawnTop(new EnemyLegoBrick(new Vector2(1300, 600 - 450), new Vector2(-120, 0), Screen,
                        TimeSpan.FromSeconds(64 + 6 * i), 0, Color.White), 1, 20));
                }
            }

            // Flipped to 3 for the bottom row at y 570, offset by 3s (67s to 121s), so magnets
            // alternate between top and bottom every 3s; its bricks start at 97s.
            sign = -sign;
            for (int i = 0; i < 10; i++)
            {
                Magnet mag = new Magnet(new Vector2(1300, 570), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(67 + 6 * i), sign, Color.White);
                Magnets.Add(mag);

                if (i > 4)
                {
                    Enemies.AddRange(EnemyLegoBrick.RectangleSpawnBottom(new EnemyLegoBrick(new Vector2(1300, 570), new Vector2(-120, 0), Screen,
                        TimeSpan.FromSeconds(67 + 6 * i), 0, Color.White), 1, 20));
                }
            }

            DoubleProjectileRate doubleRate1 = new DoubleProjectileRate(new Vector2(1300, 100), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(130));
            PowerUps.Add(doubleRate1);

            // Ten snakes one second apart from 130s, at y 100 to 550 in steps of 50, right after
            // the first DoubleProjectileRate.
            for (int i = 0; i < 10; i++)
            {
                EnemySnake es = new EnemySnake(new Vector2(1300, 100 + 50 * i), Vector2.Zero, Screen, TimeSpan.FromSeconds(130 + i), 10, 3);
                Enemies.Add(es);
            }

            DoubleProjectileRate doubleRate2 = new DoubleProjectileRate(new Vector2(1300, 600 - 100), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(144));
            PowerUps.Add(doubleRate2);

            if(Screen.LogicalPlayers.Length > 1)
                PowerUps.Add(new IncreasedArmor(new Vector2(640, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(144)));

            // Twenty snakes all at 144s, at y 0 to 760 in steps of 40, together with the second
            // DoubleProjectileRate.
            for (int i = 0; i < 20; i++)
            {
                EnemySnake es = new EnemySnake(new Vector2(1300, 40 * i), Vector2.Zero, Screen, TimeSpan.FromSeconds(144), 10, -3);
                Enemies.Add(es);
            }

            //health pack here
            if (Screen.LogicalPlayers.Length > 1)
            {
                // The 150s health pack differs by player count only in its last argument: 5 with
                // several players, 8 with one.
                HealthPack hPack2 = new HealthPack(new Vector2(1300, 600 - 240), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(150), 5);
                PowerUps.Add(hPack2);
            }
            else
            {
                HealthPack hPack2 = new HealthPack(new Vector2(1300, 600 - 240), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(150), 8);
                PowerUps.Add(hPack2);
            }

            // Eight columns of seven hexagons, 6s apart from 155s to 197s; each column spans y 210
            // to 510 in steps of 50 around 360.
            for (int j = 0; j < 8; j++)
            {
                for (int i = 0; i < 7; i++)
                {
                    EnemyHexagon eh = new EnemyHexagon(new Vector2(1350, 360 + (i - 3) * 50), new Vector2(-60, 0), Screen, TimeSpan.FromSeconds(155 + 6 * j), new Color(200, 255, 50));
                    Enemies.Add(eh);
                }
            }

            //doubledmg
            for (int i = 0; i < 4; i++)
            {
                // DoubleDamage pickups at 157, 169, 181 and 193s, all at y 360.
                DoubleDamage dd = new DoubleDamage(new Vector2(1350, 600 - 240), new Vector2(-60, 0), Screen, TimeSpan.FromSeconds(157 + 12 * i));
                PowerUps.Add(dd);
            }

            //middle wave
            for (int i = 0; i < 3; i++)
            {
				// Three purple circles per lane, one second apart (195, 196, 197s), in lanes at y
				// 132 and 588.
				EnemyCircle ec = new EnemyCircle(new Vector2(1350, 600 - 468), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(195 + i), new Color(200, 100, 255));
                Enemies.Add(ec);
            }

            for (int i = 0; i < 3; i++)
            {
                EnemyCircle ec = new EnemyCircle(new Vector2(1350, 588), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(195 + i), new Color(200, 100, 255));
                Enemies.Add(ec);
            }

            //doublerates
            for (int i = 0; i < 10; i++)
            {
                // Ten pickups every 10s from 210s to 300s, so they keep arriving after the boss
                // spawns at 214s.
                DoubleProjectileRate dpr = new DoubleProjectileRate(new Vector2(1300, 360), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(210 + 10 * i));
                PowerUps.Add(dpr);
            }

            MultiplierToggles.Add(TimeSpan.FromSeconds(214));
            boss = new EnemySnakeBoss(Screen, TimeSpan.FromSeconds(214));
            Enemies.Add(boss);

            // Switch times are 0, 65s, 132s and 214s (boss spawn 214 minus 2 plus the 2s
            // LevelDelay); the last reads boss.SpawnTime, so it must follow the assignment above.
            GridSwitchTimes.Add(TimeSpan.Zero);
            GridSwitchTimes.Add(TimeSpan.FromSeconds(63) + LevelDelay);
            GridSwitchTimes.Add(TimeSpan.FromSeconds(130) + LevelDelay);
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(2) + LevelDelay);
            #endregion x*
        }
    }
}
