/*
 * A player missile that picks one target at launch and then, on each update while active, blends
 * its velocity toward that target at its launch speed. It drops the target once that enemy's
 * health reaches zero and keeps its current course afterwards. Otherwise it behaves as a player
 * projectile with a 4 s life and denser traces.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
namespace MagneticWars
{
	class HomingMissile : PlayerProjectile
	{
		Enemy enemy;
		readonly float originalSpeed;

		public HomingMissile(Vector2 position, Vector2 velocity, Player player)
			: base(position, velocity, player)
		{
			Color = Color.Invert();
			originalSpeed = velocity.Length();

			traceInterval = TimeSpan.FromMilliseconds(15);
			lifeSpan = TimeSpan.FromSeconds(4);
			FindEnemy();
		}

		/// <summary>
		/// Each enemy is scored as its angle off the launch heading plus its distance divided by
		/// 500, and the lowest score wins. An enemy 0.52 rad off at distance 250 scores about 1.02
		/// and beats one dead ahead at 600, which scores 1.2. EnemyLegoCreation is never chosen,
		/// and with no candidates the target stays null.
		/// </summary>
		void FindEnemy()
		{
			float projectileAngle = (float)Math.Atan2(Velocity.Y, Velocity.X);
			List<Enemy> possibleEnemies = Screen.Enemies;
			Enemy currentEnemy = null;
			double minimum = double.MaxValue;
			for(int i = 0; i < possibleEnemies.Count; i++)
			{
				var diff = possibleEnemies[i].Position - Position;
				float angle = (float)Math.Atan2(diff.Y, diff.X);
				double tolerance = Math.Abs(MathHelper.WrapAngle(angle - projectileAngle)) + diff.Length() / 500;
				if(tolerance < minimum && !(possibleEnemies[i] is EnemyLegoCreation))
				{
					minimum = tolerance;
					currentEnemy = possibleEnemies[i];
				}
			}
			enemy = currentEnemy;
		}

		public override void Update(GameTime gameTime)
		{
			if (enemy != null)
			{
				if (enemy.Health <= 0)
					enemy = null;
				else if(Active)
				{
					var diff = enemy.Position - Position;
					// Moving 5% of the way per update toward a vector of launch length aimed at
					// the target makes the turn gradual, so its rate depends on the number of
					// updates.
					var vel = originalSpeed * diff / diff.Length();
					Velocity = Vector2.Lerp(Velocity, vel, 0.05f);
				}
			}

			base.Update(gameTime);
		}
	}
}
