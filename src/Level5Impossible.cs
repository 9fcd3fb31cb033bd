/*
 * Builds a scripted boss stage by filling the inherited Enemies and PowerUps lists with objects
 * that each carry their own spawn time, so the order of the Add calls does not set the order of
 * appearance. CreateLevel lays out waves from 0 s to the boss at 3:02, and also records a
 * multiplier toggle time and grid switch times. Completed depends on the boss field that
 * CreateLevel assigns, so CreateLevel must run before Completed is read. The star screen and grid
 * overrides give the level its black and red retro look.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
	//Confusion boss level
	class Level5Impossible : Level
    {
		/// <summary>
		/// Kept as a field so Completed can read its spawn time and health, and so CreateLevel can
		/// derive the second grid switch time from it.
		/// </summary>
		private EnemyConfusionBoss boss;

		/// <summary>
		/// Both tests are needed: the elapsed-time test stops the level finishing before the boss
		/// appears. The boss spawns at 2 min + 62 s = 3:02, so at 3:00 the level is not complete
		/// whatever the boss health reads.
		/// </summary>
		public override bool Completed
		{ get { return (ElapsedTime > boss.SpawnTime && boss.Health <= 0); } }

		public override bool UsingRetroScreen
		{ get { return true; } }

		protected override void CreateStarScreen()
		{
			// Red stars with a translucent white second colour, whose alpha is 40 out of 255.
			Screen.ScreenManager.AddScreen(new StarScreenRetroNew(Color.Red, 0, 10,
				new Color(255, 255, 255, 40)), null);
		}

		protected override void CreateRectangleGrid()
		{
			Screen.RectangleGridNew = new RectangleGridNew(Screen, Color.Black, Color.DarkRed,
				Color.Black, Color.DarkRed, true);
		}

		public override string GetLevelTip()
		{
			return "Are you a Super Player?";
		}

		/// <summary>
		/// Creates the enemies for this level
		/// </summary>
		protected override void CreateLevel()
		{
			//Level delay
			LevelDelay = TimeSpan.FromSeconds(2);

			// Shared by most of the red waves, the boss-stage alien and several circles and
			// hexagons, so changing it recolours all of them together.
			Color EnemyOuterColor = new Color(200, 0, 0);

			//Start with a flood of enemies to essentially start the level prepty high up
			Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(
				new EnemyLegoBrick(new Vector2(640, -100),
				new Vector2(0, 60), Screen, TimeSpan.FromSeconds(0), 0, EnemyOuterColor), 40, 1));

			// 114 * 2 = 228 pairs with 526 * 2 = 1052 below, 412 either side of 640. Both start at
			// y -150 and fall at speed 60, the same as the opening brick rectangle.
			PowerUps.Add(new MultiUp(new Vector2(114 * 2, -75 - 75), new Vector2(0, 60),
				Screen, TimeSpan.FromSeconds(0), 10));

			PowerUps.Add(new MultiUp(new Vector2(526 * 2, -75 - 75), new Vector2(0, 60),
				Screen, TimeSpan.FromSeconds(0), 10));

			//Add in initial alien that provides more multis and other power ups
			Enemies.Add(new EnemyLegoAlien(new Vector2(
				640, -200), new Vector2(0, 40), Screen,
				TimeSpan.FromSeconds(0), Color.White, EnemyOuterColor, 5, 0));

			// Appears 6 s in, at the same speed as the alien above.
			PowerUps.Add(new DoubleProjectileRate(new Vector2(
				640, -100), new Vector2(0, 40), Screen,
				TimeSpan.FromSeconds(6)));

			//Lots of rectangles
			Enemies.AddRange(EnemyLegoBrick.BoxSpawn(
				new EnemyLegoBrick(new Vector2(640, -100),
				new Vector2(0, 50), Screen, TimeSpan.FromSeconds(16), 0, Color.White), 6, 6));

			// Spawns at 16 s with the 6 by 6 box, at the same point and speed, so it arrives
			// inside the box.
			PowerUps.Add(new MultiUp(new Vector2(640, -100),
				new Vector2(0, 50), Screen, TimeSpan.FromSeconds(16), 15));


			//Rectangle of bricks straight down
			Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(
				new EnemyLegoBrick(new Vector2(640, -100),
				new Vector2(0, 50), Screen, TimeSpan.FromSeconds(19), 0, Color.White), 40, 2));

			//Powerups again
			PowerUps.Add(new MultiUp(new Vector2(240, -200), new Vector2(0, 30), Screen,
				TimeSpan.FromSeconds(16 + 7), 10));

			// Mirror of the pickup at x 240 (640 ± 400), both at 16 + 7 = 23 s.
			PowerUps.Add(new MultiUp(new Vector2(1040, -200),
				new Vector2(0, 30), Screen, TimeSpan.FromSeconds(16 + 7), 10));

			//Straight line of aliens (5)
			for (int i = 0; i < 5; ++i)
			{
				// Gives x = 640 + (i - 2) * 200, i.e. 240, 440, 640, 840, 1040.
				int SpawnDelay = 0;
				// The two outer aliens (i = 0 and 4) arrive at 23 s, one second after the inner
				// three at 22 s.
				if (i == 0 || i == 4)
				{ SpawnDelay = 1; }
				Enemies.Add(new EnemyLegoAlien(new Vector2(
					640 + (i - 2) * 200,
					-100), new Vector2(0, 30),
					Screen, TimeSpan.FromSeconds(16 + 6 + SpawnDelay), new
					Color(200, 0, 0), new Color(30, 30, 30), 2, 0));
			}

			//Powerup
			PowerUps.Add(new DoubleProjectileRate(new Vector2(
				640, -100), new Vector2(0, 30), Screen,
				TimeSpan.FromSeconds(24)));

			// Paired with the DoubleDamage below at 48 s and speed 150; the DoubleDamage starts 50
			// px lower.
			PowerUps.Add(new DoubleProjectileRate(new Vector2(
				640, -100), new Vector2(0, 150), Screen,
				TimeSpan.FromSeconds(48)));

			PowerUps.Add(new DoubleDamage(new Vector2(
				640, -50), new Vector2(0, 150), Screen,
				TimeSpan.FromSeconds(48)));

			//11 white aliens
			for (int i = 0; i < 11; ++i)
			{
				// Spread from x 140 to 1140 in steps of 100, all spawning at 50 s, each with its
				// own value from Random.Next(6, 25).
				Enemies.Add(new EnemyLegoAlien(new Vector2(
					640 + (i - 5) * 100,
					-100), new Vector2(0, 100),
					Screen, TimeSpan.FromSeconds(16 + 6 + 28), Color.White, Color.White,
					Random.Next(16 - 10, 16 + 10 - 1), 0));
			}

			// This pickup and the next spawn at 55 s.
			PowerUps.Add(new DoubleProjectileRate(new Vector2(
				640, -100), new Vector2(0, 150), Screen,
				TimeSpan.FromSeconds(16 + 6 + 33)));
			PowerUps.Add(new DoubleDamage(new Vector2(
				640, -50), new Vector2(0, 150), Screen,
				TimeSpan.FromSeconds(16 + 6 + 33)));

			//And 2 sets of 7
			for (int j = 0; j < 2; ++j)
			{
				// j = 0 and 1 give two identical rows at 57 s and 58 s, with x running from 340 to
				// 940.
				for (int i = 0; i < 7; ++i)
				{
					Enemies.Add(new EnemyLegoAlien(new Vector2(
						640 + (i - 3) * 100,
						-100), new Vector2(0, 100),
						Screen, TimeSpan.FromSeconds(16 + 6 + 35 + j), EnemyOuterColor,
						EnemyOuterColor, Random.Next(16 - 10, 16 + 10 - 1), 0));
				}
			}

			// Stationary at (640, 360), the same point used as Center for the rotating circles, at
			// 66 s.
			PowerUps.Add(new DoubleDamage(new Vector2(640, 360), Vector2.Zero, Screen,
				TimeSpan.FromSeconds(16 + 6 + 44)));

			//Angry circles:
			for (int i = 0; i < 5; ++i)
			{
				// Starts a column above the screen at x 440, y -50, -120 … -330. The single
				// waypoint y = 360 + (i - 2) * 70 spreads the five circles over 220 to 500,
				// centred on 360.
				EnemyCircle SpawnedEnemy = new EnemyCircle(
					new Vector2(640 - 200, -50 - 70 * i), new Vector2(0, 200), Screen, TimeSpan.FromSeconds(16 + 6 + 44), EnemyOuterColor);
				List<Vector2> Waypoints = new List<Vector2>();
				Waypoints.Add(new Vector2(640 - 200, 360 + (i - 2) * 70));
				SpawnedEnemy.WaypointSystem = new WaypointSystem(SpawnedEnemy, Waypoints, false);
				Enemies.Add(SpawnedEnemy);
			}

			// Mirror of the previous column at x 840, in white.
			for (int i = 0; i < 5; ++i)
			{
				EnemyCircle SpawnedEnemy = new EnemyCircle(
					new Vector2(640 + 200, -50 - 70 * i), new Vector2(0, 200), Screen, TimeSpan.FromSeconds(16 + 6 + 44), Color.White);
				List<Vector2> Waypoints = new List<Vector2>();
				Waypoints.Add(new Vector2(640 + 200, 360 + (i - 2) * 70));
				SpawnedEnemy.WaypointSystem = new WaypointSystem(SpawnedEnemy, Waypoints, false);
				Enemies.Add(SpawnedEnemy);
			}

			// Stationary at 70 s, as the hexagon columns start.
			PowerUps.Add(new DoubleDamage(new Vector2(640, 360), Vector2.Zero, Screen,
				TimeSpan.FromSeconds(16 + 6 + 48)));

			//Angry 5 hexagons: from both sides
			for (int i = 0; i < 5; ++i)
			{
				// Same vertical fan as the circle columns, at x 240 here and x 1040 in the next
				// loop.
				EnemyHexagon SpawnedEnemy = new EnemyHexagon(
					new Vector2(240, -50 - 70 * i), new Vector2(0, 200), Screen, TimeSpan.FromSeconds(16 + 6 + 48), Color.White);
				List<Vector2> Waypoints = new List<Vector2>();
				Waypoints.Add(new Vector2(240, 360 + (i - 2) * 70));
				SpawnedEnemy.WaypointSystem = new WaypointSystem(SpawnedEnemy, Waypoints, false);
				Enemies.Add(SpawnedEnemy);
			}

			for (int i = 0; i < 5; ++i)
			{
				EnemyHexagon SpawnedEnemy = new EnemyHexagon(
					new Vector2(1040, -50 - 70 * i), new Vector2(0, 200), Screen, TimeSpan.FromSeconds(16 + 6 + 48), EnemyOuterColor);
				List<Vector2> Waypoints = new List<Vector2>();
				Waypoints.Add(new Vector2(1040, 360 + (i - 2) * 70));
				SpawnedEnemy.WaypointSystem = new WaypointSystem(SpawnedEnemy, Waypoints, false);
				Enemies.Add(SpawnedEnemy);
			}

			// The three stacked pickups, 50 px apart, are staggered in time: the HealthPack
			// appears at 73 s, DoubleProjectileRate at 74 s and DoubleDamage at 75 s.
			PowerUps.Add(new DoubleDamage(new Vector2(640, 360 - 50), Vector2.Zero, Screen,
				TimeSpan.FromSeconds(16 + 6 + 53)));
			PowerUps.Add(new DoubleProjectileRate(new Vector2(640, 360), Vector2.Zero, Screen,
				TimeSpan.FromSeconds(16 + 6 + 53 - 1)));
			PowerUps.Add(new HealthPack(new Vector2(640, 360 + 50), Vector2.Zero, Screen,
				TimeSpan.FromSeconds(16 + 6 + 53 - 2), 5.0f));

			//Angry 13 hexagons: two rows (wider spread)
			for (int i = 0; i < 13; ++i)
			{
				// Thirteen hexagons at x 220 to 1060 in steps of 70, spawning at 75 s.
				EnemyHexagon SpawnedEnemy = new EnemyHexagon(
					new Vector2(640 + (i - 6) * 70, -50), new Vector2(0, 200), Screen,
					TimeSpan.FromSeconds(16 + 6 + 53), EnemyOuterColor);
				List<Vector2> Waypoints = new List<Vector2>();
				// Takes X from the enemy just built, so each hexagon falls straight down to y 578.
				// The next loop sends its row to y 142.
				Waypoints.Add(new Vector2(SpawnedEnemy.Position.X, 360 + 218));
				SpawnedEnemy.WaypointSystem = new WaypointSystem(SpawnedEnemy, Waypoints, false);
				Enemies.Add(SpawnedEnemy);
			}

			for (int i = 0; i < 13; ++i)
			{
				EnemyHexagon SpawnedEnemy = new EnemyHexagon(
					new Vector2(640 + (i - 6) * 70, -50), new Vector2(0, 200), Screen,
					TimeSpan.FromSeconds(16 + 6 + 53), Color.White);
				List<Vector2> Waypoints = new List<Vector2>();
				Waypoints.Add(new Vector2(SpawnedEnemy.Position.X, 360 - 218));
				SpawnedEnemy.WaypointSystem = new WaypointSystem(SpawnedEnemy, Waypoints, false);
				Enemies.Add(SpawnedEnemy);
			}

			//Rotating circles
			double AngleOffset = 0;
			// AngleOffset is stepped before use, so the ten circles sit at 36°, 72° … 360°, not
			// starting at 0°.
			for (int i = 0; i < 10; ++i)
			{
				AngleOffset += 2 * Math.PI / 10;

				Vector2 Offset = new Vector2((float)(Math.Cos(AngleOffset)),
					(float)(Math.Sin(AngleOffset)));
				Vector2 Center = new Vector2(640, 360);

				// Starts 600 px out along its ray and spawns at 1:25 = 85 s.
				EnemyCircle SpawnedEnemy = new EnemyCircle(Center + 600 * Offset,
					new Vector2(200, 0), Screen, TimeSpan.FromMinutes(1) + TimeSpan.FromSeconds(31 - 6),
					EnemyOuterColor);

				// The waypoints lie 200 px either side of Center on the same ray, so each circle's
				// path runs through the centre.
				SpawnedEnemy.WaypointSystem = new WaypointSystem(SpawnedEnemy,
					new List<Vector2> { Center + 200 * Offset, Center - 200 * Offset }, true);

				Enemies.Add(SpawnedEnemy);
			}

			//Powerups to keep you alive
			PowerUps.Add(new HomingMissiles(new Vector2(178, 122), Vector2.Zero, Screen,
				TimeSpan.FromMinutes(1) + TimeSpan.FromSeconds(34 - 6)));

			// Both this pickup and the HomingMissiles spawn at 1:28 = 88 s, at the left edge (x
			// 178), one high and one low.
			PowerUps.Add(new DoubleProjectileRate(new Vector2(178, 598), Vector2.Zero, Screen,
				TimeSpan.FromMinutes(1) + TimeSpan.FromSeconds(34 - 6)));

			//Second set of rotating circle
			for (int i = 0; i < 10; ++i)
			{
				// AngleOffset is not reset and ends the first loop at 2π, so this set reuses the
				// same ten angles.
				AngleOffset += 2 * Math.PI / 10;

				Vector2 Offset = new Vector2((float)(Math.Cos(AngleOffset)),
					(float)(Math.Sin(AngleOffset)));
				Vector2 Center = new Vector2(640, 360);

				// The zero multiplier makes every circle in this set start at Center, at 1:30 = 90
				// s.
				EnemyCircle SpawnedEnemy = new EnemyCircle(Center + 0 * Offset,
					new Vector2(200, 0), Screen, TimeSpan.FromMinutes(1) + TimeSpan.FromSeconds(36 - 6),
					EnemyOuterColor);

				SpawnedEnemy.WaypointSystem = new WaypointSystem(SpawnedEnemy,
					new List<Vector2>{ Center + 200 * Offset, Center - 200 * Offset }, true);

				Enemies.Add(SpawnedEnemy);
			}

			//More ridiculous numbers of enemies from both sides
			int AngryKamikazeTimeOffset = 10;
			// The sign is flipped at the end of each pass, so bricks alternate between x 440 and
			// 840 and circles between x 240 and 1040.
			float AngryKamikazeXOffset = -200.0f;
			// Brick spawn time is 60 + 52 + 1.5i - 10 s, so i = 0 gives 102 s and i = 19 gives
			// 130.5 s. The circles follow 0.75 s later.
			for (int i = 0; i < 20; ++i)
			{
				//Lego bricks in the center
				Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(
					new EnemyLegoBrick(new Vector2(640 + AngryKamikazeXOffset, -100),
					new Vector2(0, 200), Screen,
					TimeSpan.FromMinutes(1) + TimeSpan.FromSeconds(52d + 1.5f * i - AngryKamikazeTimeOffset), 0, EnemyOuterColor), 25, 2));

				// Passes 0 to 9 add one circle at y -100. From pass 10 on, a pair at y -50 and
				// -150 is added instead.
				if (i < 10)
				{
					//Circles in the center
					Enemies.Add(new EnemyCircle(new Vector2(640 + 2 * AngryKamikazeXOffset, -100),
							new Vector2(0, 200), Screen, TimeSpan.FromMinutes(1) + TimeSpan.FromSeconds(52.75d + 1.5f * i - AngryKamikazeTimeOffset),
						Color.White));
				}
				else
				{
					//More horizontal
					Enemies.Add(new EnemyCircle(new Vector2(640 + 2 * AngryKamikazeXOffset, -50),
							new Vector2(0, 200), Screen, TimeSpan.FromMinutes(1) + TimeSpan.FromSeconds(52.75d + 1.5f * i - AngryKamikazeTimeOffset),
						Color.White));
					Enemies.Add(new EnemyCircle(new Vector2(640 + 2 * AngryKamikazeXOffset, -150),
							new Vector2(0, 200), Screen, TimeSpan.FromMinutes(1) + TimeSpan.FromSeconds(52.75d + 1.5f * i - AngryKamikazeTimeOffset),
						Color.White));
				}

				// Must run after the spawns above and before the next pass, or both sides would
				// get the same x.
				AngryKamikazeXOffset = -AngryKamikazeXOffset;

				//Powerups
				if ((i / 8) * 8 == i)
				{
					PowerUps.Add(new DoubleProjectileRate(new Vector2(640, -100),
							new Vector2(0, 200), Screen, TimeSpan.FromMinutes(1) + TimeSpan.FromSeconds(52.75d + 1.5f * i - AngryKamikazeTimeOffset)));
				}

				// True for i = 1, 9 and 17. At i = 0, (-1 / 8) truncates to 0 and 0 ≠ -1, so no
				// DoubleDamage is added there.
				if (((i - 1) / 8) * 8 == i - 1)
				{
					PowerUps.Add(new DoubleDamage(new Vector2(640, -100),
							new Vector2(0, 200), Screen, TimeSpan.FromMinutes(1) + TimeSpan.FromSeconds(52.75d + 1.5f * i - AngryKamikazeTimeOffset)));
				}
			}

			//Powerups
			PowerUps.Add(new DoubleProjectileRate(new Vector2(640, 122),
				Vector2.Zero, Screen, TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(20)));
			// Both this and the pickup above spawn at 2:20 = 140 s, stationary at x 640, y 122 and
			// 598.
			PowerUps.Add(new DoubleProjectileRate(new Vector2(640, 598),
				Vector2.Zero, Screen, TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(20)));

			//Massive attack off to the side
			for (int i = 0; i < 40; ++i)
			{
				// Forty kamikazes 0.3 s apart from x 540, from 142.0 s to 153.7 s.
				Enemies.Add(new EnemyKamikaze(new Vector2(
					640 - 100, -100), Screen, 
					TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(22.0d + 300.0d / 1000.0d * i), EnemyOuterColor, 0));
			}

			// The 0.15 s offset interleaves this white stream at x 740 with the red one.
			for (int i = 0; i < 40; ++i)
			{
				Enemies.Add(new EnemyKamikaze(new Vector2(
					640 + 100, -100), Screen,
					TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(22.0d + 150.0d / 1000.0d + 300.0d / 1000.0d * i), Color.White, 0));
			}

			//Attack off the other side
			PowerUps.Add(new DoubleProjectileRate(new Vector2(640 + 462, 598),
				Vector2.Zero, Screen, TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(30)));
				// Both stationary at 2:30 = 150 s, 462 px either side of 640.
				PowerUps.Add(new DoubleProjectileRate(new Vector2(640 - 462, 598),
				Vector2.Zero, Screen, TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(30)));

			// Repeats the pair of streams 10 s later, from 152 s, with the sides of the two
			// colours swapped.
			for (int i = 0; i < 40; ++i)
			{
				Enemies.Add(new EnemyKamikaze(new Vector2(
					640 + 100, -100), Screen,
					TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(22.0d + 10.0d + 300.0d / 1000.0d * i), EnemyOuterColor, 0));
			}

			for (int i = 0; i < 40; ++i)
			{
				Enemies.Add(new EnemyKamikaze(new Vector2(
					640 - 100, -100), Screen,
					TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(22.0d + 10.0d + 150.0d / 1000.0d + 300.0d / 1000.0d * i), Color.White, 0));
			}

			//One alien for magnet set
			Enemies.Add(new EnemyLegoAlien(new Vector2(
				640 + 0, -300), new Vector2(0, 60),
				Screen, TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(50), EnemyOuterColor,
				Color.White, 25, 0));

			// The multiplier toggle and the boss spawn share the time 2 min + 62 s = 3:02.
			MultiplierToggles.Add(TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(62));
			// Assigned here and nowhere else in the class, so Completed reads it only after this
			// line has run.
			boss = new EnemyConfusionBoss(Screen, TimeSpan.FromMinutes(2) + TimeSpan.FromSeconds(62), 3);
			Enemies.Add(boss);

			//Page flips
			GridSwitchTimes.Add(TimeSpan.Zero);
			// Must follow the boss assignment because it reads boss.SpawnTime. With LevelDelay at
			// 2 s it gives 182 - 2 + 2 = 182 s, the boss spawn time.
			GridSwitchTimes.Add((boss.SpawnTime - TimeSpan.FromSeconds(2) + LevelDelay));
		}
    }
}
