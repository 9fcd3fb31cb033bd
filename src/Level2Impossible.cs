/*
 * Builds the Impossible-difficulty script for level 2. CreateLevel fills the inherited Enemies and
 * PowerUps lists with objects, each carrying the time in seconds at which it appears, from circle
 * waves at 5 s to a boss at 139 s. Most waves enter from the right edge near x = 1300 with
 * leftward velocity, while some follow shared waypoint lists instead. The boss reference is kept
 * so Completed can check it. The star screen and rectangle grid use this level's red-and-pink
 * palette.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace MagneticWars {
	/// <summary>
	/// Level 2 (on Impossible difficulty).
	/// </summary>
	class Level2Impossible : Level {
		// The boss is held to determine whether the level is completed.
		EnemyCircleBoss boss;

		public override bool Completed {
			// The boss is assigned only in CreateLevel, so this must not be read before that has
			// run. The time check stops the level counting as finished before the boss's 139 s
			// spawn.
			get { return ElapsedTime > boss.SpawnTime && boss.Health <= 0; }
		}

		protected override void CreateStarScreen() {
			Screen.ScreenManager.AddScreen(
				new StarScreenNew( Color.Red, 150, 12, new Color( 255, 50, 50, 45 ) ), null );
		}

		protected override void CreateRectangleGrid() {
			Screen.RectangleGridNew = new RectangleGridNew( Screen,
				new Color( 30, 30, 30 ), new Color( 255, 150, 200 ), Color.Black, Color.DarkRed, true );
		}

		public override string GetLevelTip() {
			return "Keep it clean!";
		}

		protected override void CreateLevel() {
			// Create circle waves coming from both sides.
			for ( int i = 0; i < 3; i++ ) {
				// Three rows at y = 240, 360 and 480 enter from the right at 80 px/s. The mirror
				// loop below sends three more from x = -20, so both sides are attacked at 5 s.
				Enemies.Add( new EnemyCircle( new Vector2( 1300, 240 + ( i * 120 ) ),
					new Vector2( -80, 0 ), Screen, System.TimeSpan.FromSeconds( 5 ), Random.NextColor() ) );
			}

			for ( int i = 0; i < 3; i++ ) {
				Enemies.Add( new EnemyCircle( new Vector2( -20, 240 + ( i * 120 ) ),
					new Vector2( 80, 0 ), Screen, System.TimeSpan.FromSeconds( 5 ), Random.NextColor() ) );
			}

			// Create multidirectional waves.
			List<Vector2> wayPoints1 = new List<Vector2>();
			// Diamond path: bottom centre, left, top centre, right.
			wayPoints1.Add( new Vector2( 640, 620 ) );
			wayPoints1.Add( new Vector2( 140, 360 ) );
			wayPoints1.Add( new Vector2( 640, 100 ) );
			wayPoints1.Add( new Vector2( 1140, 360 ) );

			// Five spawners leave the bottom-right one per second, from 12 s to 16 s, and all
			// share the one wayPoints1 list.
			for ( int i = 0; i < 5; i++ ) {
				EnemyCircle spawner = new EnemyCircle( new Vector2( 1300, 620 ),
					new Vector2( 140, 0 ), Screen, System.TimeSpan.FromSeconds( 12 + i ), Random.NextColor() );
				spawner.WaypointSystem = new WaypointSystem( spawner, wayPoints1, true );
				Enemies.Add( spawner );
			}

			List<Vector2> wayPoints2 = new List<Vector2>();
			// The same diamond entered from the top, so these enemies go round it in the opposite
			// direction to the wayPoints1 group.
			wayPoints2.Add( new Vector2( 640, 100 ) );
			wayPoints2.Add( new Vector2( 140, 360 ) );
			wayPoints2.Add( new Vector2( 640, 620 ) );
			wayPoints2.Add( new Vector2( 1140, 360 ) );

			for ( int i = 0; i < 3; i++ ) {
				EnemyCircle spawner = new EnemyCircle( new Vector2( 1300, 100 ),
					new Vector2( 140, 0 ), Screen, System.TimeSpan.FromSeconds( 12 + ( 2 * i ) ), Random.NextColor() );
				spawner.WaypointSystem = new WaypointSystem( spawner, wayPoints2, true );
				Enemies.Add( spawner );
			}

			// Create waypoint systems trailing behind declining ones.
			for ( int i = 0; i < 5; i++ ) {
				EnemyCircle spawner = new EnemyCircle( new Vector2( 1300, 620 ),
					new Vector2( 140, 0 ), Screen, System.TimeSpan.FromSeconds( 21 + i ), Random.NextColor() );
				spawner.WaypointSystem = new WaypointSystem( spawner, wayPoints1, true );
				Enemies.Add( spawner );
			}

			for ( int i = 0; i < 3; i++ ) {
				EnemyCircle spawner = new EnemyCircle( new Vector2( 1300, 100 ),
					new Vector2( 140, 0 ), Screen, System.TimeSpan.FromSeconds( 21 + ( 2 * i ) ), Random.NextColor() );
				spawner.WaypointSystem = new WaypointSystem( spawner, wayPoints2, true );
				Enemies.Add( spawner );
			}

			// Add kamikazes randomly spawned.
			if ( Screen.LogicalPlayers.Length == 2 ) {
				// Only with two logical players: 18 kamikazes, one per second from 13 s to 30 s,
				// each at a random height offset from y = 120.
				for ( int i = 0; i < 18; i++ ) {
					Enemies.Add( new EnemyKamikaze( new Vector2( 1330, 120 + ( 480 * Random.NextFloat() ) ),
						Screen, System.TimeSpan.FromSeconds( 13 + i ), Random.NextColor(), 0f ) );
				}
			}

			// Add power-up - double rate.
			PowerUps.Add( new DoubleProjectileRate( new Vector2( 1300, 360 ), new Vector2( -80, 0 ),
				Screen, System.TimeSpan.FromSeconds( 25 ) ) );

			// Add weird-looking silver/gold alternating circle waves.
			for ( int i = 0; i < 7; i++ ) {
				// Each circle is silver or gold by a coin flip. Its x alternates between 1300 and
				// 1390 by row parity, giving a staggered column over rows y = 90 to 630.
				Color color = Random.Next( 2 ) == 0 ? Color.Silver : Color.Gold;
				Enemies.Add( new EnemyCircle( new Vector2( 1300 + ( 90 * ( i % 2 ) ), 90 + ( i * 90 ) ),
					new Vector2( -100, 0 ), Screen, System.TimeSpan.FromSeconds( 30 ), color ) );
			}

			for ( int i = 0; i < 7; i++ ) {
				Color color = Random.Next( 2 ) == 0 ? Color.Silver : Color.Gold;
				// (i + 1) % 2 swaps the stagger, so this 33 s column fills the gaps left by the 30
				// s one.
				Enemies.Add( new EnemyCircle( new Vector2( 1300 + ( 90 * ( ( i + 1 ) % 2 ) ), 90 + ( i * 90 ) ),
					new Vector2( -100, 0 ), Screen, System.TimeSpan.FromSeconds( 33 ), color ) );
			}

			// Add health pack.
			PowerUps.Add( new HealthPack( new Vector2( 1300, 210 ), new Vector2( -80, 0 ),
				Screen, System.TimeSpan.FromSeconds( 38 ), 3f ) );

			// Add a kamikaze wave.
			for ( int i = 0; i < 20; i++ ) {
				// Twenty kamikazes in one vertical line, y = 100 to 670 in 30 px steps, all
				// released at 43 s.
				Enemies.Add( new EnemyKamikaze( new Vector2( 1300, 100 + ( 30 * i ) ),
					Screen, System.TimeSpan.FromSeconds( 43 ), Random.NextColor(), 0f ) );
			}

			// Add hexagon waves.
			for ( int i = 0; i < 7; i++ ) {
				// Even rows get a hexagon at x = 1300 and another at 1480, and odd rows get a
				// circle at 1390 between them, forming a checkerboard at 46 s.
				if ( i % 2 == 0 ) {
					Enemies.Add( new EnemyHexagon( new Vector2( 1300, 90 + 90 * i ),
						new Vector2( -100, 0 ), Screen, System.TimeSpan.FromSeconds( 46 ), Color.Purple ) );
					Enemies.Add( new EnemyHexagon( new Vector2( 1480, 90 + 90 * i ),
						new Vector2( -100, 0 ), Screen, System.TimeSpan.FromSeconds( 46 ), Color.Purple ) );
				} else {
					Enemies.Add( new EnemyCircle( new Vector2( 1390, 90 + 90 * i ),
						new Vector2( -100, 0 ), Screen, System.TimeSpan.FromSeconds( 46 ), Color.CornflowerBlue ) );
				}
			}

			// Add enemy flowers.
			Enemies.Add( new EnemyFlower( new Vector2( 1300, 420 ), new Vector2( 0, 0 ),
				Screen, System.TimeSpan.FromSeconds( 59 ), 100, 5, 0.02f, 3 ) );
			// Same as the first flower but with both signed arguments negated, spawning 5.5 s
			// later.
			Enemies.Add( new EnemyFlower( new Vector2( 1300, 420 ), new Vector2( 0, 0 ),
				Screen, System.TimeSpan.FromSeconds( 64.5 ), 100, 5, -0.02f, -3 ) );
			Enemies.Add( new EnemyFlower( new Vector2( 1300, 420 ), new Vector2( 0, 0 ),
				Screen, System.TimeSpan.FromSeconds( 71 ), 200, 20, 0.01f, 3f ) );

			// Add wave of circles, then kamikazes.
			List<Vector2> wayPoints3 = new List<Vector2>();
			// wayPoints3 and wayPoints4 zigzag from right to left between y = 80 and 640 as
			// vertical mirrors of each other. Both start at (1100, 360) and end at (150, 360).
			wayPoints3.Add( new Vector2( 1100, 360 ) );
			wayPoints3.Add( new Vector2( 900, 80 ) );
			wayPoints3.Add( new Vector2( 700, 640 ) );
			wayPoints3.Add( new Vector2( 500, 80 ) );
			wayPoints3.Add( new Vector2( 300, 640 ) );
			wayPoints3.Add( new Vector2( 150, 360 ) );

			List<Vector2> wayPoints4 = new List<Vector2>();
			wayPoints4.Add( new Vector2( 1100, 360 ) );
			wayPoints4.Add( new Vector2( 900, 640 ) );
			wayPoints4.Add( new Vector2( 700, 80 ) );
			wayPoints4.Add( new Vector2( 500, 640 ) );
			wayPoints4.Add( new Vector2( 300, 80 ) );
			wayPoints4.Add( new Vector2( 150, 360 ) );

			// Sixteen fast spawners (250 px/s) at 0.7 s intervals, from 82 s to 92.5 s. Even
			// indices take wayPoints3 and odd ones wayPoints4, so consecutive enemies weave in
			// opposite phase.
			for ( int i = 0; i < 16; i++ ) {
				EnemyCircle spawner =
					new EnemyCircle( new Vector2( 1300, 360 ), new Vector2( 250, 0 ),
						Screen, System.TimeSpan.FromSeconds( 82 + ( 0.7 * i ) ), Random.NextColor() );
				WaypointSystem waypoint;

				if ( i % 2 == 0 ) {
					waypoint = new WaypointSystem( spawner, wayPoints3, true );
				} else {
					waypoint = new WaypointSystem( spawner, wayPoints4, true );
				}

				spawner.WaypointSystem = waypoint;
				Enemies.Add( spawner );
			}

			// Add power-up - armor.
			PowerUps.Add( new IncreasedArmor( new Vector2( 1300, 200 ), new Vector2( -120, 0 ), Screen,
				System.TimeSpan.FromSeconds( 81 ) ) );

			// Add a line of kamikazes.
			for ( int i = 0; i < 16; i++ ) {
				// Sixteen cornsilk kamikazes stacked 30 px apart, released half a second apart
				// from 95 s to 102.5 s.
				Enemies.Add( new EnemyKamikaze( new Vector2( 1300, 300 + ( 30 * i ) ),
					Screen, System.TimeSpan.FromSeconds( 95 + ( 0.5 * i ) ), Color.Cornsilk, 0f ) );
			}

			// Add rings of moving bricks.
			Enemies.AddRange( EnemyLegoBrick.CircleSpawn( new Vector2( 1640, 360 ),
				new Vector2( -75, 0 ), 320f, 5, 0f, 0f, Color.Goldenrod, Screen,
				System.TimeSpan.FromSeconds( 100 ) ) );
			// Together with the ring above, this forms one of three radius pairs (320/300,
			// 200/180, 80/60) that share centre (1640, 360) and velocity, so every ring drifts in
			// as one formation at 100 s.
			Enemies.AddRange( EnemyLegoBrick.CircleSpawn( new Vector2( 1640, 360 ),
				new Vector2( -75, 0 ), 300f, 5, 0f, 0f, Color.Goldenrod, Screen,
				System.TimeSpan.FromSeconds( 100 ) ) );
			Enemies.AddRange( EnemyLegoBrick.CircleSpawn( new Vector2( 1640, 360 ),
				new Vector2( -75, 0 ), 200f, 5, 0f, 0f, Color.IndianRed, Screen,
				System.TimeSpan.FromSeconds( 100 ) ) );
			Enemies.AddRange( EnemyLegoBrick.CircleSpawn( new Vector2( 1640, 360 ),
				new Vector2( -75, 0 ), 180f, 5, 0f, 0f, Color.IndianRed, Screen,
				System.TimeSpan.FromSeconds( 100 ) ) );
			Enemies.AddRange( EnemyLegoBrick.CircleSpawn( new Vector2( 1640, 360 ),
				new Vector2( -75, 0 ), 80f, 5, 0f, 0f, Color.White, Screen,
				System.TimeSpan.FromSeconds( 100 ) ) );
			Enemies.AddRange( EnemyLegoBrick.CircleSpawn( new Vector2( 1640, 360 ),
				new Vector2( -75, 0 ), 60f, 5, 0f, 0f, Color.White, Screen,
				System.TimeSpan.FromSeconds( 100 ) ) );
			// Starts at the ring centre with the same velocity, so the pack stays enclosed by the
			// rings.
			PowerUps.Add( new HealthPack( new Vector2( 1640, 360 ), new Vector2( -75, 0 ), Screen,
				System.TimeSpan.FromSeconds( 100 ), 3f ) );

			// Angles of 45°, 135°, 225° and 315° place four turquoise hexagons on a 250 px circle,
			// between the goldenrod and indian-red rings.
			for ( float angle = MathHelper.PiOver4; angle < MathHelper.TwoPi; angle += MathHelper.PiOver2 ) {
				Vector2 position = new Vector2( (float)( 1640 + ( 250 * System.Math.Cos( angle ) ) ),
					(float)( 360 + ( 250 * System.Math.Sin( angle ) ) ) );
				Enemies.Add( new EnemyHexagon( position, new Vector2( -75, 0 ),
					Screen, System.TimeSpan.FromSeconds( 100 ), Color.Turquoise, 2f, 0.75f ) );
			}

			// Quarter-turn steps from zero on a 130 px circle, placing these hexagons between the
			// indian-red and white rings.
			for ( float angle = 0; angle < MathHelper.TwoPi; angle += MathHelper.PiOver2 ) {
				Vector2 position = new Vector2( (float)( 1640 + ( 130 * System.Math.Cos( angle ) ) ),
					(float)( 360 + ( 130 * System.Math.Sin( angle ) ) ) );
				Enemies.Add( new EnemyHexagon( position, new Vector2( -75, 0 ),
					Screen, System.TimeSpan.FromSeconds( 100 ), Color.Violet, 2f, 0.75f ) );
			}

			// Add two wall waves.
			for ( int i = 0; i < 7; i++ ) {
				// Crimson column: one circle per row each second, from 121 s to 127 s. The green
				// column below overlaps it from 126 s.
				Enemies.Add( new EnemyCircle( new Vector2( 1300, 90 + ( 90 * i ) ),
					new Vector2( -100, 0 ), Screen, System.TimeSpan.FromSeconds( 121 + i ), Color.Crimson ) );
			}

			for ( int i = 0; i < 7; i++ ) {
				Enemies.Add( new EnemyCircle( new Vector2( 1300, 90 + ( 90 * i ) ),
					new Vector2( -100, 0 ), Screen, System.TimeSpan.FromSeconds( 126 + i ), Color.ForestGreen ) );
			}

			// Add the boss.
			MultiplierToggles.Add( System.TimeSpan.FromSeconds( 139 ) );
			// The multiplier toggle above is timed to match this 139 s spawn.
			boss = new EnemyCircleBoss( new Vector2( 1350, 360 ),
				Screen, System.TimeSpan.FromSeconds( 139 ), 150 );
			Enemies.Add( boss );

			// Add grid switches.
			GridSwitchTimes.Add( System.TimeSpan.Zero );
			// Switches the grid at the start and three seconds before the boss, at 136 s. Because
			// this time is derived from SpawnTime, moving the boss moves the switch too.
			GridSwitchTimes.Add( boss.SpawnTime - System.TimeSpan.FromSeconds( 3 ) );
		}
	}
}
