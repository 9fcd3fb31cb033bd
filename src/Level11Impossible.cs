/*
 * Scripts one level as a timeline: CreateLevel fills the inherited Enemies and PowerUps lists with
 * objects that each carry their own spawn time, and records multiplier-toggle and grid-switch
 * times. The override methods give the level its star background, grid colours and tip text.
 * Completed reads the boss field, which is set only inside CreateLevel, so CreateLevel must run
 * before Completed is queried.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MagneticWars
{
    class Level11Impossible:Level
    {
        /// <summary>
        /// Kept apart from the Enemies list so Completed and the grid-switch schedule can read its
        /// spawn time and health; it is null until CreateLevel assigns it.
        /// </summary>
        EnemyTetrisBoss boss;
        
        public override bool Completed
        {
            get
            {
                // The time test keeps the level from counting as complete before the boss has
                // spawned, whatever its health value is then.
                return (ElapsedTime > boss.SpawnTime && boss.Health <= 0f);
            }
        }

        protected override void CreateStarScreen()
        {
            // Adds the star background as a separate screen through the screen manager, with
            // orange stars and a translucent orange-yellow tint.
            Screen.ScreenManager.AddScreen(new StarScreenNew(Color.Orange, 100d, 12,
                new Color(255, 200, 50, 40)));
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen,
                new Color(0, 0, 0),
                Color.Yellow,
                Color.Black,
                Color.DarkRed);
        }

        public override string GetLevelTip()
        {
            return "Don't shoot me and I won't shoot you!";
        }

        protected override void CreateLevel()
        {
            // LevelDelay is also added into the second grid-switch time at the end of CreateLevel,
            // so changing it shifts that switch too.
            LevelDelay = TimeSpan.FromSeconds(2);
            PowerUps.Add(new DoubleProjectileRate(new Vector2(640, 360), Vector2.Zero,
                Screen, TimeSpan.FromSeconds(1)));
            // Two mirrored brick groups spawn at 1 s: for j=0 the leader starts at x=-100 and
            // heads for waypoint x=440, and for j=1 it starts at x=1380 and heads for x=840.
            for (int j = 0; j < 2; j++)
            {
                var wayPoints = new List<Vector2>();
                wayPoints.Add(new Vector2(440 + 400 * j, 360));

                var brickM = new EnemyLegoBrick(new Vector2(-100 + (1480) * j, 360), 100 * Vector2.UnitX,
                    Screen, TimeSpan.FromSeconds(1), 0f, new Color(100, 50, 255));

                Enemies.AddRange(EnemyLegoBrick.SetWayPoints(EnemyLegoBrick.RectangleSpawn(brickM, 2, 22),
                    wayPoints, false, brickM.Position));
            }

            // Random.Next(0, 2) yields 0 or 1, so this enemy appears at x=-100 or x=1380, on the
            // left or right edge at random.
            Enemies.Add(new EnemyFakePlayer(new Vector2(-100 + (1480) * Random.Next(0, 2), 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(2), false));

            // The second pair of brick groups spawns at 22 s with waypoints x=540 and x=740. Each
            // pass also places a MultiUp at 24 s, at y=160 and then y=560.
            for (int j = 0; j < 2; j++)
            {
                var wayPoints = new List<Vector2>();
                wayPoints.Add(new Vector2(540 + 200 * j, 360));

                var brickM = new EnemyLegoBrick(new Vector2(-100 + (1480) * j, 360), 200 * Vector2.UnitX,
                    Screen, TimeSpan.FromSeconds(22), 0f, new Color(150, 100, 255));

                Enemies.AddRange(EnemyLegoBrick.SetWayPoints(EnemyLegoBrick.RectangleSpawn(brickM, 1, 22),
                    wayPoints, false, brickM.Position));

                PowerUps.Add(new MultiUp(new Vector2(640, 160 + 400 * j), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(24), 3));
            }

            PowerUps.Add(new DoubleProjectileRate(new Vector2(640, 360), Vector2.Zero,
                Screen, TimeSpan.FromSeconds(24)));

            for (int j = 0; j < 2; j++)
            {
                // Two snakes enter from above the screen at y=-100, paired with the two below at
                // y=820.
                Enemies.Add(new EnemySnake(new Vector2(640, -100), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(24), 10, 3));
            }

            for (int j = 0; j < 2; j++)
            {
                Enemies.Add(new EnemySnake(new Vector2(640, -100 + 920), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(24), 10, 3));
            }

            for (int i = 0; i < 9; i++)
            {
                // With i from 0 to 8, (i-4)*50 runs from -200 to 200, stacking nine kamikazes at
                // x=1300 from y=160 to y=560.
                Enemies.Add(new EnemyKamikaze(new Vector2(-100 + 1400, 360 + (i-4)*50), 
                    Screen, TimeSpan.FromSeconds(38), Color.White,
                    0));
            }

            Enemies.Add(new EnemySnake(new Vector2(-100, 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(39), 30, -3));

            Enemies.Add(new EnemySnake(new Vector2(-100, 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(39), 30, -3));

            // This power-up and the health pack below start at x=1300 and drift left at 100 units
            // per second.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(-100 + 1400, 360), Vector2.UnitX*-100,
                Screen, TimeSpan.FromSeconds(45)));

            PowerUps.Add(new HealthPack(new Vector2(-100 + 1400, 360), Vector2.UnitX*-100,
                Screen, TimeSpan.FromSeconds(46), 5));

            Enemies.Add(new EnemyFakePlayer(new Vector2(-100 + (1480) * Random.Next(0, 2), 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(47), false));

            // 1.
            var wayPoints2 = new List<Vector2>();
            wayPoints2.Add(new Vector2(640, 360));

            // The box formation starts right of the screen at x=1700 with a leftward velocity and
            // steers to the centre waypoint.
            var brickM2 = new EnemyLegoBrick(new Vector2(1700, 360), -100 * Vector2.UnitX,
                Screen, TimeSpan.FromSeconds(66), 0f, new Color(255, 80, 00));

            Enemies.AddRange(EnemyLegoBrick.SetWayPoints(EnemyLegoBrick.BoxSpawn(brickM2, 24, 16),
                wayPoints2, false, brickM2.Position));

            // 2.
            Enemies.Add(new EnemyFakePlayer(new Vector2(640, -100 + (920) * Random.Next(0, 2)), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(77), false));

            Enemies.Add(new EnemyFakePlayer(new Vector2(640, -100 + (920) * Random.Next(0, 2)), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(82), false));

            // 3.
            double angle = 0;
            // The angle is increased before it is used, so the six enemies sit at 60°, 120° and so
            // on up to 360°, each 700 units from the centre (640, 360).
            for (int j = 0; j < 6; j++)
            {
                angle += (2*Math.PI)/6;
                var position = 700*new Vector2((float) Math.Cos(angle), (float) Math.Sin(angle)) + new Vector2(640, 360);

                var fakePlayer =
                    new EnemyFakePlayer(position, -300*new Vector2((float) Math.Cos(angle), (float) Math.Sin(angle)),
                        Screen, TimeSpan.FromSeconds(110), false);

                // The two waypoints are the centre plus and minus the velocity vector. For the
                // first enemy at 60°, the velocity is about (-150, -259.8), which gives waypoints
                // (490, 100.2) and (790, 619.8).
                fakePlayer.WaypointSystem = new WaypointSystem(fakePlayer,
                    new List<Vector2>() {fakePlayer.Velocity + new Vector2(640, 360),
                        -fakePlayer.Velocity + new Vector2(640, 360)}, true);

                Enemies.Add(fakePlayer);
            }

            // DoubleDamage drops at 110, 118 and 126 s. The loop below drops DoubleProjectileRate
            // in the corner at 110 and 118 s.
            for (int i = 0; i < 3; i++)
            {
                PowerUps.Add(new DoubleDamage(new Vector2(640, 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(110 + 8*i)));
            }

            for (int i = 0; i < 2; i++)
            {
                PowerUps.Add(new DoubleProjectileRate(new Vector2(178, 122), Vector2.Zero,
                        Screen, TimeSpan.FromSeconds(110 + 8 * i)));
            }

            // 4.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(228, 172), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(136)));

            // Placed 376 units below the power-up above it, at y=548.
            PowerUps.Add(new HealthPack(new Vector2(228, 172+376), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(136), 5));

            // 5.
            Enemies.Add(new EnemyFlower(new Vector2(-100, 360), Vector2.Zero,
                Screen, TimeSpan.FromSeconds(144),300, 50, 0.02f, 3));
            // The two flowers are mirrored: one starts left of the screen and one right of it,
            // with opposite signs on the 0.02 argument.
            Enemies.Add(new EnemyFlower(new Vector2(MainGame.TargetResolutionWidth + 100, 360), Vector2.Zero,
                Screen, TimeSpan.FromSeconds(144), 300, 50, -0.02f, 3));

            PowerUps.Add(new DoubleProjectileRate(new Vector2(540, 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(153)));
            PowerUps.Add(new DoubleDamage(new Vector2(640, 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(153)));
            PowerUps.Add(new HomingMissiles(new Vector2(740, 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(153)));

            // Five enemies share one spawn point above the left corner at 155 s, two seconds after
            // the three-power-up drop.
            for (int j = 0; j < 5; j++)
            {
                Enemies.Add(new EnemyFakePlayer(new Vector2(-100, -100), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(155), false));
            }

            // 6.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(540, 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(168)));
            PowerUps.Add(new DoubleDamage(new Vector2(640, 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(168)));
            PowerUps.Add(new HomingMissiles(new Vector2(740, 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(168)));

            for (int j = 0; j < 5; j++)
            {
                Enemies.Add(new EnemyFakePlayer(new Vector2(-100, -100), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(168), false));
            }

            // 7.
            PowerUps.Add(new HealthPack(new Vector2(640, 360), Vector2.Zero,
                    Screen, TimeSpan.FromSeconds(185), 5));
            // 8.
            MultiplierToggles.Add(TimeSpan.FromSeconds(196));
            // The boss spawns at 196 s, the same moment as the multiplier toggle added just above.
            boss = new EnemyTetrisBoss(Screen, TimeSpan.FromSeconds(196));
            Enemies.Add(boss);

            // 9.
            GridSwitchTimes.Add(TimeSpan.Zero);
            // With the boss at 196 s and LevelDelay at 2 s, this works out to 196 - 2 + 2 = 196 s.
            // The first entry at TimeSpan.Zero covers the level start.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(2) + LevelDelay);
        }
    }
}
