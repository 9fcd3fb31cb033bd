/*
 * Leaves a fading copy of the bullet sprite at a projectile's past position. It is orange for
 * positive charge, light blue for negative and the projectile's own color when uncharged. Each
 * update lowers its alpha in proportion to frame time and shrinks it, and once alpha falls under
 * 20 it removes itself from its projectile's list. Spiral boss traces differ only in using the
 * large sprite.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace MagneticWars
{
	class ProjectileTrace : GameObject
	{
		const byte AlphaTreshold = 20;
		const float scaleDecrement = 0.01f;
		Projectile projectile;
		TimeSpan lifeSpan = TimeSpan.FromMilliseconds(350);

		public ProjectileTrace(Vector2 position, Projectile projectile)
			: base(position, Vector2.Zero, projectile.Screen)
		{
			if (projectile.Charge > 0)
				this.Color = new Color(255, 150, 50);
			else if(projectile.Charge < 0)
				this.Color = new Color(50, 200, 255);
			else
				this.Color = projectile.Color;
			this.projectile = projectile;
			LoadContent();
		}

		void LoadContent()
		{
			this.Texture = Screen.Content.Load<Texture2D>("Sprites/bullet");
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			// The fade is scaled so 255 alpha goes in 350 ms; a 16 ms frame gives 16 * 255 / 350 =
			// 11 after integer division.
			int decrementDelta = (gameTime.ElapsedGameTime.Milliseconds * byte.MaxValue) / lifeSpan.Milliseconds;
			// After the projectile turns inactive, traces fade four times as fast (44 per 16 ms
			// frame), so the projectile's removal follows soon.
			if (projectile.Active)
				ColorAlpha = (byte)Math.Max(ColorAlpha - decrementDelta, 0);
			else
				ColorAlpha = (byte)Math.Max(ColorAlpha - 4 * decrementDelta, 0);
			// Scale drops by a fixed 0.01 per update, whatever the frame time.
			Scale -= scaleDecrement;

			if (ColorAlpha < AlphaTreshold)
				projectile.RemoveTrace(this);
		}
	}

	class SpiralBossProjectileTrace : ProjectileTrace
	{
		public SpiralBossProjectileTrace(Vector2 position, Projectile projectile)
			: base(position, projectile)
		{
			this.Texture = Screen.Content.Load<Texture2D>("Sprites/bullet_large");
		}
	}
}
