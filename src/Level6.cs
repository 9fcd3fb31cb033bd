/*
 * Builds the sixth level's timed schedule of enemies, power-ups, a multiplier toggle and grid
 * switches, ending with a star boss at 154 s. The level is completed once the boss's spawn time
 * has passed and the screen holds no enemies. CreateLevel must have run first, because Completed
 * reads the boss it creates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace MagneticWars
{
	class Level6 : Level
	{
		EnemyStarBoss boss;

		public override bool Completed
		{
			get
			{
				// The time check matters because the screen can be empty between waves before the
				// boss arrives.
				return ElapsedTime > boss.SpawnTime && Screen.Enemies.Count == 0;
			}
		}

		protected override void CreateStarScreen()
		{
			Screen.ScreenManager.AddScreen(new StarScreenNew(Color.Yellow, 75, 12, new Color(255, 255, 255, 25)), null);
		}

		protected override void CreateRectangleGrid()
		{
			Screen.RectangleGridNew = new RectangleGridNew(Screen, new Color(20, 20, 20), new Color(255, 255, 120), Color.Black, new Color(150, 150, 0), false);
		}

		public override string GetLevelTip()
		{
			return "Who's the star?";
		}

		protected override void CreateLevel()
		{
			// Path shared by three star waves below.
			List<Vector2> waypoints = new List<Vector2>();
			waypoints.Add(new Vector2(900, 250));
			waypoints.Add(new Vector2(400, 250));
			waypoints.Add(new Vector2(200, 360));
			waypoints.Add(new Vector2(400, 570));
			waypoints.Add(new Vector2(900, 570));
			// Three stars enter from the right at 4, 5 and 6 s.
			for (int i = 0; i < 3; ++i)
			{
				EnemySmallStar star = new EnemySmallStar(new Vector2(1350, 360), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(4 + i), 8);
				star.WaypointSystem = new WaypointSystem(star, waypoints, true);
				Enemies.Add(star);
			}
			for (int i = 0; i < 5; ++i)
			{
				// Five stars at 15 s in rows y 120..600. Each has one waypoint at x 1050 in its
				// own row.
				EnemySmallStar star = new EnemySmallStar(new Vector2(1350, 120 + 120 * i), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(15), 8);
				List<Vector2> paths = new List<Vector2>();
				paths.Add(new Vector2(1050, 120 + 120 * i));
				star.WaypointSystem = new WaypointSystem(star, paths, false);
				Enemies.Add(star);
			}
			for (int i = 0; i < 4; ++i)
			{
				Enemies.Add(new EnemySpiral(new Vector2(-50, 180 + 120 * i), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(35), Random.NextColor(), true));
			}
			for (int i = 0; i < 4; ++i)
			{
				Enemies.Add(new EnemySpiral(new Vector2(1330, 180 + 120 * i), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(48), Random.NextColor(), false));
			}
			// The health pack is worth 5 for a single player and 3 otherwise.
			if (Screen.LogicalPlayers.Length == 1)
			{
				PowerUps.Add(new HealthPack(new Vector2(1320, 240), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(58), 5));
			}
			else
			{
				PowerUps.Add(new HealthPack(new Vector2(1320, 240), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(58), 3));
			}
			{
				// Each brace block scopes its own hexagon and path. At 62 s, four hexagons enter
				// from the corners, each heading to one inner point.
				EnemyHexagon hexagon = new EnemyHexagon(new Vector2(-50, -50), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(62), Color.LemonChiffon);
				var paths1 = new List<Vector2>() { new Vector2(180, 120) };
				hexagon.WaypointSystem = new WaypointSystem(hexagon, paths1, false);
				Enemies.Add(hexagon);
			}
			{
				EnemyHexagon hexagon = new EnemyHexagon(new Vector2(1330, -50), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(62), Color.LemonChiffon);
				var paths1 = new List<Vector2>() { new Vector2(1100, 120) };
				hexagon.WaypointSystem = new WaypointSystem(hexagon, paths1, false);
				Enemies.Add(hexagon);
			}
			{
				EnemyHexagon hexagon = new EnemyHexagon(new Vector2(-50, 770), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(62), Color.LemonChiffon);
				var paths1 = new List<Vector2>() { new Vector2(180, 600) };
				hexagon.WaypointSystem = new WaypointSystem(hexagon, paths1, false);
				Enemies.Add(hexagon);
			}
			{
				EnemyHexagon hexagon = new EnemyHexagon(new Vector2(1330, 770), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(62), Color.LemonChiffon);
				var paths1 = new List<Vector2>() { new Vector2(1100, 600) };
				hexagon.WaypointSystem = new WaypointSystem(hexagon, paths1, false);
				Enemies.Add(hexagon);
			}
			// At 65 s, four snakes enter from the middle of each edge, moving inward.
			Enemies.Add(new EnemySnake(new Vector2(-50, 360), new Vector2(100, 0), Screen, TimeSpan.FromSeconds(65), 10, 1));
			Enemies.Add(new EnemySnake(new Vector2(1330, 360), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(65), 10, 1));
			Enemies.Add(new EnemySnake(new Vector2(640, -50), new Vector2(0, 100), Screen, TimeSpan.FromSeconds(65), 10, 1));
			Enemies.Add(new EnemySnake(new Vector2(640, 770), new Vector2(0, -100), Screen, TimeSpan.FromSeconds(65), 10, 1));
			for (int i = 0; i < 4; ++i)
			{
				// At 81 s, pairs of stars weave between x 180 and 1100: those from the left in
				// rows 120..480, those from the right in rows 180..540.
				var paths4 = new List<Vector2>() { new Vector2(180, 120 + 120 * i), new Vector2(1100, 120 + 120 * i) };
				var star1 = new EnemySmallStar(new Vector2(-50, 120 + 120 * i), new Vector2(40, 0), Screen, TimeSpan.FromSeconds(81), 10);
				star1.WaypointSystem = new WaypointSystem(star1, paths4, true);
				Enemies.Add(star1);
				paths4 = new List<Vector2>() { new Vector2(1100, 180 + 120 * i), new Vector2(180, 180 + 120 * i) };
				star1 = new EnemySmallStar(new Vector2(1330, 180 + 120 * i), new Vector2(-40, 0), Screen, TimeSpan.FromSeconds(81), 10);
				star1.WaypointSystem = new WaypointSystem(star1, paths4, true);
				Enemies.Add(star1);
			}
			PowerUps.Add(new DoubleProjectileRate(new Vector2(640, -50), new Vector2(0, 80), Screen, TimeSpan.FromSeconds(85)));
			for (int i = 0; i < 4; ++i)
			{
				// Four fast stars follow the shared path at 114, 114.5, 115 and 115.5 s. The next
				// loop adds five more from 122 to 124 s.
				EnemySmallStar star = new EnemySmallStar(new Vector2(1350, 360), new Vector2(-160, 0), Screen, TimeSpan.FromSeconds(114 + 0.5 * i), 10);
				star.WaypointSystem = new WaypointSystem(star, waypoints, true);
				Enemies.Add(star);
			}
			PowerUps.Add(new DoubleDamage(new Vector2(1330, 240), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(118)));
			for (int i = 0; i < 5; ++i)
			{
				EnemySmallStar star = new EnemySmallStar(new Vector2(1350, 360), new Vector2(-160, 0), Screen, TimeSpan.FromSeconds(122 + 0.5 * i), 10);
				star.WaypointSystem = new WaypointSystem(star, waypoints, true);
				Enemies.Add(star);
			}
			PowerUps.Add(new HealthPack(new Vector2(1330, 540), new Vector2(-100, 0), Screen, TimeSpan.FromSeconds(149), 3));
			// The multiplier toggles at the boss's spawn time.
			MultiplierToggles.Add(TimeSpan.FromSeconds(154));
			{
				boss = new EnemyStarBoss(new Vector2(1400, 360), new Vector2(-80, 0), Screen, TimeSpan.FromSeconds(154));
				Enemies.Add(boss);
			}
			// The grid switches at the start and 3 s before the boss, at 151 s.
			GridSwitchTimes.Add(TimeSpan.Zero);
			GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(3));
		}
	}
}
