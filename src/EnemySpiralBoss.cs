/*
 * Runs a boss that drifts in and, once inside the central frame, repeatedly plays one of three
 * attacks in heat-up, attack and cool-down phases timed by attackTime. While idle, attackTime is
 * zero and each frame has a 1% chance to start an attack. BeginAttack picks the attack, its peak
 * spin, its length and a random charge. Heat-up blends color and spin toward the peak, the attack
 * phase calls the chosen attack method each frame, and cool-down blends both back and clears the
 * charge.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
	class EnemySpiralBoss : Enemy
	{
		enum Attack
		{
			Normal,
			Super,
			Spawn
		}

		Attack currentAttack;

		float maximumAngularVelocity;
		bool enteredFrame;

		/// <summary>
		/// Colors reached at the end of heat-up, for positive and for negative charge.
		/// </summary>
		readonly Vector3 positiveColor = (new Color(255, 150, 50)).ToVector3();
		readonly Vector3 negativeColor = (new Color(50, 200, 255)).ToVector3();
		readonly TimeSpan heatUpDuration = TimeSpan.FromSeconds(1.5);
		readonly TimeSpan coolDownDuration = TimeSpan.FromSeconds(1);
		Vector3 baseColor;
		TimeSpan attackTime;
		TimeSpan attackDuration;

		TimeSpan lastShotTime;
		Vector2 targetVector;
		/// <summary>
		/// Chooses which size of spiral the spawn attack creates.
		/// </summary>
		bool spawnSmallSpirals;

		public EnemySpiralBoss(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime,
			Color color, bool spawnSmallSpirals)
			: base(position, velocity, screen, spawnTime)
		{
			Health = 250;
			Mass = 20;
			HitScore = 30;
			KillScore = 2500;
			CrashTime = TimeSpan.FromMilliseconds(500);

			Color = color;
			baseColor = color.ToVector3();
			this.spawnSmallSpirals = spawnSmallSpirals;
			AngularVelocity = (float)Math.PI / 2f;
			Texture = Screen.Content.Load<Texture2D>("Sprites/spiral_large");
		}

		/// <summary>
		/// Drops every external force until the boss has entered the frame, so nothing pushes it
		/// off its entry path.
		/// </summary>
		public override void AddForce(params Vector2[] forcesToAdd)
		{
			if (enteredFrame)
			{
				base.AddForce(forcesToAdd);
			}
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			// The frame is x 178..1102 and y 122..598. Once the boss is inside, the flag is never
			// reset.
			if (!enteredFrame && Position.X > 178 && Position.X < 1102 && Position.Y > 122 && Position.Y < 598)
			{
				enteredFrame = true;
			}
			if (enteredFrame)
			{
				// The frame's acceleration for this boss is applied at double strength.
				AddForce(2 * Screen.GameFrame.GetAcceleration(this));
			}

			// Zero attackTime means idle. At 1% per frame, an attack starts about every 100 frames
			// on average.
			if (attackTime == TimeSpan.Zero)
			{
				if (enteredFrame && Random.NextDouble() > 0.99)
				{
					BeginAttack(gameTime);
				}
			}
			else
			{
				if (attackTime < heatUpDuration)
				{
					// attackTime advances before the factor is computed, so the factor rises from
					// near 0 to about 1 over the 1.5 s heat-up.
					attackTime += gameTime.ElapsedGameTime;
					float factor = (float)(attackTime.TotalSeconds / heatUpDuration.TotalSeconds);
					if (Charge > 0)
					{
						Color = new Color(Vector3.Lerp(baseColor, positiveColor, factor));
					}
					else
					{
						Color = new Color(Vector3.Lerp(baseColor, negativeColor, factor));
					}
					AngularVelocity = MathHelper.Lerp((float)Math.PI / 2f, maximumAngularVelocity, factor);
				}
				else if (attackTime < heatUpDuration + attackDuration)
				{
					// The attack methods read attackTime after this step, so a check against the
					// phase end passes on the frame that crosses it.
					attackTime += gameTime.ElapsedGameTime;
					if (currentAttack == Attack.Normal)
					{
						NormalAttack(gameTime);
					}
					else if (currentAttack == Attack.Super)
					{
						SuperAttack(gameTime);
					}
					else if (currentAttack == Attack.Spawn)
					{
						SpawnAttack(gameTime);
					}
				}
				else if (attackTime < heatUpDuration + attackDuration + coolDownDuration)
				{
					attackTime += gameTime.ElapsedGameTime;
					// The factor is the fraction of the 1 s cool-down that has elapsed. For
					// example, 0.5 s in gives 0.5 and a halfway blend back.
					float factor = (float)((attackTime.TotalSeconds
						- heatUpDuration.TotalSeconds - attackDuration.TotalSeconds) / coolDownDuration.TotalSeconds);
					if (Charge > 0)
					{
						Color = new Color(Vector3.Lerp(positiveColor, baseColor, factor));
					}
					else
					{
						Color = new Color(Vector3.Lerp(negativeColor, baseColor, factor));
					}
					AngularVelocity = MathHelper.Lerp(maximumAngularVelocity, (float)Math.PI / 2f, factor);
					// Returning to idle clears the charge, and the next attack draws a fresh
					// random one.
					if (attackTime >= heatUpDuration + attackDuration + coolDownDuration)
					{
						attackTime = TimeSpan.Zero;
						Charge = 0;
					}
				}
			}
		}

		void BeginAttack(GameTime gameTime)
		{
			// Random.Next(0, 3) yields 0, 1 or 2 with equal chance.
			int attack = Random.Next(0, 3);
			if (attack == 0)
			{
				currentAttack = Attack.Normal;
				maximumAngularVelocity = 4 * (float)Math.PI;
				attackDuration = TimeSpan.FromSeconds(0.2);
			}
			else if (attack == 1)
			{
				currentAttack = Attack.Super;
				maximumAngularVelocity = 8 * (float)Math.PI;
				attackDuration = TimeSpan.FromSeconds(1.1);
			}
			else
			{
				currentAttack = Attack.Spawn;
				maximumAngularVelocity = 2 * (float)Math.PI;
				attackDuration = TimeSpan.FromSeconds(0.2);
			}
			Charge = Random.NextDouble() > 0.5 ? 1 : -1;
			// This makes attackTime nonzero, so the next Update enters the heat-up branch.
			attackTime += gameTime.ElapsedGameTime;
		}

		void NormalAttack(GameTime gameTime)
		{
			// Fires once, on the frame attackTime crosses the end of the attack phase. The
			// following frame falls into cool-down.
			if (attackTime >= heatUpDuration + attackDuration)
			{
				Player player = Screen.RandomPlayer();
				if (player != null)
				{
					Vector2 direction = player.Position - Position;
					double angle = Math.Atan2(direction.Y, direction.X);
					// Five shots at speed 700, spread from -0.2 to +0.2 rad around the aim in
					// steps of 0.1 rad.
					for (int i = -2; i <= 2; ++i)
					{
						Vector2 velocity = 700 * new Vector2((float)Math.Cos(angle + i * 0.1), (float)Math.Sin(angle + i * 0.1));
						Screen.AddProjectile(new SpiralBossProjectile(Position, velocity, this, Charge));
					}
					Screen.AudioManager.PlayCue("spiral_boss_multiple_shot");
				}
			}
		}

		void SuperAttack(GameTime gameTime)
		{
			// A zero targetVector marks the first shot, which aims at a random player. With no
			// player, it retries next frame.
			if (targetVector == Vector2.Zero)
			{
				Player player = Screen.RandomPlayer();
				if (player != null)
				{
					targetVector = player.Position - Position;
					targetVector.Normalize();
					Screen.AddProjectile(new SpiralBossProjectile(Position, 700 * targetVector, this, Charge));
					Screen.AudioManager.PlayCue("spiral_boss_shot");
					lastShotTime = attackTime;
				}
			}
			else
			{
				// Each later shot, more than 0.05 s after the previous one, rotates the aim by
				// pi/10, so 20 shots sweep a full circle.
				if (attackTime > lastShotTime + TimeSpan.FromSeconds(0.05))
				{
					targetVector = ExtensionMethods.Rotate(targetVector, (float)Math.PI / 10);
					Screen.AddProjectile(new SpiralBossProjectile(Position, 700 * targetVector, this, Charge));
					Screen.AudioManager.PlayCue("spiral_boss_shot");
					lastShotTime = attackTime;
				}
			}
			// Clearing the aim at the phase end makes the next super attack aim afresh.
			if (attackTime >= heatUpDuration + attackDuration)
			{
				targetVector = Vector2.Zero;
			}
		}

		void SpawnAttack(GameTime gameTime)
		{
			// Spawns a single spiral on the final attack frame, and only while there are players.
			if (attackTime >= heatUpDuration + attackDuration && Screen.Players.Count > 0)
			{
				Vector2 direction = new Vector2(Random.NextFloat(-1, 1), Random.NextFloat(-1, 1));
				direction.Normalize();
				bool positiveCharge = Random.NextDouble() > 0.5;
				if (spawnSmallSpirals)
				{
					Screen.AddEnemy(new EnemySpiral(Position, 100 * direction, Screen, TimeSpan.Zero,
						Random.NextColor(), positiveCharge, 10, 0.6f, false));
				}
				else
				{
					Screen.AddEnemy(new EnemySpiral(Position, 100 * direction, Screen, TimeSpan.Zero,
						Random.NextColor(), positiveCharge, 8, 1, false));
				}
				Screen.AudioManager.PlayCue("spiral_boss_spawn");
			}
		}

		public override bool DecreaseHealth(float damage)
		{
			Health -= damage;
			// The sound plays only for positive damage, but Health changes for any value.
			if (damage > 0)
			{
				Screen.AudioManager.PlayCue("spiral_hurt");
			}
			if (Health <= 0)
			{
				// Seven explosions at random offsets within a 300-pixel square centered on the
				// boss.
				for (int i = 0; i < 7; ++i)
				{
					Vector2 positionExplosion = Position + new Vector2(Random.NextFloat(-150, 150), Random.NextFloat(-150, 150));
					Screen.AddExplosion(new Explosion(positionExplosion, Screen, 150, Color, null));
				}
				Screen.AudioManager.PlayCue("circle_boss_explosion");
				Screen.RemoveEnemy(this);
			}
			return Health <= 0;
		}
	}
}
