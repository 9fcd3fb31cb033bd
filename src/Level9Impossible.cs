/*
 * Builds a scripted level. CreateLevel fills the inherited Enemies and PowerUps lists with objects
 * that each carry a spawn time, grouped in phases from time zero up to a boss at 175 seconds.
 * Completed reads the boss field that CreateLevel assigns last, so CreateLevel must run before
 * Completed is queried; until then boss is null and the property would throw. One local,
 * direction, flips sign inside several loops and carries over from phase to phase. Its sign is
 * back to +100 at the start of every loop that uses it, because each of those loops flips it an
 * even number of times. A few spawns depend on whether more than one logical player is present.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class Level9Impossible : Level
    {
        /// <summary>
        /// Kept as a field so Completed can test the boss's spawn time and health after CreateLevel
        /// has built it.
        /// </summary>
        EnemyBullyBoss boss;

        /// <summary>
        /// Both conditions must hold. Elapsed time must pass the boss spawn time (175 s), so
        /// whatever Health reads before the boss appears, the level cannot count as complete
        /// earlier.
        /// </summary>
        public override bool Completed { get { return this.ElapsedTime > boss.SpawnTime && boss.Health <= 0; } }

        protected override void CreateStarScreen()
        {
            this.Screen.ScreenManager.AddScreen(new StarScreenNew(new Color(255, 0, 150), 150, 12, new Color(200, 100, 255, 40)));
        }

        protected override void CreateRectangleGrid()
        {
            this.Screen.RectangleGridNew = new RectangleGridNew(this.Screen, Color.Black, Color.White, Color.Black, Color.DarkBlue, true);
        }

        public override String GetLevelTip()
        {
            return "Believe in yourself!";
        }

        /// <summary>
        /// Spawn times are absolute seconds from level start, and nothing is sorted, so adding
        /// order within a phase does not matter. Positions are mostly relative to
        /// GameConstants.VirtualWidth (the right edge) and half of
        /// LogicalPlayerState.PlayAreaHeight (the vertical centre).
        /// </summary>
        protected override void CreateLevel()
        {
            // Set before anything else because the last grid switch time is computed from
            // LevelDelay.
            LevelDelay = TimeSpan.FromSeconds(4);

            // Zero velocity and a zero spawn time leave this power-up standing at x = 300 from the
            // first moment.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(300f, LogicalPlayerState.PlayAreaHeight / 2.0f), Vector2.Zero, Screen, TimeSpan.FromSeconds(0)));

            float direction = 100f;

            // PHASE 1

            for (int i = 0; i < 6; i++)
            {
                // Phase 1 runs six waves at i seconds, spread by direction. The first brick group
                // uses 0 * direction, so it always stays centred. The MultiUp sits half a
                // direction off centre: +50 when i is even, -50 when i is odd.
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f + 0 * direction), 
                    new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(i + 0.5), 0f, Color.PaleGreen),
                    5, 1));
                PowerUps.Add(new MultiUp(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f + direction / 2.0f),
                    new Vector2(-250f, 0f), Screen, TimeSpan.FromSeconds(1 + i), 5));
                // Offset by twice direction, so it alternates between centre+200 and centre-200,
                // opposite the MultiUp's side only by magnitude and never by sign.
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f + direction * 2), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(i), 0f, new Color(255, 100, 150)), 2, 7));
                // These circles enter from the left edge (x = -100) moving right, ten seconds
                // after the matching wave, at 10 through 15 s.
                Enemies.Add(new EnemyCircle(new Vector2(-100f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(100f, 0f), this.Screen, TimeSpan.FromSeconds(i + 10), Color.OrangeRed));
                // The y offset here is four times direction from half of VirtualHeight, not of
                // PlayAreaHeight, so the snakes alternate between +400 and -400 from that line.
                Enemies.Add(new EnemySnake(new Vector2(900f, GameConstants.VirtualHeight / 2.0f + direction * 4), Vector2.Zero, Screen, TimeSpan.FromSeconds(i), 6, -3f));
                // The spawn time does not use i, so all six kamikazes appear together at 14 s at
                // the same point.
                Enemies.Add(new EnemyKamikaze(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f), Screen, TimeSpan.FromSeconds(14), Color.White, 0f));
                // Flipping six times returns direction to +100 after the loop.
                direction = -direction;
            }

            PowerUps.Add(new HealthPack(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(23), 5f));

            // The second DoubleProjectileRate at 24 s is only given when more than one player is
            // present.
            if (Screen.LogicalPlayers.Length > 1)
            {
                PowerUps.Add(new DoubleProjectileRate(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(24)));
            }

            // PHASE 2

            for (int i = 0; i < 4; i++)
            {
                // Phase 2 sends paired brick groups at x = 640, one from above the screen moving
                // down and one from below moving up, at 24, 26, 28 and 30 s.
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(640f, -50), new Vector2(0f, 100f), this.Screen, TimeSpan.FromSeconds(24 + 2 * i), 0f, Color.PaleTurquoise), 40, 1));
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(640f, 50 + GameConstants.VirtualHeight), new Vector2(0f, -100f), this.Screen, TimeSpan.FromSeconds(24 + 2 * i), 0f, Color.PaleTurquoise), 40, 1));
                // The circles are placed 30 past the right edge and arrive at 32 to 35 s, after
                // the brick pairs.
                Enemies.Add(new EnemyCircle(new Vector2(GameConstants.VirtualWidth + 30, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-120, 0), this.Screen, TimeSpan.FromSeconds(32 + i), new Color(255, 200, 50)));
            }
            // The box and the two MultiUps all move at -200, so the 100-unit gaps at x = 1400,
            // 1500 and 1600 stay fixed while they cross.
            Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(1500f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), this.Screen, TimeSpan.FromSeconds(38), 0f, Color.White), 20, 10));
            PowerUps.Add(new MultiUp(new Vector2(1400f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(38), 5));
            PowerUps.Add(new MultiUp(new Vector2(1600f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(38), 5));

            // PHASE 3

            List<Vector2> waypoints = new List<Vector2>();
            // Phase 3 path for the lower group: it starts 50 below centre, then goes to y = 122,
            // then left to x = 400.
            waypoints.Add(new Vector2(1100f, LogicalPlayerState.PlayAreaHeight / 2.0f + 50));
            waypoints.Add(new Vector2(GameConstants.VirtualWidth - 300, 122f));
            waypoints.Add(new Vector2(400f, 122f));

            for (int i = 0; i < 10; i++)
            {
                // Each circle gets its own WaypointSystem over the shared list. They spawn one per
                // second from 40.5 to 49.5 s.
                EnemyCircle e = new EnemyCircle(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f + 50), new Vector2(150f, 0), this.Screen, TimeSpan.FromSeconds(40.5 + i), new Color(255, 40, 100));
                e.WaypointSystem = new WaypointSystem(e, waypoints, false);
                Enemies.Add(e);
            }

            // A new list is assigned rather than clearing the old one, so the list object passed
            // to the first ten WaypointSystems is not altered.
            waypoints = new List<Vector2>();
            waypoints.Add(new Vector2(1100f, LogicalPlayerState.PlayAreaHeight / 2.0f - 50));
            waypoints.Add(new Vector2(GameConstants.VirtualWidth - 300, 598f));
            waypoints.Add(new Vector2(400f, 598f));

            for (int i = 0; i < 10; i++)
            {
                // Mirrors the first group 50 above centre with the same spawn times, so two
                // circles appear together each second.
                EnemyCircle e = new EnemyCircle(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f - 50), new Vector2(150, 0), this.Screen, TimeSpan.FromSeconds(40.5 + i), new Color(255, 40, 100));
                e.WaypointSystem = new WaypointSystem(e, waypoints, false);
                Enemies.Add(e);
            }

            // Repeats the phase 2 box layout at 60 s.
            Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(1500f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), this.Screen, TimeSpan.FromSeconds(60), 0f, Color.White), 20, 10));
            PowerUps.Add(new MultiUp(new Vector2(1400f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(60), 5));
            // Only the 1600 slot changes: a HealthPack with several players, otherwise a MultiUp.
            if (Screen.LogicalPlayers.Length > 1)
            {
                PowerUps.Add(new HealthPack(new Vector2(1600f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(60), 5f));
            }
            else
            {
                PowerUps.Add(new MultiUp(new Vector2(1600f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(60), 5));
            }

            // PHASE 4

            Color phase4LegoColor = new Color(255, 100, 200);

            // Phase 4 pairs a top-anchored group (at VerticalMargin) with a bottom-anchored group
            // (VirtualHeight minus VerticalMargin) every second from 65 to 68 s, with a different
            // last argument in each pair.
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnTop(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, GameConstants.VerticalMargin), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(65), 0f, phase4LegoColor), 2, 10));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnBottom(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, GameConstants.VirtualHeight - GameConstants.VerticalMargin), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(65), 0f, phase4LegoColor), 2, 8));
            
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnTop(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, GameConstants.VerticalMargin), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(66), 0f, phase4LegoColor), 2, 4));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnBottom(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, GameConstants.VirtualHeight - GameConstants.VerticalMargin), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(66), 0f, phase4LegoColor), 2, 12));

            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnTop(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, GameConstants.VerticalMargin), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(67), 0f, phase4LegoColor), 2, 6));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnBottom(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, GameConstants.VirtualHeight - GameConstants.VerticalMargin), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(67), 0f, phase4LegoColor), 2, 12));
            
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnTop(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, GameConstants.VerticalMargin), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(68), 0f, phase4LegoColor), 2, 13));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawnBottom(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, GameConstants.VirtualHeight - GameConstants.VerticalMargin), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(68), 0f, phase4LegoColor), 2, 8));

            // Two centred groups at 69 and 70 s follow the edge pairs.
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(69), 0f, phase4LegoColor), 2, 14));
            Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(70), 0f, phase4LegoColor), 2, 14));

            for (int i = 0; i < 6; i++)
            {
                // The y offset is three times direction (±300), and the vertical velocity is
                // -direction, always pointing back toward the centre. With i = 0 the spawn is at
                // centre+300 with velocity (-250, -100), and spawn times run 65.5 to 70.5 s.
                Enemies.Add(new EnemyHexagon(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f + 3 * direction), new Vector2(-250f, -direction), this.Screen, TimeSpan.FromSeconds(65.5 + i), Color.Yellow));
                direction = -direction;
            }

            // Both power-ups start at the same point but move at -100 and -50, so they drift apart
            // as they move.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f + 240), new Vector2(-100f, 0f), Screen, TimeSpan.FromSeconds(71)));
            PowerUps.Add(new HealthPack(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f + 240), new Vector2(-50f, 0f), Screen, TimeSpan.FromSeconds(71), 5f));

            // PHASE 5

            for (int i = 0; i < 5; i++)
            {
                // Phase 5: the inner loop adds two snakes with the same spawn time, one at +300
                // and one at -300 from centre. The times are 73 + 0.3 * i, for example 73.6 s when
                // i = 2. Ten flips leave direction at +100.
                for (int j = 0; j < 2; j++)
                {
                    Enemies.Add(new EnemySnake(new Vector2(-100, LogicalPlayerState.PlayAreaHeight / 2.0f + 3 * direction), Vector2.Zero, Screen, TimeSpan.FromSeconds(73 + 0.3 * i), 6, -3f));
                    direction = -direction;
                }
            }

            // The spawn time of 72.5 s puts this power-up ahead of the first snake wave.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-250f, 0f), Screen, TimeSpan.FromSeconds(72.5)));

            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // Same mirrored layout as the previous loop, one second later (74 to 75.2 s),
                    // with different trailing arguments (8, 3f instead of 6, -3f).
                    Enemies.Add(new EnemySnake(new Vector2(-100, LogicalPlayerState.PlayAreaHeight / 2.0f + 3 * direction), Vector2.Zero, Screen, TimeSpan.FromSeconds(74 + 0.3 * i), 8, 3f));
                    direction = -direction;
                }
            }

            PowerUps.Add(new DoubleProjectileRate(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-250f, 0f), Screen, TimeSpan.FromSeconds(82.5)));

            for (int i = 0; i < 3; i++)
            {
                // Three centred brick groups at 82, 84 and 86 s, with a DoubleProjectileRate at
                // 82.5 s.
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(82 + 2 * i), 0f, phase4LegoColor), 2, 20));
            }

            // PHASE 6

            for (int i = 0; i < 4; i++)
            {
                // Phase 6 hexagons spawn in reverse index order (93, 92, 91, 90 s) from the
                // top-left corner off screen. Each flies to one waypoint at y = 122 with x = 128 +
                // 50 * (2i + 1): 178, 278, 378 and 478.
                EnemyHexagon e = new EnemyHexagon(new Vector2(-50, -50), new Vector2(100f, 0), this.Screen, TimeSpan.FromSeconds(93 -i), new Color(50, 100, 255));
                List<Vector2> waypointList = new List<Vector2>();
                waypointList.Add(new Vector2(128 + 50 * (2 * i + 1), 122));
                e.WaypointSystem = new WaypointSystem(e, waypointList, false);
                Enemies.Add(e);

                // The lower twin spawns below the screen with the same time and x target. Its y
                // target is PlayAreaHeight - 122, which mirrors the upper row.
                EnemyHexagon e2 = new EnemyHexagon(new Vector2(-50, GameConstants.VirtualHeight + 50), new Vector2(100f, 0), this.Screen, TimeSpan.FromSeconds(93 -i), new Color(50, 100, 255));
                waypointList = new List<Vector2>();
                waypointList.Add(new Vector2(128 + 50 * (2 * i + 1), LogicalPlayerState.PlayAreaHeight - 122));
                e2.WaypointSystem = new WaypointSystem(e2, waypointList, false);
                Enemies.Add(e2);
            }

            // Two boxes overlap at x = 1500 at 95 s with different size arguments, flanked by
            // power-ups at 1400 and 1600 that move at the same speed.
            Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(1500f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), this.Screen, TimeSpan.FromSeconds(95), 0f, Color.White), 20, 10));
            Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(1500f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), this.Screen, TimeSpan.FromSeconds(95), 0f, Color.PaleGreen), 18, 8));

            PowerUps.Add(new DoubleProjectileRate(new Vector2(1400f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(95)));
            PowerUps.Add(new MultiUp(new Vector2(1600f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(95), 5));

            for (int i = 0; i < 4; i++)
            {
                // Four centred brick groups, one per second from 100 to 103 s, followed by
                // DoubleDamage at 102 s and DoubleProjectileRate at 103 s.
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(100 + i), 0f, phase4LegoColor), 2, 24));
            }

            PowerUps.Add(new DoubleDamage(new Vector2(1600f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(102)));
            PowerUps.Add(new DoubleProjectileRate(new Vector2(1600f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(-200f, 0f), Screen, TimeSpan.FromSeconds(103)));

            // PHASE 7

            for (int i = 0; i < 10; i++)
            {
                // Phase 7: for i = 0 the bricks spawn at centre+100, a MultiUp follows at the same
                // height 0.5 s later, and a circle spawns at centre+300 moving (-200, -50), back
                // toward the centre. Signs swap on odd i, and ten flips leave direction at +100.
                Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f + direction), new Vector2(-250f, 0f), this.Screen, TimeSpan.FromSeconds(107 + i), 0f, new Color(50, 100, 255)), 2, 7));
                PowerUps.Add(new MultiUp(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f + direction), new Vector2(-250f, 0f), Screen, TimeSpan.FromSeconds(107.5 + i), 6));
                Enemies.Add(new EnemyCircle(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f + 3 * direction), new Vector2(-200, -direction / 2), this.Screen, TimeSpan.FromSeconds(107 + i), Color.White));   
                direction = -direction;
            }

            for (int i = 0; i < 4; i++)
            {
                // Four snakes from one point, 0.1 s apart (117.0 to 117.3 s).
                Enemies.Add(new EnemySnake(new Vector2(GameConstants.VirtualWidth, GameConstants.VirtualHeight / 2.0f), Vector2.Zero, Screen, TimeSpan.FromSeconds(117 + 0.1 * i), 1, 3f));
            }
            
            // This power-up enters from the left edge moving right.
            PowerUps.Add(new DoubleProjectileRate(new Vector2(-100f, LogicalPlayerState.PlayAreaHeight / 2.0f), new Vector2(200f, 0f), Screen, TimeSpan.FromSeconds(120)));
            
            // Thirty snakes along the top (y = -20) and thirty along the bottom, at x = 0, 30, …,
            // 870, all at 120 s.
            for (int i = 0; i < 30; i++)
            {
                Enemies.Add(new EnemySnake(new Vector2(30 * i, -20), Vector2.Zero, Screen, TimeSpan.FromSeconds(120), 1, 3f));
                Enemies.Add(new EnemySnake(new Vector2(30 * i, 20 + GameConstants.VirtualHeight), Vector2.Zero, Screen, TimeSpan.FromSeconds(120), 1, 3f));
            }

            // With more than one player, two stationary power-ups appear at 127 s.
            if (Screen.LogicalPlayers.Length > 1)
            {
                PowerUps.Add(new DoubleProjectileRate(new Vector2(540f, LogicalPlayerState.PlayAreaHeight / 2.0f), Vector2.Zero, Screen, TimeSpan.FromSeconds(127)));
                PowerUps.Add(new IncreasedArmor(new Vector2(740f, LogicalPlayerState.PlayAreaHeight / 2.0f), Vector2.Zero, Screen, TimeSpan.FromSeconds(127)));
            }

            // Same rows as the 120 s wave at 130 s, with the last argument's sign reversed.
            for (int i = 0; i < 30; i++)
            {
                Enemies.Add(new EnemySnake(new Vector2(30 * i, -20), Vector2.Zero, Screen, TimeSpan.FromSeconds(130), 1, -3f));
                Enemies.Add(new EnemySnake(new Vector2(30 * i, 20 + GameConstants.VirtualHeight), Vector2.Zero, Screen, TimeSpan.FromSeconds(130), 1, -3f));
            }

            // PHASE 8
            double angle = 0;
            // Phase 8 builds four concentric rings of six hexagons with radii 50 * i (50 to 200),
            // centred 500 past the right edge. The angle is reset to π/6 per ring and advanced by
            // π/3 before each use, so the six points sit at π/2, 5π/6, … in 60° steps. All 24
            // spawn at 137 s and move left at 50.
            for (int i = 1; i < 5; i++)
            {
                angle = Math.PI / 6.0;
                for (int j = 0; j < 6; j++)
                {
                    angle += 2 * Math.PI / 6.0;
                    Vector2 position = (float)(50 * i) * new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) + new Vector2(GameConstants.VirtualWidth + 500, LogicalPlayerState.PlayAreaHeight / 2.0f);
                    Enemies.Add(new EnemyHexagon(position, new Vector2(-50, 0), Screen, TimeSpan.FromSeconds(137), Color.OrangeRed, (float)(3 * i), (float)(0.5 * i)));
                }
            }

            // PHASE 9
            MultiplierToggles.Add(TimeSpan.FromSeconds(175));

            // The boss is created after every other spawn and stored so Completed can test it. Its
            // spawn time of 175 s matches the multiplier toggle added just before.
            boss = new EnemyBullyBoss(new Vector2(GameConstants.VirtualWidth, LogicalPlayerState.PlayAreaHeight / 2.0f), Vector2.Zero, Screen, TimeSpan.FromSeconds(175));
            Enemies.Add(boss);

            GridSwitchTimes.Add(TimeSpan.Zero); // ensure the grid goes off
            // With LevelDelay at 4 s this evaluates to 175 - 2 + 4 = 177 s.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(2) + LevelDelay); // ensure it comes back on again when the boss dies
        }
    }
}
