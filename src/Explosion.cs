/*
 * Bursts a set number of line-sprite particles outward from one point, fades them out, and plays
 * an optional sound cue when it is created. Each particle gets a random direction and speed, and a
 * color jittered around the explosion's color. Every update applies drag that grows with speed,
 * moves each particle and lowers its alpha by 5, dropping it at zero. Once no particles remain,
 * the explosion asks its screen to remove it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace MagneticWars
{
	class Explosion : GameObject
	{
		const int minimumSpeed = 100;
		const int maximumSpeed = 500;
		const int colorSpread = 80;

		Random random;
		List<GameObject> particles;
		Texture2D lineTexture;
		readonly float airResistance;
		readonly int numberOfParticles;

		public Explosion(Vector2 position, GameplayScreen screen, int numberOfParticles, Color color, string cue, float airResistance)
			: base(position, Vector2.Zero, screen)
		{
			this.airResistance = airResistance;
			this.numberOfParticles = numberOfParticles;
			this.Color = color;
			this.random = new Random();
			this.particles = new List<GameObject>(numberOfParticles);
			this.lineTexture = Screen.Content.Load<Texture2D>("Sprites/line");

			this.CreateParticles();
			if (!string.IsNullOrEmpty(cue))
				this.Screen.AudioManager.PlayCue(cue);
		}

		public Explosion(Vector2 position, GameplayScreen screen, int numberOfParticles, Color color, string cue)
			: this(position, screen, numberOfParticles, color, cue, 0.0096f)
		{ }

		public Explosion(Vector2 position, GameplayScreen screen, int numberOfParticles, Color color)
			: this(position, screen, numberOfParticles, color, "explosion")
		{ }

		/// <summary>
		/// Speeds are drawn uniformly between 100 and 500 in any direction, and each line sprite is
		/// rotated to point along its own velocity.
		/// </summary>
		void CreateParticles()
		{
			for (int i = 0; i < this.numberOfParticles; ++i)
			{
				float angle = random.NextFloat(-MathHelper.Pi, MathHelper.Pi);
				float speed = random.NextFloat(minimumSpeed, maximumSpeed);
				Vector2 velocity = speed * new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
				GameObject particle = new GameObject(this.Position, velocity, this.Screen);
				particle.Texture = this.lineTexture;
				particle.Color = GenerateColor();
				particle.Angle = (float)Math.Atan2(velocity.Y, velocity.X);
				this.particles.Add(particle);
			}
		}

		/// <summary>
		/// Each channel is shifted by a random amount in [-80, 80), since Random.Next excludes its
		/// upper bound, and then clamped. A base red of 240 gives a red between 160 and 255, and
		/// the three-channel constructor makes the particle fully opaque.
		/// </summary>
		Color GenerateColor()
		{
			byte r, g, b;
			r = (byte)MathHelper.Clamp(Color.R + random.Next(-colorSpread, colorSpread), 0, 255);
			g = (byte)MathHelper.Clamp(Color.G + random.Next(-colorSpread, colorSpread), 0, 255);
			b = (byte)MathHelper.Clamp(Color.B + random.Next(-colorSpread, colorSpread), 0, 255);
			return new Color(r, g, b);
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			for (int i = this.particles.Count - 1; i >= 0; i--)
			{
				// The drag force is proportional to speed squared and points against the motion.
				// With the default coefficient 0.0096 and a speed of 500, its magnitude is 0.0096
				// * 500 * 500 = 2400.
				this.particles[i].AddForce(-this.airResistance * this.particles[i].Velocity.Length() * this.particles[i].Velocity);
				this.particles[i].Update(gameTime);
				// decrease alpha, such that the particle will become transparent
				this.particles[i].ColorAlpha = (byte)Math.Max(0, this.particles[i].ColorAlpha - 5);
				// Going backwards keeps RemoveAt from shifting particles not yet visited this
				// frame. From full opacity, a particle lasts 51 updates (255 / 5).
				if (this.particles[i].ColorAlpha == 0)
					this.particles.RemoveAt(i);
			}

			// With zero particles requested, this removes the explosion on its very first update.
			if (this.particles.Count == 0)
				this.Screen.RemoveExplosion(this);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			foreach (GameObject particle in this.particles)
				particle.Draw(gameTime, spriteBatch);
		}
	}
}
