/*
 * Scripts level 4 as a timeline of spawn times for spiral enemies, snakes, a flower, block
 * formations and power-ups, ending with a spiral boss at 146 s. Several waves have a larger
 * variant when there is more than one logical player. The level counts as complete once its time
 * has passed the boss's spawn time and the boss's health is zero or below. Grid switches are
 * scheduled at the start and 3 s before the boss appears.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class Level4 : Level
    {
        EnemySpiralBoss boss;

        public override bool Completed
        {
            get
            {
                // boss is set only in CreateLevel, so that must run before this is read. The time
                // check keeps the boss's health from counting before the boss has spawned.
                return ElapsedTime > boss.SpawnTime && boss.Health <= 0;
            }
        }

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(new StarScreenNew(Color.Violet, 75.0, 12, new Color(Color.White, 30)));
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen, new Color(10, 10, 30), Color.White, new Color(10, 10, 30), new Color(180, 0, 0), false);
        }

        public override string GetLevelTip()
        {
            return "Use the magnetism to avoid the bursts.";
        }

        protected override void CreateLevel()
        {
            // Solo: three waves of two spirals (top and bottom) at 4, 9 and 14 s, six in all.
            // Otherwise: one pair at 4 s, then waves of three at 9 and 14 s, eight in all.
            if (Screen.LogicalPlayers.Length == 1)
            {
                for (int i = 0; i < 3; i++)
                {
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 200), new Vector2( -80, 0), Screen, TimeSpan.FromSeconds(4+5*i), Color.Wheat, true));
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 520), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(4 + 5 * i), Color.Wheat, true));
                }
            }
            else
            {

                Enemies.Add(new EnemySpiral(new Vector2(1300, 200), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(4), Color.Wheat, true));
                Enemies.Add(new EnemySpiral(new Vector2(1300, 520), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(4), Color.Wheat, true));

                for (int i = 0; i < 2; i++)
                {
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 180), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(9 + 5 * i), Color.Wheat, true));
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 540), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(9 + 5 * i), Color.Wheat, true));
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 360), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(9 + 5 * i), Color.Wheat, true));
                }
            }

            PowerUps.Add(new IncreasedArmor(new Vector2(1300, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(23)));

            // The 25 s wave closes in from three sides: two spirals from the right, two from the
            // top moving down, and two from the bottom moving up.
            Enemies.Add(new EnemySpiral(new Vector2(1300, 200), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false));
            Enemies.Add(new EnemySpiral(new Vector2(1300, 520), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false));
            Enemies.Add(new EnemySpiral(new Vector2(300, -20), new Vector2(0, 80), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false));
            Enemies.Add(new EnemySpiral(new Vector2(980, -20), new Vector2(0, 80), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false));
            Enemies.Add(new EnemySpiral(new Vector2(300, 740), new Vector2(0, -80), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false));
            Enemies.Add(new EnemySpiral(new Vector2(980, 740), new Vector2(0, -80), Screen, TimeSpan.FromSeconds(25), Color.WhiteSmoke, false));

            // The snakes are listed out of time order: the 47 s one comes before the 45 s one.
            Enemies.Add(new EnemySnake(new Vector2(1300, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(47), 10, 1));
            Enemies.Add(new EnemySnake(new Vector2(1300, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(45), 10, 1));

            Enemies.Add(new EnemyFlower(new Vector2(1300, 420), Vector2.Zero, Screen, TimeSpan.FromSeconds(52), 100, 5, 0.02f, -3));
            int dir = 1;
            // Six block formations arrive every 4 s from 59 s (59, 63, …, 79). Their dir flips
            // between 1 and -1 each time. Each formation's parent is passed to
            // EnemyBlockSpawnRectangle, whose result is added to Enemies.
            for (int i = 0; i < 6; i++)
            {
                EnemyBlock parent = new EnemyBlock(Vector2.Zero, new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(59 + 4 * i), dir);
                Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(parent, 2, 7, new Vector2(1300, 65), 100));
                dir = -dir;
                // Between blocks, i = 0, 2 and 4 add a spiral at 61.5, 69.5 and 77.5 s, i = 1 and
                // 3 add a MultiUp at 65.5 and 73.5 s, and i = 5 adds nothing.
                if (i % 2 == 0)
                {
                    Enemies.Add(new EnemySpiral(new Vector2(1300, 160), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(61.5 + 4 * i), Color.YellowGreen, true));
                }
                else if (i != 5)
                {
                    PowerUps.Add(new MultiUp(new Vector2(1300, 560), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(61.5 + 4 * i), 5));
                }
            }

            // Enters from past the top-right corner and moves diagonally down-left.
            PowerUps.Add(new HealthPack(new Vector2(1350, -50), new Vector2(-240, 135), Screen, TimeSpan.FromSeconds(85), 5));

            for (int ii = 0; ii < 2; ii++)
            {
                Enemies.Add(new EnemySpiral(new Vector2(1300, 250), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(88 + 2 * ii), Color.YellowGreen, true));
                Enemies.Add(new EnemySpiral(new Vector2(1300, 470), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(88 + 2 * ii), Color.SlateGray, false));
            }

            PowerUps.Add(new HomingMissiles(new Vector2(1300, 240), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(93)));

            for (int ii = 0; ii < 2; ii++)
            {
                Enemies.Add(new EnemySpiral(new Vector2(1300, 140), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(98 + 2 * ii), Color.SlateGray, false));
                Enemies.Add(new EnemySpiral(new Vector2(1300, 280), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(98 + 2 * ii), Color.SlateGray, false));
                Enemies.Add(new EnemySpiral(new Vector2(1300, 440), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(98 + 2 * ii), Color.YellowGreen, true));
                Enemies.Add(new EnemySpiral(new Vector2(1300, 580), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(98 + 2 * ii), Color.YellowGreen, true));
            }

            // Four snakes at y = 210, 310, 410 and 510 at 113 s, with one spiral 2 s earlier in
            // the middle lane.
            for (int i = 0; i < 4; i++)
            {
                Enemies.Add(new EnemySnake(new Vector2(1300, 210 + 100 * i), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(113), 10, 1));
            }
            Enemies.Add(new EnemySpiral(new Vector2(1300, 360), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(111), Color.YellowGreen, true));

            PowerUps.Add(new DoubleDamage(new Vector2(1300, 540), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(122)));

            // At 126 s spirals come from the top and bottom edges at once. Solo uses 5 columns, x
            // = 340 to 940 in steps of 150 (10 spirals). Otherwise 6 columns, x = 290 to 990 in
            // steps of 140 (12 spirals).
            if (Screen.LogicalPlayers.Length == 1)
            {
                for (int i = 0; i < 5; i++)
                {
                    Enemies.Add(new EnemySpiral(new Vector2(340 + 150 * i, -20), new Vector2(0, 70), Screen, TimeSpan.FromSeconds(126), Color.YellowGreen, true));
                    Enemies.Add(new EnemySpiral(new Vector2(340 + 150 * i, 740), new Vector2(0, -70), Screen, TimeSpan.FromSeconds(126), Color.SlateGray, false));
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    Enemies.Add(new EnemySpiral(new Vector2(290 + 140 * i, -20), new Vector2(0, 70), Screen, TimeSpan.FromSeconds(126), Color.YellowGreen, true));
                    Enemies.Add(new EnemySpiral(new Vector2(290 + 140 * i, 740), new Vector2(0, -70), Screen, TimeSpan.FromSeconds(126), Color.SlateGray, false));
                }
            }
            MultiplierToggles.Add(TimeSpan.FromSeconds(146));
            boss = new EnemySpiralBoss(new Vector2(1350, 360), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(146), Color.Beige, false);
            Enemies.Add(boss);
            GridSwitchTimes.Add(TimeSpan.Zero);
            // Example: with the boss spawning at 146 s, this switch lands at 143 s.
            GridSwitchTimes.Add(boss.SpawnTime-TimeSpan.FromSeconds(3));
        }
    }
}
