/*
 * Builds a level on the retro screen style. It adds a yellow star backdrop, sets grid colors and
 * supplies a tip. CreateLevel fills the Enemies and PowerUps lists with objects that each carry
 * their own spawn time, from 4 s up to a star boss at 148 s. Completed reads the boss field that
 * CreateLevel assigns, so CreateLevel has to run before Completed is queried. How many late stars
 * and health packs are added depends on the number of logical players.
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
using Microsoft.Xna.Framework.Media;

#endregion

namespace MagneticWars
{
    class Level6Impossible : Level
    {
        /// <summary>
        /// Set in CreateLevel and read by Completed to compare elapsed time against the boss's
        /// spawn time; null until then.
        /// </summary>
        private EnemyStarBoss boss;

        public override bool Completed
        {
            get
            {
                // Both tests are needed because the enemy list can be empty in the gaps between
                // waves. Only after the boss's 148 s spawn time has passed does an empty list end
                // the level.
                return ElapsedTime > boss.SpawnTime && this.Screen.Enemies.Count == 0;
            }
        }

        public override bool UsingRetroScreen
        {
            get { return true; }
        }

        protected override void CreateStarScreen()
        {
            // The last color is white with alpha 25 of 255, so the tint is nearly transparent.
            this.Screen.ScreenManager.AddScreen(new StarScreenRetroNew(Color.Yellow, 75, 12, new Color((byte)255, (byte)255, (byte)255, (byte)25)), null);
        }

        protected override void CreateRectangleGrid()
        {
            this.Screen.RectangleGridNew = new RectangleGridNew(this.Screen, new Color(20, 20, 20), new Color(255, 255, 120), Color.Black, new Color(150, 150, 0), true);
        }

        public override string GetLevelTip()
        {
            return "Are you still the star?";
        }

        protected override void CreateLevel()
        {
            // Five points tracing a U across the field. This one list instance is handed to every
            // star built at 4 s, 114 s and 122 s, so editing it changes all of their paths.
            List<Vector2> cornerWaypoints = new List<Vector2>();
            cornerWaypoints.Add(new Vector2(250, 180));
            cornerWaypoints.Add(new Vector2(250, 400));
            cornerWaypoints.Add(new Vector2(640, 560));
            cornerWaypoints.Add(new Vector2(1050, 400));
            cornerWaypoints.Add(new Vector2(1050, 180));

            // Four stars enter from (640, -50) one second apart, at spawn times 4, 5, 6 and 7 s.
            for (int i = 0; i < 4; i++)
            {
                EnemySmallStar star = new EnemySmallStar(new Vector2(640, -50), new Vector2(0, 80), this.Screen, TimeSpan.FromSeconds(4 + i), 8);
                star.WaypointSystem = new WaypointSystem(star, cornerWaypoints, true);
                Enemies.Add(star);
            }

            // Five stars all spawn at 15 s at x = 240, 440, 640, 840 and 1040. Each gets one
            // waypoint at y = 180 straight below its start.
            for (int i = 0; i < 5; i++)
            {
                EnemySmallStar star = new EnemySmallStar(new Vector2(240 + 200 * i, -50), new Vector2(100, 0), this.Screen, TimeSpan.FromSeconds(15), 8);
                List<Vector2> waypoints = new List<Vector2>();
                waypoints.Add(new Vector2(240 + 200 * i, 180));
                star.WaypointSystem = new WaypointSystem(star, waypoints, false);
                Enemies.Add(star);
            }

            // Four spirals rise from y = 770 at x = 280, 520, 760 and 1000 at 40 s. The next loop
            // sends a mirrored set down from y = -50 at 52 s, with the last argument flipped to
            // false.
            for (int i = 0; i < 4; i++)
            {
                Enemies.Add(new EnemySpiral(new Vector2(280 + 240 * i, 770), new Vector2(0f, -80), this.Screen, TimeSpan.FromSeconds(40), Random.NextColor(), true));
            }

            for (int i = 0; i < 4; i++)
            {
                Enemies.Add(new EnemySpiral(new Vector2(280 + 240 * i, -50), new Vector2(0f, 80), this.Screen, TimeSpan.FromSeconds(52), Random.NextColor(), false));
            }

            PowerUps.Add(new HealthPack(new Vector2(740, -50), new Vector2(0, 100), this.Screen, TimeSpan.FromSeconds(60), 3f));

            // Four hexagons at 62 s, one from each corner, each heading to a single waypoint in
            // its own quarter. waypointsHex is rebuilt for each hexagon, so none of them share a
            // list.
            EnemyHexagon hexagon = new EnemyHexagon(new Vector2(-50, -50), new Vector2(100, 0), this.Screen, TimeSpan.FromSeconds(62), Color.LemonChiffon);
            List<Vector2> waypointsHex = new List<Vector2>();
            waypointsHex.Add(new Vector2(180, 120));
            hexagon.WaypointSystem = new WaypointSystem(hexagon, waypointsHex, false);
            Enemies.Add(hexagon);

            hexagon = new EnemyHexagon(new Vector2(1330, -50), new Vector2(100, 0), this.Screen, TimeSpan.FromSeconds(62), Color.LemonChiffon);
            waypointsHex = new List<Vector2>();
            waypointsHex.Add(new Vector2(1100, 120));
            hexagon.WaypointSystem = new WaypointSystem(hexagon, waypointsHex, false);
            Enemies.Add(hexagon);

            hexagon = new EnemyHexagon(new Vector2(-50, 770), new Vector2(100, 0), this.Screen, TimeSpan.FromSeconds(62), Color.LemonChiffon);
            waypointsHex = new List<Vector2>();
            waypointsHex.Add(new Vector2(180, 600));
            hexagon.WaypointSystem = new WaypointSystem(hexagon, waypointsHex, false);
            Enemies.Add(hexagon);

            hexagon = new EnemyHexagon(new Vector2(1330, 770), new Vector2(100, 0), this.Screen, TimeSpan.FromSeconds(62), Color.LemonChiffon);
            waypointsHex = new List<Vector2>();
            waypointsHex.Add(new Vector2(1100, 600));
            hexagon.WaypointSystem = new WaypointSystem(hexagon, waypointsHex, false);
            Enemies.Add(hexagon);

            // Four snakes at 65 s, one from the middle of each edge, each with its velocity
            // pointing inward.
            Enemies.Add(new EnemySnake(new Vector2(-50, 360), new Vector2(100, 0), this.Screen, TimeSpan.FromSeconds(65), 10, 1f));
            Enemies.Add(new EnemySnake(new Vector2(1330, 360), new Vector2(-100, 0), this.Screen, TimeSpan.FromSeconds(65), 10, 1f));
            Enemies.Add(new EnemySnake(new Vector2(640, -50), new Vector2(0, 100), this.Screen, TimeSpan.FromSeconds(65), 10, 1f));
            Enemies.Add(new EnemySnake(new Vector2(640, 770), new Vector2(0, -100), this.Screen, TimeSpan.FromSeconds(65), 10, 1f));

            // Each pass adds two stars at 81 s whose columns are 90 apart; for i = 0 they are x =
            // 210 and 300. Each star starts 20 left of its column, and the two walk their points
            // in opposite order (560 then 160 versus 160 then 560).
            for (int i = 0; i < 5; i++)
            {
                List<Vector2> waypointsStar = new List<Vector2>();
                waypointsStar.Add(new Vector2(210 + 180 * i, 560));
                waypointsStar.Add(new Vector2(210 + 180 * i, 160));

                EnemySmallStar star = new EnemySmallStar(new Vector2(190 + 180 * i, -50), new Vector2(40, 0), this.Screen, TimeSpan.FromSeconds(81), 8);
                star.WaypointSystem = new WaypointSystem(star, waypointsStar, true);
                Enemies.Add(star);

                waypointsStar = new List<Vector2>();
                waypointsStar.Add(new Vector2(300 + 180 * i, 160));
                waypointsStar.Add(new Vector2(300 + 180 * i, 560));
                star = new EnemySmallStar(new Vector2(280 + 180 * i, 770), new Vector2(-40, 0), this.Screen, TimeSpan.FromSeconds(81), 8);
                star.WaypointSystem = new WaypointSystem(star, waypointsStar, true);
                Enemies.Add(star);
            }

            PowerUps.Add(new DoubleProjectileRate(new Vector2(-50, 360), new Vector2(80, 0), this.Screen, TimeSpan.FromSeconds(85)));
            PowerUps.Add(new IncreasedArmor(new Vector2(1330, 360), new Vector2(-80, 0), this.Screen, TimeSpan.FromSeconds(85)));

            // The extra health pack at 113 s is added only when exactly one logical player is
            // present.
            if (this.Screen.LogicalPlayers.Length == 1)
            {
                PowerUps.Add(new HealthPack(new Vector2(640, -50), new Vector2(0, 100), this.Screen, TimeSpan.FromSeconds(113), 3f));
            }

            // Two players get four stars in each late wave; any other player count gets three.
            int enemiesCount = this.Screen.LogicalPlayers.Length == 2 ? 4 : 3;

            for (int i = 0; i < enemiesCount; i++)
            {
                // Spawns step by half a second: 114, 114.5 and 115 s, plus 115.5 s with two
                // players. The loop at 122 s repeats this pattern.
                EnemySmallStar star = new EnemySmallStar(new Vector2(640, -50), new Vector2(-160, 0), this.Screen, TimeSpan.FromSeconds(114 + 0.5 * i), 8);
                star.WaypointSystem = new WaypointSystem(star, cornerWaypoints, true);
                Enemies.Add(star);
            }

            PowerUps.Add(new DoubleDamage(new Vector2(640, -50), new Vector2(0, 100), this.Screen, TimeSpan.FromSeconds(118)));

            for (int i = 0; i < enemiesCount; i++)
            {
                EnemySmallStar star = new EnemySmallStar(new Vector2(640, -50), new Vector2(-160, 0), this.Screen, TimeSpan.FromSeconds(122 + 0.5 * i), 8);
                star.WaypointSystem = new WaypointSystem(star, cornerWaypoints, true);
                Enemies.Add(star);
            }

            MultiplierToggles.Add(TimeSpan.FromSeconds(148));

            boss = new EnemyStarBoss(new Vector2(640, -100), new Vector2(-80, 0), this.Screen, TimeSpan.FromSeconds(148), 8, 100);
            Enemies.Add(boss);

            // Grid switch points are at the start and 3 s before the boss, that is 145 s. The
            // second is derived from boss.SpawnTime, so it follows any change to the boss's time.
            GridSwitchTimes.Add(TimeSpan.Zero);
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(3));
        }
    }
}
