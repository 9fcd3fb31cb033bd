/*
 * Builds a scripted level that ends with a spiral boss. Completed checks the boss, the two Create
 * overrides set the star backdrop and the grid, and CreateLevel queues enemies and pickups, each
 * with its own spawn time. The opening wave depends on the number of logical players. The boss
 * field is assigned near the end of CreateLevel, and both Completed and the second grid switch
 * time depend on it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class Level4Impossible : Level
    {
        /// <summary>
        /// Assigned in CreateLevel, so Completed needs that call to have happened first.
        /// </summary>
        EnemySpiralBoss boss;

        public override bool Completed
        {
            get
            {
                // True only once the elapsed time is past the boss's spawn time and its health is
                // zero or below.
                return ElapsedTime > boss.SpawnTime && boss.Health <= 0;
            }
        }

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(new StarScreenNew(Color.Violet, 75, 12, new Color(Color.White, 30)));
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen, new Color(10, 10, 30), Color.White, new Color(10, 10, 30), new Color(180, 0, 0), true);
        }

        public override String GetLevelTip()
        {
            return "Aim!";
        }

        protected override void CreateLevel()
        {
            // With one player, three pairs of Wheat spirals arrive at 4, 9 and 14s in lanes y 200
            // and 520, six in all; with more players, one pair comes at 4s, then three lanes (y
            // 180, 540, 360) at 9 and 14s, eight in all.
            if (Screen.LogicalPlayers.Length == 1)
            {
                for (int i = 0; i < 3; i++)
                {
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 400), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(4 + 5 * i), Color.Wheat, true, 12, 0.6f));
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 520), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(4 + 5 * i), Color.Wheat, true, 12, 0.6f));
                }
            }
            else
            {
                Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 400), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(4), Color.Wheat, true, 12, 0.6f));
                Enemies.Add(new EnemySpiral(new Vector2(1300, 520), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(4), Color.Wheat, true, 12, 0.6f));

                for (int i = 0; i < 2; i++)
                {
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 420), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(9 + 5 * i), Color.Wheat, true, 12, 0.6f));
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 540), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(9 + 5 * i), Color.Wheat, true, 12, 0.6f));
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 360), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(9 + 5 * i), Color.Wheat, true, 12, 0.6f));
                }
            }

            // An IncreasedArmor at 23s, ahead of the 25s wave, for any player count.
            PowerUps.Add(new IncreasedArmor(new Vector2(1300, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(23)));
            
            // At 25s six WhiteSmoke spirals with flag false arrive: two from the right, and four
            // entering vertically at x 300 and 980, from y -20 moving down and from y 740 moving
            // up.
            Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 400), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false, 10, 0.6f));
            Enemies.Add(new EnemySpiral(new Vector2(1300, 520), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false, 10, 0.6f));

            Enemies.Add(new EnemySpiral(new Vector2(300, -20), new Vector2(0, 80), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false, 10, 0.6f));
            Enemies.Add(new EnemySpiral(new Vector2(980, -20), new Vector2(0, 80), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false, 10, 0.6f));
            Enemies.Add(new EnemySpiral(new Vector2(300, 740), new Vector2(0, -80), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false, 10, 0.6f));
            Enemies.Add(new EnemySpiral(new Vector2(980, 740), new Vector2(0, -80), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false, 10, 0.6f));

            // Two snakes on the centre lane, spawning 2s apart; the 47s one is added before the
            // 45s one.
            Enemies.Add(new EnemySnake(new Vector2(1300, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(47), 12, 1));
            Enemies.Add(new EnemySnake(new Vector2(1300, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(45), 12, 1));

            Enemies.Add(new EnemyFlower(new Vector2(1300, 420), Vector2.Zero, Screen, TimeSpan.FromSeconds(52), 100, 5, .02f, -3));

            // Six block waves every 4s from 59s to 79s with sign 1, -1, 1, ... Each is followed
            // 2.5s later on even i by a spiral pair (61.5, 69.5, 77.5s) and on i 1 and 3 by a
            // MultiUp (65.5, 73.5s); i 5 adds nothing extra.
            int sign = 1;
            for (int i = 0; i < 6; i++)
            {
                EnemyBlock en = new EnemyBlock(Vector2.Zero, new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(59 + 4 * i), sign);
                Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(en, 2, 7, new Vector2(1300, 65), 100));

                sign = -sign;

                if (i % 2 == 0)
                {
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 440), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(61.5 + 4 * i), Color.YellowGreen, true, 8, 0.6f));
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 560), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(61.5 + 4 * i), Color.YellowGreen, true, 8, 0.6f));
                }
                else if (i != 5)
                    PowerUps.Add(new MultiUp(new Vector2(1300, 560), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(61.5 + 4 * i), 5));

            }

            // Starts above the top-right corner at (1350, -50) with velocity (-240, 135), so it
            // drifts down and to the left.
            PowerUps.Add(new HealthPack(new Vector2(1350, -50), new Vector2(-240, 135), Screen, TimeSpan.FromSeconds(85), 5));

            for (int i = 0; i < 2; i++)
            {
                // Paired lanes at 88 and 90s; here, as elsewhere in this level, YellowGreen
                // spirals take flag true and SlateGray ones false.
                Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 350), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(88 + 2 * i), Color.YellowGreen, true, 10, 0.6f));
                Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 130), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(88 + 2 * i), Color.SlateGray, false, 10, 0.6f));
            }

            PowerUps.Add(new HomingMissiles(new Vector2(1300, 600 - 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(94)));

            for (int i = 0; i < 2; i++)
            {
                // At 99 and 101s four lanes at y 140, 280, 440 and 580, with the top two
                // SlateGray/false and the bottom two YellowGreen/true.
                Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 460), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(99 + 2 * i), Color.SlateGray, false, 8, 0.6f));
                Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 320), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(99 + 2 * i), Color.SlateGray, false, 8, 0.6f));
                Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 160), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(99 + 2 * i), Color.YellowGreen, true, 8, 0.6f));
                Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 20), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(99 + 2 * i), Color.YellowGreen, true, 8, 0.6f));
            }

            for (int i = 0; i < 4; i++)
            {
                // Four snakes at 115s at y 210, 310, 410 and 510, two seconds after the single
                // spiral added below at 113s.
                Enemies.Add(new EnemySnake(new Vector2(1300, 600 - 390 + 100 * i), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(115), 10, 1));
            }

            Enemies.Add(new EnemySpiral(new Vector2(1300, 600 - 240), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(113), Color.YellowGreen, true, 12, 0.6f));

            PowerUps.Add(new DoubleDamage(new Vector2(1300, 540), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(127)));
            PowerUps.Add(new IncreasedArmor(new Vector2(1300, 600 - 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(127)));

            // Ten spirals at 130s across x 340 to 940 in steps of 150; each column gets one from
            // the top edge moving down and one from the bottom edge moving up.
            for (int i = 0; i < 5; i++)
            {
                Enemies.Add(new EnemySpiral(new Vector2(340 + 150 * i, -20), new Vector2(0, 70), Screen, TimeSpan.FromSeconds(130), Color.YellowGreen, true, 8, 0.6f));
                Enemies.Add(new EnemySpiral(new Vector2(340 + 150 * i, 740), new Vector2(0, -70), Screen, TimeSpan.FromSeconds(130), Color.SlateGray, false, 8, 0.6f));
            }

            // The multiplier toggle and the boss share the 153s time; the boss enters from x 1350
            // moving left.
            MultiplierToggles.Add(TimeSpan.FromSeconds(153));
            boss = new EnemySpiralBoss(new Vector2(1350, 600 - 240), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(153), Color.Beige, true);
            GridSwitchTimes.Add(TimeSpan.Zero);
            // Switches at 0 and at 150s, three seconds before the boss, with no LevelDelay added;
            // it reads boss.SpawnTime, so the boss must be created first.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(3));
            Enemies.Add(boss);
        }
    }
}
