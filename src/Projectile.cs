/*
 * While active, a projectile moves, drops a trace every traceInterval, and deactivates once off
 * screen or past lifeSpan. Its traces keep updating after that, and only when the last one has
 * removed itself does the subclass's RemoveProjectile run. Traces are drawn before the sprite, and
 * the sprite is hidden once the projectile is inactive.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace MagneticWars
{
	// A projectile leaving a trace behind it. It stops being active when it hits,
	// leaves the screen or outlives its life span, and is removed once its trace
	// has faded.
	abstract class Projectile : GameObject
	{
		List<ProjectileTrace> traces;
		TimeSpan elapsedTime;
		TimeSpan lastTraceTime;
		/// <summary>
		/// Subclass constructors override these defaults, for example 15 ms and 4 s for homing
		/// missiles.
		/// </summary>
		protected TimeSpan traceInterval = TimeSpan.FromMilliseconds(30);
		protected TimeSpan lifeSpan = TimeSpan.FromSeconds(5);

		public bool Active { get; set; }
		public float Damage { get; protected set; }

		public Projectile(Vector2 position, Vector2 velocity, GameplayScreen screen, float charge)
			: base(position, velocity, screen)
		{
			Charge = charge;
			Active = true;
			Damage = 1;
			traces = new List<ProjectileTrace>();
			Texture = Screen.Content.Load<Texture2D>("Sprites/bullet");
		}

		public override void Update(GameTime gameTime)
		{
			elapsedTime += gameTime.ElapsedGameTime;
			if (Active)
			{
				base.Update(gameTime);
				// The comparison is strict: with the 30 ms default and 16 ms frames, traces are
				// added at 32, 64, 96 ms, so one every second frame.
				if (elapsedTime > lastTraceTime + traceInterval)
				{
					lastTraceTime = elapsedTime;
					AddNewTrace();
				}
				if (OutOfScreen || elapsedTime > lifeSpan)
					Active = false;
			}

			// Going backwards matters because a trace's Update may call RemoveTrace and take
			// itself out of this list.
			for (int i = traces.Count - 1; i >= 0; i--)
				traces[i].Update(gameTime);

			// Removal waits for every trace to fade, so the trail stays visible after a hit or
			// expiry.
			if (!Active && traces.Count == 0)
				RemoveProjectile();
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			foreach (ProjectileTrace trace in traces)
				trace.Draw(gameTime, spriteBatch);
			if (Active)
				base.Draw(gameTime, spriteBatch);
		}

		protected abstract void RemoveProjectile();

		protected virtual void AddNewTrace()
		{
			AddTrace(new ProjectileTrace(Position, this));
		}

		protected void AddTrace(ProjectileTrace trace)
		{
			traces.Add(trace);
		}

		public void RemoveTrace(ProjectileTrace trace)
		{
			traces.Remove(trace);
		}
	}
}
