/*
 * Scripts the third level as lists of enemies, power-ups, magnets, a multiplier toggle and grid
 * switch times, each keyed to a spawn time and ending with a snake boss at 210 seconds.
 * CreateLevel assigns the boss field that Completed reads, so it must run before Completed is
 * queried. The level counts as finished only after the boss has spawned and been brought to zero
 * health.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion


namespace MagneticWars
{
    class Level3 : Level
    {
        EnemySnakeBoss boss;

        public override bool Completed
        {
            get
            {
                // Both conditions are required, so the boss's health is only considered once the
                // elapsed time has passed its spawn time.
                return (ElapsedTime > boss.SpawnTime && boss.Health <= 0);
            }
        }
        protected override void CreateStarScreen()
        {
                // The background stars use this level's pink, together with a translucent version
                // of the same colour.
                this.Screen.ScreenManager.AddScreen(new StarScreenNew(new Color(255, 70, 150), 100, 12, new Color(255, 70, 150, 40)), null);
        }

        public override string GetLevelTip()
        {
            return "When loosing control, use the magnetism.";
        }

        protected override void CreateRectangleGrid()
        {
            RectangleGridNew grid = new RectangleGridNew(this.Screen,
                new Color(30, 0, 20), Color.Turquoise, Color.Black,
                new Color(80, 100, 40), false);
            // usingMag is set before the grid is handed to the screen.
            grid.usingMag = true;
            this.Screen.RectangleGridNew = grid;
        }

        protected override void CreateLevel()
        {
            // Create enemies
            this.LevelDelay = TimeSpan.FromSeconds(2);

            // Flips between 1 and -1 on each block wave, so consecutive EnemyBlock formations get
            // opposite signs. It is reused later for magnet values.
            int sign = 1;
            // initial kamikazes
            EnemyKamikaze prototypeKamikaze1 = new EnemyKamikaze(Vector2.Zero,
                this.Screen, TimeSpan.FromSeconds(2), Color.White, 3f);
            // This is the first ring of 18 kamikazes at 2 s. The second ring has 22 kamikazes at
            // 15 s, with the last prototype argument negated (-3f instead of 3f).
            this.Enemies.AddRange(EnemyKamikaze.CircleSpawn(prototypeKamikaze1, 18, 800));

            EnemyKamikaze prototypeKamikaze2 = new EnemyKamikaze(Vector2.Zero,
                this.Screen, TimeSpan.FromSeconds(15), Color.White, -3f);
            this.Enemies.AddRange(EnemyKamikaze.CircleSpawn(prototypeKamikaze2, 22, 800));

            // initial power ups
            HealthPack healthPack = new HealthPack(new Vector2(1300, 360),
                new Vector2(-300, 0), this.Screen, TimeSpan.FromSeconds(30), 5);
            this.PowerUps.Add(healthPack);
            MultiUp multiUp1 = new MultiUp(new Vector2(1375, 500),
                new Vector2(-140, 0), this.Screen, TimeSpan.FromSeconds(41), 5);
            MultiUp multiUp2 = new MultiUp(new Vector2(1375, 220),
                new Vector2(-140, 0), this.Screen, TimeSpan.FromSeconds(41), 5);
            this.PowerUps.Add(multiUp1);
            this.PowerUps.Add(multiUp2);

            // simple initial blocks
            EnemyCircle enemyCircle;
            EnemyBlock enemyPrototype;
            // Five waves 4 s apart. For example, i = 0 gives a circle at 35 s and a 2 by 7 block
            // rectangle at 37 s, and i = 4 gives 51 s and 53 s.
            for (int i = 0; i < 5; i++)
            {
                enemyCircle = new EnemyCircle(new Vector2(1350, 620),
                    new Vector2(-140, 0), this.Screen, TimeSpan.FromSeconds(35 + 4 * i),
                    new Color(255, 0, 50));
                this.Enemies.Add(enemyCircle);
                enemyPrototype = new EnemyBlock(Vector2.Zero,
                    new Vector2(-140, 0), this.Screen, TimeSpan.FromSeconds(37 + 4 * i), sign);
                this.Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(
                    enemyPrototype, 2, 7, new Vector2(1300, 65), 100));
                sign = -sign;
            }
            EnemyCircle enemyCircle2;
            // This second row of circles at y = 100 uses the same spawn times, 35 to 51 s, as the
            // row at y = 620 above.
            for (int i = 0; i < 5; i++)
            {
                enemyCircle2 = new EnemyCircle(new Vector2(1350, 100),
                    new Vector2(-140, 0), this.Screen, TimeSpan.FromSeconds(35 + 4 * i),
                    new Color(50, 255, 200));
                this.Enemies.Add(enemyCircle2);
            }

            MultiUp multiUp3 = new MultiUp(new Vector2(1300, 100),
                new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(66), 5);
            MultiUp multiUp4 = new MultiUp(new Vector2(1300, 400),
                new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(70), 5);
            MultiUp multiUp5 = new MultiUp(new Vector2(1300, 300),
                new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(80), 5);
            MultiUp multiUp6 = new MultiUp(new Vector2(1300, 500),
                new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(86), 5);
            MultiUp multiUp7 = new MultiUp(new Vector2(1300, 500),
                new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(113), 5);
            MultiUp multiUp8 = new MultiUp(new Vector2(1300, 200),
                new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(120), 5);
            this.PowerUps.Add(multiUp3);
            this.PowerUps.Add(multiUp4);
            this.PowerUps.Add(multiUp5);
            this.PowerUps.Add(multiUp6);
            this.PowerUps.Add(multiUp7);
            this.PowerUps.Add(multiUp8);

            EnemySnake snake;
            // Five snakes from the same point, 3 s apart: at 70, 73, 76, 79 and 82 s.
            for (int i = 0; i < 5; i++)
            {
                snake = new EnemySnake(new Vector2(1300, 500), Vector2.Zero, this.Screen,
                    TimeSpan.FromSeconds(70 + 3 * i), 3, 0);
                this.Enemies.Add(snake);
            }
            EnemyCircle enemyCircle3;
            for (int i = 0; i < 3; i++)
            {
                enemyCircle3 = new EnemyCircle(new Vector2(1350, 360 + (i - 1) * 100),
                    new Vector2(-60, 0), this.Screen, TimeSpan.FromSeconds(86),
                    new Color (255, 255, 255));
                this.Enemies.Add(enemyCircle3);
            }
            // Twenty kamikazes one second apart from 90 to 109 s, stacked down the right edge from
            // y = 0 to y = 380 in steps of 20.
            for (int i = 0; i < 20; i++)
            {
                EnemyKamikaze kamikaze = new EnemyKamikaze(new Vector2(1300, 20 * i),
                    this.Screen, TimeSpan.FromSeconds(90 + i), Color.White, 0);
                this.Enemies.Add(kamikaze);
            }

            sign = -3;
            Magnet magnet;
            // Top magnets spawn every 6 s from 64 to 118 s. From i = 5, at 94 s, each also brings
            // a row of top Lego bricks with the same spawn time and velocity.
            for (int i = 0; i < 10; i++)
            {
                magnet = new Magnet(new Vector2(1300, 150),
                    new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(64+6*i),
                    sign, Color.White);
                this.Magnets.Add(magnet);
                if (i > 4)
                {
                    this.Enemies.AddRange(EnemyLegoBrick.RectangleSpawnTop(new EnemyLegoBrick(new Vector2(1300, 150),
                        new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(64 + 6 * i),0, Color.White), 1, 20));
                }
            }
            sign = -sign;
            Magnet magnet2;
            for (int i = 0; i < 10; i++)
            {
                // The bottom row is offset by 3 s, with magnets from 67 to 121 s and bricks from
                // 97 s.
                magnet2 = new Magnet(new Vector2(1300, 570),
                    new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(67 + 6 * i),
                    sign, Color.White);
                this.Magnets.Add(magnet2);
                if (i > 4)
                {
                    this.Enemies.AddRange(EnemyLegoBrick.RectangleSpawnBottom(new EnemyLegoBrick(new Vector2(1300, 570),
                        new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(67 + 6 * i), 0, Color.White), 1, 20));
                }
            }

            // second super difficult part with double projectile rate at beginning
            DoubleProjectileRate dpr1 = new DoubleProjectileRate(new Vector2(1300, 100),
                new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(130));
            this.PowerUps.Add(dpr1);

            EnemySnake snake2;
            for (int i = 0; i < 10; i++)
            {
                // Ten snakes one second apart from 130 s, placed at y = 100, 150, and so on up to
                // 550.
                snake2 = new EnemySnake(new Vector2(1300, 100 + 50 * i), Vector2.Zero, this.Screen,
                    TimeSpan.FromSeconds(130 + i ), 10, 3);
                this.Enemies.Add(snake2);
            }

            DoubleProjectileRate dpr2 = new DoubleProjectileRate(new Vector2(1300, 500),
                new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(145));
            this.PowerUps.Add(dpr2);
            EnemySnake snake3;
            // Twenty snakes all spawn together at 145 s, at y = 0, 40, and so on up to 760.
            for (int i = 0; i < 20; i++)
            {
                snake3 = new EnemySnake(new Vector2(1300, 40*i), Vector2.Zero, this.Screen,
                    TimeSpan.FromSeconds(145), 10, -3);
                this.Enemies.Add(snake3);
            }

            HealthPack healthPack2 = new HealthPack(new Vector2(1300, 360),
                new Vector2(-100, 0), this.Screen, TimeSpan.FromSeconds(150), 5);
            this.PowerUps.Add(healthPack2);

            float offset = 150f;
            // offset flips each iteration, so the hexagon pairs alternate between y = 510 and y =
            // 210. They spawn at 155, 159, and so on up to 183 s, with hex2 trailing hex1 by 30
            // px.
            for (int i = 0; i < 8; i++)
            {
                EnemyHexagon hex1 = new EnemyHexagon(new Vector2(1350, 360+offset),
                    new Vector2(-60, 0), this.Screen, TimeSpan.FromSeconds(155 + 4 * i),
                    new Color(200, 255, 50));
                EnemyHexagon hex2 = new EnemyHexagon(new Vector2(1380, 360 + offset),
                    new Vector2(-60, 0), this.Screen, TimeSpan.FromSeconds(155 + 4 * i),
                    new Color(200, 255, 50));
                this.Enemies.Add(hex1);
                this.Enemies.Add(hex2);
                offset = -offset;
            }

            // circles
            for (int i = 0; i < 5; i++)
            {
                EnemyCircle circle = new EnemyCircle(new Vector2(1350, 120 + 120*i),
                    new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(192),
                    new Color(200, 100, 255));
                this.Enemies.Add(circle);
            }

            // third super difficult part
            for (int i = 0; i < 10; i++)
            {
                // Ten DoubleProjectileRate pickups at the screen centre, every 10 s from 210 to
                // 300 s, covering the boss fight.
                this.PowerUps.Add(new DoubleProjectileRate(new Vector2(1300, 360),
                    new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(210 + 10 * i)));
            }
            // The multiplier toggle falls at 210 s, the same moment the boss spawns.
            this.MultiplierToggles.Add(TimeSpan.FromSeconds(210));

            // boss
            boss = new EnemySnakeBoss(this.Screen, TimeSpan.FromSeconds(210));
            this.Enemies.Add(boss);

            // Object grid switch times
            this.GridSwitchTimes.Add(TimeSpan.Zero);
            // Switch times after the first are shifted by LevelDelay. With the 2 s delay this
            // gives 65 s and 132 s.
            this.GridSwitchTimes.Add(TimeSpan.FromSeconds(63) + this.LevelDelay);
            this.GridSwitchTimes.Add(TimeSpan.FromSeconds(130) + this.LevelDelay);
            // For the boss this works out to 210 - 2 + 2 = 210 s.
            this.GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(2) + this.LevelDelay);
        }
    }
}
