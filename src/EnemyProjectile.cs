/*
 * Enemy-fired projectiles take their screen from the firing enemy, and their color too unless one
 * is passed in, and they hand themselves back to the screen for removal once the base projectile
 * is finished. The spiral boss variant uses a larger sprite, denser traces, double damage and more
 * mass, and it leaves matching large traces.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace MagneticWars
{
	class EnemyProjectile : Projectile
	{
		public Enemy Enemy { get; private set; }

		public EnemyProjectile(Vector2 position, Vector2 velocity, Enemy enemy, float charge = 0)
			: base(position, velocity, enemy.Screen, charge)
		{
			Enemy = enemy;
			Screen = enemy.Screen;
			Color = enemy.Color;
		}

		public EnemyProjectile(Vector2 position, Vector2 velocity, Enemy enemy, Color color)
			: base(position, velocity, enemy.Screen, 0)
		{
			Enemy = enemy;
			Screen = enemy.Screen;
			Color = color;
		}

		protected override void RemoveProjectile()
		{
			Screen.RemoveProjectile(this);
		}
	}

	class SpiralBossProjectile : EnemyProjectile
	{
		public SpiralBossProjectile(Vector2 position, Vector2 velocity, Enemy enemy, float charge)
			: base(position, velocity, enemy, charge)
		{
			Texture= Screen.Content.Load<Texture2D>("Sprites/bullet_large");
			// At 15 ms, half the base 30 ms, traces are laid down about twice as often as for an
			// ordinary projectile.
			traceInterval = TimeSpan.FromMilliseconds(15);
			Damage = 2;
			Mass = 1.5f;
		}

		protected override void AddNewTrace()
		{
			AddTrace(new SpiralBossProjectileTrace(Position, this));
		}
	}
}
