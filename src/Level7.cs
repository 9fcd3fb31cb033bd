/*
 * Scripts the seventh level as a timetable: every enemy and power-up is created up front with a
 * start position, a velocity and a spawn time, most of them entering just past the right edge and
 * moving left. Single-player and multiplayer differ in one power-up and in one health pack's
 * value. The level counts as completed only once the hexagon boss, due at 125 s, has spawned and
 * lost all its health. It also sets the star background, the grid colors, a multiplier toggle and
 * two grid switch times.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
namespace MagneticWars
{
	class Level7 : Level
	{
		/// <summary>
		/// Kept apart from Enemies so that Completed can check this one enemy's spawn time and
		/// health; it is assigned in CreateLevel, which must run before Completed is read.
		/// </summary>
		EnemyHexagonBoss boss;

		public override bool Completed
		{
			get
			{
				// Health is checked whether or not the boss has entered play, so the elapsed-time
				// condition is what ties completion to the boss having spawned.
				return this.ElapsedTime > boss.SpawnTime && boss.Health <= 0;
			}
		}

		protected override void CreateStarScreen()
		{
			this.Screen.ScreenManager.AddScreen(new StarScreenNew(Color.Turquoise, 120, 12, new Color(0, 0, 255, 35)));
		}

		protected override void CreateRectangleGrid()
		{
			Screen.RectangleGridNew = new RectangleGridNew(Screen, new Color(20, 30, 25), new Color(150, 255, 200), new Color(10, 15, 12), Color.ForestGreen, false);
		}

		public override string GetLevelTip()
		{
			return "Just shoot!";
		}

		protected override void CreateLevel()
		{
			// Waves at 4, 6 and 8 s move left at 75. The three-hexagon wave at y 240, 360 and 480
			// sits between the rows 180 to 540 used by the four-hexagon waves.
			for (int i = 0; i < 4; i++)
				this.Enemies.Add(new EnemyHexagon(new Vector2(MainGame.TargetResolutionWidth + 50, 180 + 120 * i), new Vector2(
					-100f * 0.75f, 0f), this.Screen, TimeSpan.FromSeconds(4), Color.Linen));
			for (int i = 0; i < 3; i++)
				this.Enemies.Add(new EnemyHexagon(new Vector2(MainGame.TargetResolutionWidth + 50, 240 + 120 * i), new Vector2(
					-100f * 0.75f, 0f), this.Screen, TimeSpan.FromSeconds(6), Color.MediumAquamarine));
			for (int i = 0; i < 4; i++)
				this.Enemies.Add(new EnemyHexagon(new Vector2(MainGame.TargetResolutionWidth + 50, 180 + 120 * i), new Vector2(
					-100 * 0.75f, 0f), this.Screen, TimeSpan.FromSeconds(8), Color.Linen));
			// The double-damage pickup appears only with a single logical player, while the
			// double-rate pickup appears in every case; they come from above and below at 13 s.
			if (Screen.LogicalPlayers.Length == 1)
				PowerUps.Add(new DoubleDamage(new Vector2(700, -50), new Vector2(0, MainGame.TileHeight), this.Screen, TimeSpan.FromSeconds(13)));
			PowerUps.Add(new DoubleProjectileRate(new Vector2(700, 770), new Vector2(0, -MainGame.TileHeight), this.Screen, TimeSpan.FromSeconds(13)));
			// At 15 s and 19 s come pairs of 3 by 3 formations, one filling rows downward from y
			// 120 and one upward from y 600, with columns a tile width apart. The 19 s pair swaps
			// the two colors.
			for (int i = 0; i < 3; i++)
				for(int j = 0; j < 3; j++)
					this.Enemies.Add(new EnemyHexagon(new Vector2(MainGame.TargetResolutionWidth + 50 + MainGame.TileWidth * i, 120 + MainGame.TileHeight * j),
						new Vector2(-100f * 0.75f, 0f), this.Screen, TimeSpan.FromSeconds(15), Color.MediumSpringGreen));
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					this.Enemies.Add(new EnemyHexagon(new Vector2(MainGame.TargetResolutionWidth + 50 + MainGame.TileWidth * i, 600 - MainGame.TileHeight * j),
						new Vector2(-100f * 0.75f, 0f), this.Screen, TimeSpan.FromSeconds(15), Color.MintCream));

			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					this.Enemies.Add(new EnemyHexagon(new Vector2(MainGame.TargetResolutionWidth + 50 + MainGame.TileWidth * i, 120 + MainGame.TileHeight * j),
						new Vector2(-100f * 0.75f, 0f), this.Screen, TimeSpan.FromSeconds(19), Color.MintCream));
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					this.Enemies.Add(new EnemyHexagon(new Vector2(MainGame.TargetResolutionWidth + 50 + MainGame.TileWidth * i, 600 - MainGame.TileHeight * j),
						new Vector2(-100f * 0.75f, 0f), this.Screen, TimeSpan.FromSeconds(19), Color.MediumSpringGreen));

			// Six enemy-block walls arrive at 26, 30, ..., 46 s, moving left at 120, and sign
			// alternates so consecutive walls get +1 and -1.
			int sign = 1;
			for (int i = 0; i < 6; i++)
			{
				var enemyBlock = new EnemyBlock(Vector2.Zero, new Vector2(-160 * 0.75f, 0), this.Screen, TimeSpan.FromSeconds(26 + 4 * i), sign);
				Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(enemyBlock, 2, 7, new Vector2(1300, 65),
					100));
				sign = -sign;
				// Even i (0, 2, 4) puts a hexagon at y 160 and a MultiUp at y 560, odd i swaps
				// them, and i = 5 adds neither. That gives five pairs, each 2.5 s after its wall.
				if(i % 2 == 0)
				{
					Enemies.Add(new EnemyHexagon(new Vector2(1300, 160), new Vector2(-160 * 0.75f, 0),
						this.Screen, TimeSpan.FromSeconds(28.5 + 4 * i), Color.YellowGreen));
					PowerUps.Add(new MultiUp(new Vector2(1300, 560), new Vector2(-160 * 0.75f, 0), this.Screen, TimeSpan.FromSeconds(28.5 + 4 * i), 2));
				}
				else if(i != 5)
				{
					Enemies.Add(new EnemyHexagon(new Vector2(1300, 560), new Vector2(-160 * 0.75f, 0),
						this.Screen, TimeSpan.FromSeconds(28.5 + 4 * i), Color.YellowGreen));
					PowerUps.Add(new MultiUp(new Vector2(1300, 160), new Vector2(-160 * 0.75f, 0), this.Screen, TimeSpan.FromSeconds(28.5 + 4 * i), 2));
				}
			}

			// Four blocks close in from every edge: downward from above at 54 s, upward from below
			// at 56 s, rightward from the left at 57 s and leftward from the right at 58 s. Each
			// sign matches its direction of travel.
			EnemyBlock downblock = new EnemyBlock(Vector2.Zero, new Vector2(0, 250), this.Screen, TimeSpan.FromSeconds(54), 1);
			Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(downblock, 12, 2, new Vector2(70, -50),
					100));
			EnemyBlock upblock = new EnemyBlock(Vector2.Zero, new Vector2(0, -250), this.Screen, TimeSpan.FromSeconds(56), -1);
			Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(upblock, 12, 2, new Vector2(70, MainGame.TargetResolutionHeight + 50),
					100));
			EnemyBlock rightblock = new EnemyBlock(Vector2.Zero, new Vector2(300, 0), this.Screen, TimeSpan.FromSeconds(57), 1);
			Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(rightblock, 2, 7, new Vector2(-50, 65),
					100));
			EnemyBlock leftblock = new EnemyBlock(Vector2.Zero, new Vector2(-300, 0), this.Screen, TimeSpan.FromSeconds(58), -1);
			Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangle(leftblock, 2, 7, new Vector2(1300, 65),
					100));

			PowerUps.Add(new HealthPack(new Vector2(MainGame.TargetResolutionWidth + 50, 180),
				new Vector2(-160 * 0.75f, 0), this.Screen, TimeSpan.FromSeconds(61), 5));

			// At 65 s comes a column of six hexagons at y 110 to 610, then at 68 s eight kamikazes
			// on the left edge at y 40 to 600.
			for (int i = 0; i < 6; i++)
				Enemies.Add(new EnemyHexagon(new Vector2(MainGame.TargetResolutionWidth + 50, 110 + 100 * i),
						new Vector2(-100 * 0.75f, 0), this.Screen, TimeSpan.FromSeconds(65), Color.Snow));

			for (int i = 0; i < 8; i++)
				Enemies.Add(new EnemyKamikaze(new Vector2(-50, 40 + 80 * i), this.Screen, TimeSpan.FromSeconds(68), Color.DarkGray, 0));

			// Snakes enter from the four corners moving diagonally inward: charge -3 at 80 s, then
			// the same four paths with charge +3 at 90 s.
			this.Enemies.Add(new EnemyFlower(new Vector2(MainGame.TargetResolutionWidth + 50, 120 + MainGame.TileHeight * 3), Vector2.Zero, this.Screen, TimeSpan.FromSeconds(76), 120));
			Enemies.Add(new EnemySnake(new Vector2(MainGame.TargetResolutionWidth + 50, -50), new Vector2(-50, 50), this.Screen, TimeSpan.FromSeconds(80), predefinedCharge: -3));
			Enemies.Add(new EnemySnake(new Vector2(MainGame.TargetResolutionWidth + 50, 770), new Vector2(-50, -50), this.Screen, TimeSpan.FromSeconds(80), predefinedCharge: -3));
			Enemies.Add(new EnemySnake(new Vector2(-50, -50), new Vector2(50, 50), this.Screen, TimeSpan.FromSeconds(80), predefinedCharge: -3));
			Enemies.Add(new EnemySnake(new Vector2(-50, 770), new Vector2(50, -50), this.Screen, TimeSpan.FromSeconds(80), predefinedCharge: -3));
			Enemies.Add(new EnemySnake(new Vector2(MainGame.TargetResolutionWidth + 50, -50), new Vector2(-50, 50), this.Screen, TimeSpan.FromSeconds(90), predefinedCharge: 3));
			Enemies.Add(new EnemySnake(new Vector2(MainGame.TargetResolutionWidth + 50, 770), new Vector2(-50, -50), this.Screen, TimeSpan.FromSeconds(90), predefinedCharge: 3));
			Enemies.Add(new EnemySnake(new Vector2(-50, -50), new Vector2(50, 50), this.Screen, TimeSpan.FromSeconds(90), predefinedCharge: 3));
			Enemies.Add(new EnemySnake(new Vector2(-50, 770), new Vector2(50, -50), this.Screen, TimeSpan.FromSeconds(90), predefinedCharge: 3));

			PowerUps.Add(new IncreasedArmor(new Vector2(MainGame.TargetResolutionWidth + 50, 540),
					new Vector2(-160 * 0.75f, 0), this.Screen, TimeSpan.FromSeconds(100)));

			// Random-colored columns alternate every second from 103 to 107 s: five hexagons at y
			// 120 to 600 on odd seconds and four at y 180 to 540 at 104 and 106 s.
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 5; j++)
					Enemies.Add(new EnemyHexagon(new Vector2(MainGame.TargetResolutionWidth + 50, 120 + 120 * j),
						new Vector2(-100 * 0.75f, 0), this.Screen, TimeSpan.FromSeconds(103 + 2 * i), Random.NextColor()));

			for (int i = 0; i < 2; i++)
				for (int j = 0; j < 4; j++)
					Enemies.Add(new EnemyHexagon(new Vector2(MainGame.TargetResolutionWidth + 50, 180 + 120 * j),
						new Vector2(-100 * 0.75f, 0), this.Screen, TimeSpan.FromSeconds(104 + 2 * i), Random.NextColor()));

			// The last HealthPack argument is 3 for a single logical player and 2 otherwise.
			if(Screen.LogicalPlayers.Length == 1)
				this.PowerUps.Add(new HealthPack(new Vector2(MainGame.TargetResolutionWidth + 50, 180),
					new Vector2(-160 * 0.75f, 0), this.Screen, TimeSpan.FromSeconds(121), 3));
			else
				this.PowerUps.Add(new HealthPack(new Vector2(MainGame.TargetResolutionWidth + 50, 180),
					new Vector2(-160 * 0.75f, 0), this.Screen, TimeSpan.FromSeconds(121), 2));

			// The multiplier toggle is set for the boss's own spawn time, 125 s.
			MultiplierToggles.Add(TimeSpan.FromSeconds(125));
			// The boss starts further right than other spawns, at x 1400, vertically centered and
			// moving left at 80.
			boss = new EnemyHexagonBoss(new Vector2(1400, MainGame.TargetResolutionHeight / 2),
				new Vector2(-100 * 0.8f, 0), this.Screen, TimeSpan.FromSeconds(125), Color.Gainsboro);
			this.Enemies.Add(boss);

			GridSwitchTimes.Add(TimeSpan.FromSeconds(0));
			// Besides the switch at level start, the grid switches 3 s before the boss, at 122 s.
			GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(3));
		}
	}
}
