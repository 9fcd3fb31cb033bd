/*
 * Schedules a boss level: CreateLevel fills Enemies and PowerUps with objects that each carry a
 * spawn time. The lists hold lego aliens, block formations, hexagons, circles, spirals, a balloon
 * master, kamikazes and a lego boss at 151 s. Most start at x = 1330 with a negative x velocity,
 * so they come in from the right. The player count changes the later spiral waves and one health
 * pack. Completed relies on the boss field that CreateLevel sets, and it also sets the grid switch
 * times and the multiplier toggle.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    internal class Level8 : Level
    {
        private EnemyLegoBoss boss;

        public override bool Completed
        {
            // Both tests are needed: before its spawn time the boss can still report dead, so the
            // level is over only after 151 s and once the boss has died; boss must be set by
            // CreateLevel before this is read.
            get { return ElapsedTime > boss.SpawnTime && boss.IsDead; }
        }

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(new StarScreenNew(Color.LightGreen, 180, 7, new Color(0, 255, 0, 20)), null);
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen, new Color(20, 30, 25), new Color(150, 255, 150),
                                                           new Color(10, 15, 12), new Color(60, 110, 60), false);
        }

        public override string GetLevelTip()
        {
            return "Be careful out there!";
        }

        protected override void CreateLevel()
        {
            // The three lego aliens arrive at 3, 6.5 and 12 s at heights 250, 550 and 360, each
            // with a one-second CoolDown.
            var legoAlien1 = new EnemyLegoCreation(new Vector2(1330, 250), new Vector2(-60, 0), Screen, TimeSpan.FromSeconds(3), "Sprites/lego_alien1", true, 1);
            legoAlien1.CoolDown = TimeSpan.FromSeconds(1);
            Enemies.Add(legoAlien1);

            var legoAlien2 = new EnemyLegoCreation(new Vector2(1330, 550), new Vector2(-60, 0), Screen, TimeSpan.FromSeconds(6.5), "Sprites/lego_alien2", true, 1);
            legoAlien2.CoolDown = TimeSpan.FromSeconds(1);
            Enemies.Add(legoAlien2);


            var legoAlien3 = new EnemyLegoCreation(new Vector2(1330, 360), new Vector2(-60, 0), Screen, TimeSpan.FromSeconds(12), "Sprites/lego_alien3", true, 1);
            legoAlien3.CoolDown = TimeSpan.FromSeconds(1);
            Enemies.Add(legoAlien3);

            const int count = 6;
            // The block passed in is a template at Vector2.Zero; EnemyBlockSpawnRectangle builds
            // the formation from it, count by count, at (1300, 160) with 80 as its last argument.
            var enemyBlock = new EnemyBlock(Vector2.Zero, new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(22), 1);
            Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(enemyBlock, count, count, new Vector2(1300, 160), 80));

            Enemies.Add(new EnemyHexagon(new Vector2(1330, 100), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(24), Color.Beige));
            Enemies.Add(new EnemyHexagon(new Vector2(1330, 620), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(24), Color.Beige));

            // The MultiUp gets count - 1, which is 5.
            PowerUps.Add(new MultiUp(new Vector2(1330, 280), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(24), count - 1));

            Enemies.Add(new EnemyCircle(new Vector2(1330, 100), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(28), Color.BlanchedAlmond));
            Enemies.Add(new EnemyCircle(new Vector2(1330, 620), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(28), Color.BlanchedAlmond));

            // Same formation as at 22 s, but with -1 where the 22 s and 38 s waves pass 1.
            enemyBlock = new EnemyBlock(Vector2.Zero, new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(30), -1);
            Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(enemyBlock, count, count, new Vector2(1300, 160), 80));

            Enemies.Add(new EnemyHexagon(new Vector2(1330, 100), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(32), Color.Beige));
            Enemies.Add(new EnemyHexagon(new Vector2(1330, 620), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(32), Color.Beige));

            PowerUps.Add(new HealthPack(new Vector2(1330, 280), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(32), 3));

            Enemies.Add(new EnemyCircle(new Vector2(1330, 100), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(36), Color.BlanchedAlmond));
            Enemies.Add(new EnemyCircle(new Vector2(1330, 620), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(36), Color.BlanchedAlmond));

            enemyBlock = new EnemyBlock(Vector2.Zero, new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(38), 1);
            Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(enemyBlock, count, count, new Vector2(1300, 160), 80));

            Enemies.Add(new EnemyHexagon(new Vector2(1330, 100), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(40), Color.Beige));
            Enemies.Add(new EnemyHexagon(new Vector2(1330, 620), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(40), Color.Beige));

            PowerUps.Add(new DoubleDamage(new Vector2(1330, 280), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(40)));
            PowerUps.Add(new IncreasedSpeed(new Vector2(1490, 280), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(40)));

            /////////////// Spirals
            const int rowCount = 4;
            for (int i = 0; i < 8; i++)
            {
                // About half of the spirals turn clockwise, and the colour shows which way:
                // Cornsilk for clockwise, ForestGreen otherwise.
                bool clockwise = Random.NextDouble() > 0.5;
                Color color = clockwise
                                  ? Color.Cornsilk
                                  : Color.ForestGreen;
                // Eight spirals in two columns of four: i / rowCount picks the column and i %
                // rowCount the row, so i = 5 lands at (1430, 310).
                Enemies.Add(
                    new EnemySpiral(
                        new Vector2(1330 + (i / rowCount) * 100, 210 + 100 * (i % rowCount)),
                        new Vector2(-100, 0),
                        Screen, TimeSpan.FromSeconds(50), color, clockwise));
            }

            PowerUps.Add(new DoubleProjectileRate(new Vector2(1330, 310), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(60)));

            ////////////// Mixed
            for (int i = 0; i < count - 1; i++)
            {
                // Five hexagons enter from above (y = -50) at x = 400, 580 … 1120, and move
                // between y = 600 and y = 120 by their waypoints.
                var hex = new EnemyHexagon(new Vector2(400 + 180 * i, -50), new Vector2(120, 0), Screen, TimeSpan.FromSeconds(62), Random.NextColor());
                hex.WaypointSystem = new WaypointSystem(hex,
                                                        new List<Vector2> { new Vector2(400 + 180 * i, 600), new Vector2(400 + 180 * i, 120), }, true);
                Enemies.Add(hex);
            }

            for (int i = 0; i < count - 1; i++)
            {
                // A second five start below at y = 770, 90 px to the left of the first set (310 …
                // 1030), with their waypoints in the opposite order so the two sets move against
                // each other.
                var hex = new EnemyHexagon(new Vector2(310 + 180 * i, 770), new Vector2(120, 0), Screen, TimeSpan.FromSeconds(62), Random.NextColor());
                hex.WaypointSystem = new WaypointSystem(hex,
                                                        new List<Vector2> { new Vector2(310 + 180 * i, 120), new Vector2(310 + 180 * i, 600), }, true);
                Enemies.Add(hex);
            }

            PowerUps.Add(new HealthPack(new Vector2(1330, 310), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(70), 3));

            // The x is written as 180 + 900, which gives 1080.
            Enemies.Add(new EnemyBallonMaster(new Vector2(180 + 900, 360), Screen, TimeSpan.FromSeconds(73), 15, Color.FloralWhite, 0, 2));

            for (int i = 0; i < 20; i++)
            {
                // Twenty kamikazes 25 px apart from y = 110 to 585, 0.7 s apart, so the last
                // appears at 88.3 s.
                Enemies.Add(new EnemyKamikaze(new Vector2(1330, 110 + 25 * i), Screen, TimeSpan.FromSeconds(75 + .7 * i), Color.GreenYellow, 0));
            }

            for (int i = 0; i < 5; i++)
            {
                // Five one-point health packs 100 px apart, released between 95 and 96.2 s.
                PowerUps.Add(new HealthPack(new Vector2(1330, 160 + 100 * i), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(95 + .3 * i), 1));
            }

            PowerUps.Add(new HomingMissiles(new Vector2(1330, 260), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(98)));
            PowerUps.Add(new DoubleProjectileRate(new Vector2(1330, 310), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(99)));
            PowerUps.Add(new IncreasedArmor(new Vector2(1330, 460), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(100)));

            for (int i = 0; i < 7; i++)
            {
                // Two identical columns of seven hexagons from y = 120 to 600, one second apart;
                // the circle pair below does the same with six rows.
                Enemies.Add(new EnemyHexagon(new Vector2(1330, 120 + 80 * i), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(103), Color.LawnGreen));
            }

            for (int i = 0; i < 7; i++)
            {
                Enemies.Add(new EnemyHexagon(new Vector2(1330, 120 + 80 * i), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(104), Color.LawnGreen));
            }

            for (int i = 0; i < 6; i++)
            {
                Enemies.Add(new EnemyCircle(new Vector2(1330, 160 + 80 * i), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(106), Color.LemonChiffon));
            }

            for (int i = 0; i < 6; i++)
            {
                Enemies.Add(new EnemyCircle(new Vector2(1330, 160 + 80 * i), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(107), Color.LemonChiffon));
            }


            // One player gets two waves of four spirals 120 px apart; more players get two waves
            // of six spirals 100 px apart, covering y = 110 to 610.
            if (Screen.LogicalPlayers.Length == 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    Enemies.Add(
                        new EnemySpiral(
                            new Vector2(1330, 180 + 120 * i),
                            new Vector2(-80, 0),
                            Screen, TimeSpan.FromSeconds(109), Color.Snow, Random.NextDouble() > 0.5));
                }
                for (int i = 0; i < 4; i++)
                {
                    Enemies.Add(
                        new EnemySpiral(
                            new Vector2(1330, 180 + 120 * i),
                            new Vector2(-80, 0),
                            Screen, TimeSpan.FromSeconds(111), Color.Snow, Random.NextDouble() > 0.5));
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    Enemies.Add(
                        new EnemySpiral(
                            new Vector2(1330, 110 + 100 * i),
                            new Vector2(-80, 0),
                            Screen, TimeSpan.FromSeconds(109), Color.Snow, Random.NextDouble() > 0.5));
                }
                for (int i = 0; i < 6; i++)
                {
                    Enemies.Add(
                        new EnemySpiral(
                            new Vector2(1330, 110 + 100 * i),
                            new Vector2(-80, 0),
                            Screen, TimeSpan.FromSeconds(111), Color.Snow, Random.NextDouble() > 0.5));
                }
            }


            Enemies.Add(new EnemyLegoCreation(new Vector2(1330, 240), new Vector2(-60, 0), Screen, TimeSpan.FromSeconds(133), "Sprites/lego_alien3", true, 1));
            Enemies.Add(new EnemyLegoCreation(new Vector2(1330, 480), new Vector2(-60, 0), Screen, TimeSpan.FromSeconds(133), "Sprites/lego_alien3", true, 1));

            if (Screen.LogicalPlayers.Length == 1)
            {
                // Only a single player gets this extra health pack before the boss.
                PowerUps.Add(new HealthPack(new Vector2(1330, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(145), 3));
            }

            //////////Boss
            MultiplierToggles.Add(TimeSpan.FromSeconds(151));
            boss = new EnemyLegoBoss(new Vector2(1400, 360), Screen, TimeSpan.FromSeconds(151));
            Enemies.Add(boss);

            GridSwitchTimes.Add(TimeSpan.Zero);
            // The second grid switch comes three seconds before the boss, at 148 s; the first is
            // at the start of the level.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(3));
        }
    }
}
