/*
 * Builds a timed level that fills the inherited PowerUps and Enemies lists with objects, each
 * given a TimeSpan spawn offset, and ends in a boss fight. CreateLevel builds the whole schedule
 * at once: enemy waves from about 3.5 s to 97 s, power-ups in between, then the boss at 119 s. The
 * number of logical players changes how many enemy columns each wave has and which pickups are
 * handed out. CreateLevel must run before Completed is read, because Completed uses the boss field
 * that only CreateLevel assigns.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class Level8Impossible : Level
    {
        /// <summary>
        /// Assigned only in CreateLevel. Completed dereferences it, so reading Completed before the
        /// level is created would throw a NullReferenceException.
        /// </summary>
        EnemyLegoBoss boss;

        public override bool Completed
        {
            get
            {
                // Both conditions must hold. The time check means the level can't count as
                // finished until ElapsedTime passes the boss's SpawnTime, which is 119 s here,
                // whatever IsDead reports before then.
                return (ElapsedTime > boss.SpawnTime) && boss.IsDead;
            }
        }

        protected override void CreateStarScreen()
        {
            Screen.ScreenManager.AddScreen(
                new StarScreenNew(
                    Color.LightGreen, 180.0, 7, new Color(0, 255, 0, 20)));
        }

        protected override void CreateRectangleGrid()
        {
            // Replaces any grid already on the screen. GridSwitchTimes, filled at the end of
            // CreateLevel, holds the times tied to this grid.
            Screen.RectangleGridNew =
                new RectangleGridNew(
                    Screen,
                    new Color(20, 30, 25),
                    new Color(150, 255, 150),
                    new Color(10, 15, 12),
                    new Color(60, 110, 60),
                    true);
        }

        public override string GetLevelTip()
        {
            return "Try to make the best out of the power ups!";
        }

        protected override void CreateLevel()
        {
            // These four opening pickups share one entry point (1330, 360) and one velocity of
            // -200 on x. Staggering them 0.7 s apart (0.1, 0.8, 1.5, 2.2 s) spaces them 0.7 × 200
            // = 140 units apart along the same path.
            PowerUps.Add(
                new IncreasedArmor(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(0.1)));
            PowerUps.Add(
                new IncreasedSpeed(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(0.8)));
            PowerUps.Add(
                new DoubleDamage(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(1.5)));
            PowerUps.Add(
                new DoubleProjectileRate(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(2.2)));

            // Sets the number of columns per row: 6 with one player, 8 otherwise. Rows sit at y =
            // 80 + i*80, from 80 to 640. Column j spawns at 3.5 + j s, so one player gets 48
            // circles between 3.5 and 8.5 s, and more players get 64 between 3.5 and 10.5 s. At
            // 120 units/s, columns one second apart are 120 units apart.
            int colNum = Screen.LogicalPlayers.Length == 1 ? 6 : 8;

            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < colNum; j++)
                {
                    Enemies.Add(new EnemyCircle(
                        new Vector2(1330.0f, 80.0f + i * 80.0f),
                        new Vector2(-120.0f, 0.0f), Screen, TimeSpan.FromSeconds(3.5f + j), Color.DarkMagenta));
                }
            }

            // power-up
            PowerUps.Add(
                new DoubleDamage(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(12.1)));
            PowerUps.Add(
                new DoubleDamage(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(12.8)));
            PowerUps.Add(
                new DoubleDamage(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(13.5f)));
            PowerUps.Add(
                new IncreasedArmor(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(14.2)));

            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < colNum; j++)
                {
                    // Same 8-row grid as the circle wave, shifted to start at 15.5 s. The last
                    // argument is a separate coin flip for each enemy, so neighbours in a row can
                    // differ.
                    Enemies.Add(new EnemySpiral(
                        new Vector2(1330.0f, 80.0f + i * 80.0f),
                        new Vector2(-120.0f, 0.0f),
                        Screen,
                        TimeSpan.FromSeconds(15.5f + j), Color.Honeydew, Random.NextDouble() > 0.5));
                }
            }

            // Both branches use the same eight entry points: two from the left edge (x = -50)
            // moving right, two from the right (x = 1330) moving left, two from the top (y = -50)
            // moving down, and two from the bottom (y = 770) moving up. Pairs arrive at 28, 28.5,
            // 29 and 29.5 s. With one player all eight are HealthPacks. Otherwise every second
            // pickup is a MultiUp with 1 instead.
            if (Screen.LogicalPlayers.Length == 1)
            {
                PowerUps.Add(
                    new HealthPack(new Vector2(-50.0f, 180.0f), new Vector2(200.0f, 0.0f), Screen,
                        TimeSpan.FromSeconds(28.0), 1.0f));
                PowerUps.Add(
                    new HealthPack(new Vector2(-50.0f, 420.0f), new Vector2(200.0f, 0.0f), Screen,
                        TimeSpan.FromSeconds(28.0), 1.0f));
                PowerUps.Add(
                    new HealthPack(new Vector2(1330.0f, 300.0f), new Vector2(-200.0f, 0.0f), Screen,
                        TimeSpan.FromSeconds(28.5), 1f));
                PowerUps.Add(
                    new HealthPack(new Vector2(1330.0f, 540.0f), new Vector2(-200.0f, 0.0f), Screen,
                        TimeSpan.FromSeconds(28.5), 1f));
                PowerUps.Add(
                    new HealthPack(new Vector2(280.0f, -50.0f), new Vector2(0.0f, 180.0f), Screen,
                        TimeSpan.FromSeconds(29.0d), 1f));
                PowerUps.Add(
                    new HealthPack(new Vector2(760.0f, -50.0f), new Vector2(0.0f, 180.0f), Screen,
                        TimeSpan.FromSeconds(29.0), 1f));
                PowerUps.Add(
                    new HealthPack(new Vector2(520.0f, 770.0f), new Vector2(0.0f, -180.0f), Screen,
                        TimeSpan.FromSeconds(29.5), 1f));
                PowerUps.Add(
                    new HealthPack(new Vector2(1000.0f, 770.0f), new Vector2(0.0f, -180.0f), Screen,
                        TimeSpan.FromSeconds(29.5), 1f));
            }
            else
            {
                PowerUps.Add(
                    new HealthPack(new Vector2(-50.0f, 180.0f), new Vector2(200.0f, 0.0f), Screen,
                        TimeSpan.FromSeconds(28.0), 1.0f));
                PowerUps.Add(
                    new MultiUp(new Vector2(-50.0f, 420.0f), new Vector2(200.0f, 0.0f), Screen,
                        TimeSpan.FromSeconds(28.0), 1));
                PowerUps.Add(
                    new HealthPack(new Vector2(1330.0f, 300.0f), new Vector2(-200.0f, 0.0f), Screen,
                        TimeSpan.FromSeconds(28.5), 1f));
                PowerUps.Add(
                    new MultiUp(new Vector2(1330.0f, 540.0f), new Vector2(-200.0f, 0.0f), Screen,
                        TimeSpan.FromSeconds(28.5), 1));
                PowerUps.Add(
                    new HealthPack(new Vector2(280.0f, -50.0f), new Vector2(0.0f, 180.0f), Screen,
                        TimeSpan.FromSeconds(29.0d), 1f));
                PowerUps.Add(
                    new MultiUp(new Vector2(760.0f, -50.0f), new Vector2(0.0f, 180.0f), Screen,
                        TimeSpan.FromSeconds(29.0), 1));
                PowerUps.Add(
                    new HealthPack(new Vector2(520.0f, 770.0f), new Vector2(0.0f, -180.0f), Screen,
                        TimeSpan.FromSeconds(29.5), 1f));
                PowerUps.Add(
                    new MultiUp(new Vector2(1000.0f, 770.0f), new Vector2(0.0f, -180.0f), Screen,
                        TimeSpan.FromSeconds(29.5), 1));
            }

            // A second stream on the centre-right path, 0.7 s apart from 31.1 to 33.2 s, just
            // before the snakes at 35.5 s.
            PowerUps.Add(
                new HomingMissiles(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(31.1)));
            PowerUps.Add(
                new DoubleProjectileRate(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(31.8)));
            PowerUps.Add(
                new DoubleProjectileRate(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(32.5)));
            PowerUps.Add(
                new DoubleDamage(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(33.2)));

            // One snake per row, all eight spawning together at 35.5 s. Each one draws its own
            // random value for the last argument.
            for (int i = 0; i < 8; i++)
            {
                Enemies.Add(new EnemySnake(new Vector2(1330.0f, 80.0f + i * 80.0f),
                    new Vector2(-120.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(35.5f), 20, Random.Next(-3, 3)));
            }

            // power-up
            PowerUps.Add(
                new MultiUp(new Vector2(-50.0f, 180.0f), new Vector2(200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(54.0), 3));
            // Uses the same eight edge entry points and half-second pairing as the 28 s drop, but
            // every pickup here is a MultiUp with 3, whatever the player count.
            PowerUps.Add(
                new MultiUp(new Vector2(-50.0f, 420.0f), new Vector2(200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(54.0), 3));
            PowerUps.Add(
                new MultiUp(new Vector2(1330.0f, 300), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(54.5), 3));
            PowerUps.Add(
                new MultiUp(new Vector2(1330.0f, 540.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(54.5), 3));
            PowerUps.Add(
                new MultiUp(new Vector2(280.0f, -50.0f), new Vector2(0.0f, 180.0f), Screen,
                    TimeSpan.FromSeconds(55.0), 3));
            PowerUps.Add(
                new MultiUp(new Vector2(760.0f, -50.0f), new Vector2(0.0f, 180.0f), Screen,
                    TimeSpan.FromSeconds(55.0), 3));
            PowerUps.Add(
                new MultiUp(new Vector2(520.0f, 770.0f), new Vector2(0.0f, -180.0f), Screen,
                    TimeSpan.FromSeconds(55.5), 3));
            PowerUps.Add(
                new MultiUp(new Vector2(1000.0f, 770.0f), new Vector2(0.0f, -180.0f), Screen,
                    TimeSpan.FromSeconds(55.5), 3));

            PowerUps.Add(
                new DoubleDamage(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(56.6)));
            PowerUps.Add(
                new DoubleProjectileRate(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(57.3)));
            PowerUps.Add(
                new DoubleProjectileRate(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(58.0f)));
            PowerUps.Add(
                new DoubleDamage(new Vector2(1330.0f, 360.0f), new Vector2(-200.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(58.7)));

            // colNum is reused with larger values for this wave, 12 or 15, and columns are only
            // 0.5 s apart. One player gets 96 kamikazes from 60 to 65.5 s. More players get 120,
            // from 60 to 67 s. Unlike the other enemies, no velocity is passed, and each one gets
            // a random colour.
            colNum = Screen.LogicalPlayers.Length == 1 ? 12 : 15;
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < colNum; j++)
                {
                    Enemies.Add(new EnemyKamikaze(
                        new Vector2(1330.0f, 80.0f + i * 80.0f),
                        Screen,
                        TimeSpan.FromSeconds(60.0f + 0.5f * j), Random.NextColor(), 0.0f));
                }
            }

            // power-up
            PowerUps.Add(
                new DoubleDamage(new Vector2(320.0f, 180.0f), Vector2.Zero, Screen,
                    TimeSpan.FromSeconds(69.0f)));
            // With Vector2.Zero these DoubleDamage pickups stay where placed, one at each of (320,
            // 180), (960, 180), (320, 540) and (960, 540). They appear half a second apart from 69
            // s.
            PowerUps.Add(
                new DoubleDamage(new Vector2(960.0f, 180.0f), Vector2.Zero, Screen,
                    TimeSpan.FromSeconds(69.5f)));
            PowerUps.Add(
                new DoubleDamage(new Vector2(320.0f, 540.0f), Vector2.Zero, Screen,
                    TimeSpan.FromSeconds(70.0f)));
            PowerUps.Add(
                new DoubleDamage(new Vector2(960.0f, 540.0f), Vector2.Zero, Screen,
                    TimeSpan.FromSeconds(70.5f)));

            // Must be reassigned here, because the kamikaze block left colNum at 12 or 15. Without
            // this line the hexagon waves would be twice as long.
            colNum = Screen.LogicalPlayers.Length == 1 ? 6 : 8;
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < colNum; j++)
                {
                    // Right-side hexagons move left from 72.5 s. The last column spawns at 77.5 s
                    // with one player, or 79.5 s otherwise.
                    Enemies.Add(new EnemyHexagon(
                        new Vector2(1330.0f, 80.0f + i * 80.0f),
                        new Vector2(-120.0f, 0.0f), Screen,
                        TimeSpan.FromSeconds(72.5f + j), Color.LightSalmon));
                }
            }

            // A mirrored wave entering from x = -50 and moving right at 120. It starts at 82 s,
            // after the right-side wave has finished spawning, and reuses the same colNum.
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < colNum; j++)
                {
                    Enemies.Add(new EnemyHexagon(
                        new Vector2(-50.0f, 80.0f + i * 80.0f),
                        new Vector2(120.0f, 0.0f), Screen,
                        TimeSpan.FromSeconds(82.0f + j), Color.Magenta));
                }
            }

            // power-up
            if (Screen.LogicalPlayers.Length == 1)
                PowerUps.Add(
                    new HealthPack(new Vector2(180.0f, 600.0f), Vector2.Zero, Screen,
                        TimeSpan.FromSeconds(95.0f), 5.0f));
            else
                PowerUps.Add(
                    new HealthPack(new Vector2(180.0f, 600.0f), Vector2.Zero, Screen,
                        TimeSpan.FromSeconds(95.0f), 3.0f));

            // Six flowers, one per row at y = 110 to 610 in steps of 100, all spawn at 97 s. This
            // is two seconds after the stationary health pack, which has a value of 5 for one
            // player and 3 otherwise.
            for (int i = 0; i < 6; i++)
            {
                Enemies.Add(new EnemyFlower(
                    new Vector2(-50.0f, 110.0f + i * 100.0f),
                    new Vector2(120.0f, 0.0f), Screen,
                    TimeSpan.FromSeconds(97.0f), 100.0f, 5, -0.02f, Random.Next(-3, 3)));
            }

            // power-up
            PowerUps.Add(
                new DoubleProjectileRate(new Vector2(1100.0f, 120.0f), Vector2.Zero, Screen,
                    TimeSpan.FromSeconds(98.0f)));

            // Uses the same 119 s as the boss spawn below.
            MultiplierToggles.Add(TimeSpan.FromSeconds(119.0));

            // The boss enters at x = 1400, further out than the 1330 used for other right-side
            // spawns. Its SpawnTime is read by Completed and by the grid switch time below.
            boss = new EnemyLegoBoss(new Vector2(1400.0f, 360.0f), Screen,
                TimeSpan.FromSeconds(119.0f), 5.0f);
            Enemies.Add(boss);

            // Only a single player gets these five stationary pickups, one every 10 s from 122 to
            // 162 s during the boss fight. Each position is drawn from x 180–1100 and y 100–620
            // while CreateLevel runs, not when the pickup appears.
            if (Screen.LogicalPlayers.Length == 1)
            {
                // power-up
                PowerUps.Add(
                    new DoubleProjectileRate(
                        new Vector2(Random.NextFloat(180.0f, 1100.0f), Random.NextFloat(100.0f, 620.0f)), Vector2.Zero,
                        Screen, TimeSpan.FromSeconds(122.0f)));
                PowerUps.Add(
                    new DoubleDamage(
                        new Vector2(Random.NextFloat(180.0f, 1100.0f), Random.NextFloat(100.0f, 620.0f)), Vector2.Zero, Screen,
                        TimeSpan.FromSeconds(132.0f)));
                PowerUps.Add(
                    new HomingMissiles(
                        new Vector2(Random.NextFloat(180.0f, 1100.0f), Random.NextFloat(100.0f, 620.0f)), Vector2.Zero, Screen,
                        TimeSpan.FromSeconds(142.0f)));
                PowerUps.Add(
                    new IncreasedArmor(
                        new Vector2(Random.NextFloat(180.0f, 1100.0f), Random.NextFloat(100.0f, 620.0f)), Vector2.Zero, Screen,
                        TimeSpan.FromSeconds(152.0f)));
                PowerUps.Add(
                    new DoubleProjectileRate(
                        new Vector2(Random.NextFloat(180.0f, 1100.0f), Random.NextFloat(100.0f, 620.0f)), Vector2.Zero,
                        Screen, TimeSpan.FromSeconds(162.0f)));
            }

            GridSwitchTimes.Add(TimeSpan.Zero);
            // Depends on boss being assigned above, so it must stay after the boss is created.
            // With a 119 s spawn, the switch falls at 116 s.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(3.0));
        }
    }
}
