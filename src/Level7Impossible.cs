/*
 * Builds the timeline for an impossible-difficulty level as a list of enemies and power-ups, each
 * with its own spawn time. The timeline runs from hexagon waves at 4 s, through snakes, block
 * walls, kamikazes and a flower, to a hexagon boss at 127 s. The level counts as completed once
 * that boss has spawned and its health reaches zero. Player count changes the first snake's length
 * and adds one late health pack for a single player. Grid switch times and a score multiplier
 * toggle are also registered against the same clock.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;


namespace MagneticWars
{
    class Level7Impossible : Level
    {
        /// <summary>
        /// Kept so Completed can check it. It is set only in CreateLevel, so that must run before
        /// Completed is read.
        /// </summary>
        EnemyHexagonBoss boss;

        public override bool Completed
        {
            get
            {
                // The time check comes first, so the boss's health is not consulted before its
                // spawn time has passed.
                return ElapsedTime > boss.SpawnTime && boss.Health <= 0;
            }
        }

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(new StarScreenNew(Color.Turquoise, 120, 12,
                new Color((byte) 0, (byte) 0, (byte) 255, (byte) 35)), null);
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen,
                new Color((byte) 20, (byte) 30, (byte) 25), new Color((byte) 150, (byte) 255, (byte) 200),
                new Color((byte) 10, (byte) 15, (byte) 12), Color.ForestGreen, true);
        }

        public override string GetLevelTip()
        {
            return "Just shoot more!";
        }

        protected override void CreateLevel()
        {
            // At 4 s, four hexagons enter from the right at y = 180, 300, 420 and 540, moving left
            // at 75.
            for (int z = 0; z < 4; z++)
            {
                Enemies.Add(new EnemyHexagon(new Vector2(1330, 180 + 120*z), new Vector2(-75, 0), Screen,
                                             TimeSpan.FromSeconds(4), Color.Linen, 6f, 2.0f));
            }
            // At 6 s, three hexagons at y = 240, 360 and 480 fill the gaps between the rows of the
            // first wave.
            for (int z = 0; z < 3; z++)
            {
                Enemies.Add(new EnemyHexagon(new Vector2(1330, 240 + 120*z), new Vector2(-75, 0), Screen,
                                             TimeSpan.FromSeconds(6), Color.MediumAquamarine, 6f, 2.0f));
            }
            // At 8 s the 4 s wave repeats.
            for (int z = 0; z < 4; z++)
            {
                Enemies.Add(new EnemyHexagon(new Vector2(1330, 180 + 120*z), new Vector2(-75, 0), Screen,
                                             TimeSpan.FromSeconds(8), Color.Linen, 6f, 2.0f));
            }
            // The two power-ups enter from the top and bottom at the same x and move vertically
            // toward each other.
            PowerUps.Add(new DoubleDamage(new Vector2(700, -50), new Vector2(0f, 80f), Screen, TimeSpan.FromSeconds(13)));
            PowerUps.Add(new DoubleProjectileRate(new Vector2(700, 770), new Vector2(0, -80), Screen,
                                                  TimeSpan.FromSeconds(13)));
            // The snake's charge sign is picked at random, so either polarity can appear.
            float charge = (Random.NextDouble() > 0.5) ? -3 : 3;
            // A longer snake is used when there are two logical players.
            int snakeLength = (Screen.LogicalPlayers.Length == 2) ? 30 : 15;
            Enemies.Add(new EnemySnake(new Vector2(-50, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(18), snakeLength, charge));
            // At 15 s, a 3x3 block at the top starts at y = 120 and steps down. Columns are spaced
            // by TileWidth, so they reach the screen one after another.
            for (int z = 0; z < 3; z++)
            {
                for (int w = 0; w < 3; w++)
                {
                    Enemies.Add(new EnemyHexagon(new Vector2(1330 + MainGame.TileWidth*z, 120 + MainGame.TileHeight*w), new Vector2(-75, 0), Screen,
                                                 TimeSpan.FromSeconds(15), Color.MediumSpringGreen, 6f, 2.0f));
                }
            }
            // The bottom 3x3 block mirrors it, starting at y = 600 and stepping up.
            for (int z = 0; z < 3; z++)
            {
                for (int w = 0; w < 3; w++)
                {
                    Enemies.Add(new EnemyHexagon(new Vector2(1330 + MainGame.TileWidth*z, 600 - MainGame.TileHeight*w), new Vector2(-75, 0), Screen,
                                                 TimeSpan.FromSeconds(15), Color.MintCream, 6f, 2.0f));
                }
            }
            // At 19 s both blocks repeat with their colours swapped.
            for (int z = 0; z < 3; z++)
            {
                for (int w = 0; w < 3; w++)
                {
                    Enemies.Add(new EnemyHexagon(new Vector2(1330 + MainGame.TileWidth*z, 120 + MainGame.TileHeight*w), new Vector2(-75, 0), Screen,
                                                 TimeSpan.FromSeconds(19), Color.MintCream, 6f, 2.0f));
                }
            }
            for (int z = 0; z < 3; z++)
            {
                for (int w = 0; w < 3; w++)
                {
                    Enemies.Add(new EnemyHexagon(new Vector2(1330 + MainGame.TileWidth*z, 600 - MainGame.TileHeight*w), new Vector2(-75, 0), Screen,
                                                 TimeSpan.FromSeconds(19), Color.MediumSpringGreen, 6f, 2.0f));
                }
            }

            // The block walls alternate charge, starting at +1.
            charge = 1;
            // Six walls come at 26, 30, ..., 46 s. Each is followed 2.5 s later by two hexagons,
            // and a MultiUp on the opposite side.
            for (int z = 0; z < 6; z++)
            {
                var block = new EnemyBlock(Vector2.Zero, new Vector2(-120, 0), Screen,
                                           TimeSpan.FromSeconds(26 + (4*z)), charge);
                Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(block, 2, 7, new Vector2(1300, 65), 100));
                charge = -charge;
                // For z = 0, 2 and 4, the hexagons come at y = 160 and 260 with the MultiUp at
                // 560. For z = 1 and 3 the sides are swapped. The last wall, z = 5, gets no
                // follow-up.
                if (z%2 == 0)
                {
                    Enemies.Add(new EnemyHexagon(new Vector2(1300, 160), new Vector2(-120, 0), Screen,
                                                 TimeSpan.FromSeconds(28.5 + (4 * z)), Color.YellowGreen, 6f, 2.0f));
                    Enemies.Add(new EnemyHexagon(new Vector2(1300, 260), new Vector2(-120, 0), Screen,
                                                 TimeSpan.FromSeconds(28.5 + (4*z)), Color.YellowGreen, 6f, 2.0f));
                    PowerUps.Add(new MultiUp(new Vector2(1300, 560), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(28.5 + (4*z)), 2));
                }
                else
                {
                    if (z != 5)
                    {
                        Enemies.Add(new EnemyHexagon(new Vector2(1300, 560), new Vector2(-120, 0), Screen,
                                                     TimeSpan.FromSeconds(28.5 + (4 * z)), Color.YellowGreen, 6f, 2.0f));
                        Enemies.Add(new EnemyHexagon(new Vector2(1300, 460), new Vector2(-120, 0), Screen,
                                                     TimeSpan.FromSeconds(28.5 + (4 * z)), Color.YellowGreen, 6f, 2.0f));
                        PowerUps.Add(new MultiUp(new Vector2(1300, 160), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(28.5 + (4*z)), 2));
                    }
                }
            }
            // From 54 to 58 s, walls close in from the top, bottom, left and right, one per
            // second, with charges +1, -1, +1, -1.
            var block1 = new EnemyBlock(Vector2.Zero, new Vector2(0, 250), Screen, TimeSpan.FromSeconds(54), 1f);
            Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(block1, 12, 2, new Vector2(70, -50), 100));
            var block2 = new EnemyBlock(Vector2.Zero, new Vector2(0, -250), Screen, TimeSpan.FromSeconds(56),
                                      -1f);
            Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(block2, 12, 2, new Vector2(70, 770), 100));
            var block3 = new EnemyBlock(Vector2.Zero, new Vector2(300, 0), Screen, TimeSpan.FromSeconds(57), 1f);
            Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(block3, 2, 7, new Vector2(-50, 65), 100));
            var block4 = new EnemyBlock(Vector2.Zero, new Vector2(-300, 0), Screen, TimeSpan.FromSeconds(58), -1f);
            Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(block4, 2, 7, new Vector2(1300, 65), 100));
            PowerUps.Add(new HealthPack(new Vector2(1330, 180), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(61), 3f));
            for (int z = 0; z < 6; z++)
            {
                Enemies.Add(new EnemyHexagon(new Vector2(1330, 110 + 100*z), new Vector2(-75, 0), Screen,
                                             TimeSpan.FromSeconds(65), Color.Snow, 6f, 2.0f));
            }
            // At 68 s, ten uncharged kamikazes enter from the left edge at y = 40, 120, ..., 760.
            for (int z = 0; z < 10; z++)
            {
                Enemies.Add(new EnemyKamikaze(new Vector2(-50, 40 + 80*z), Screen, TimeSpan.FromSeconds(68),
                                              Color.DarkGray, 0));
            }
            Enemies.Add(new EnemyFlower(new Vector2(1330, 360), Vector2.Zero, Screen, TimeSpan.FromSeconds(76), 120f,
                                        5, 0.02f, -3f));
            // At 80 s, four snakes with charge -3 come in from the four corners, each moving
            // diagonally inward. At 90 s the same pattern comes with charge +3.
            Enemies.Add(new EnemySnake(new Vector2(1330, -50), new Vector2(-50, 50), Screen, TimeSpan.FromSeconds(80),
                                       10, -3f));
            Enemies.Add(new EnemySnake(new Vector2(1330, 770), new Vector2(-50, -50), Screen, TimeSpan.FromSeconds(80),
                                       10, -3f));
            Enemies.Add(new EnemySnake(new Vector2(-50, -50), new Vector2(50, 50), Screen, TimeSpan.FromSeconds(80), 10,
                                       -3f));
            Enemies.Add(new EnemySnake(new Vector2(-50, 770), new Vector2(50, -50), Screen, TimeSpan.FromSeconds(80), 10,
                                       -3f));
            Enemies.Add(new EnemySnake(new Vector2(1330, -50), new Vector2(-50, 50), Screen, TimeSpan.FromSeconds(90),
                                       10, 3f));
            Enemies.Add(new EnemySnake(new Vector2(1330, 770), new Vector2(-50, -50), Screen, TimeSpan.FromSeconds(90),
                                       10, 3f));
            Enemies.Add(new EnemySnake(new Vector2(-50, -50), new Vector2(50, 50), Screen, TimeSpan.FromSeconds(90), 10,
                                       3f));
            Enemies.Add(new EnemySnake(new Vector2(-50, 770), new Vector2(50, -50), Screen, TimeSpan.FromSeconds(90), 10,
                                       3f));
            PowerUps.Add(new IncreasedArmor(new Vector2(1330, 540), new Vector2(-120, 0), Screen, TimeSpan.FromSeconds(100)));
            // At 103, 105.5 and 108 s, columns of five random-colour hexagons come at y = 120 to
            // 600.
            for (int z = 0; z < 3; z++)
            {
                for (int w = 0; w < 5; w++)
                {
                    Enemies.Add(new EnemyHexagon(new Vector2(1330, 120 + 120*w), new Vector2(-75, 0), Screen,
                                                 TimeSpan.FromSeconds(103 + 2.5*z), Random.NextColor(), 6f, 2.0f));
                }
            }
            // At 104.25 and 106.75 s, four-hexagon columns at y = 180 to 540 land between those
            // columns, both in time and in height.
            for (int z = 0; z < 2; z++)
            {
                for (int w = 0; w < 4; w++)
                {
                    Enemies.Add(new EnemyHexagon(new Vector2(1330, 180 + 120*w), new Vector2(-75, 0), Screen,
                                                 TimeSpan.FromSeconds(104.25 + 2.5*z), Random.NextColor(), 6f, 2.0f));
                }
            }
            if (Screen.LogicalPlayers.Length == 1)
            {
                PowerUps.Add(new HealthPack(new Vector2(1330, 180), new Vector2(-120, 0), Screen,
                                            TimeSpan.FromSeconds(123), 3f));
            }
            // The multiplier toggle falls on the same moment as the boss spawn.
            MultiplierToggles.Add(TimeSpan.FromSeconds(127));
            boss = new EnemyHexagonBoss(new Vector2(1400, 360), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(127),
                                        Color.Gainsboro, 300);
            Enemies.Add(boss);
            GridSwitchTimes.Add(TimeSpan.Zero);
            // The second grid switch comes 3 s before the boss, at 124 s.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(3));
        }
    }
}
