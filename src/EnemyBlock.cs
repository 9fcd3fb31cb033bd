/*
 * Moves a block enemy as a body pulled by a spring toward an anchor point that drifts at a
 * constant velocity, so the body trails and wobbles around the anchor while other forces push it.
 * Each Update applies the spring and drag, advances the anchor, then lets the base class integrate
 * the motion. Draw shows the solid body plus a pulsing translucent copy at the anchor. The static
 * helpers build a grid of new blocks from one template block.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
namespace MagneticWars
{
	class EnemyBlock : Enemy
	{

		/// <summary>
		/// Drag coefficient: the drag force is -0.012·|v|·v, so it grows with the square of the
		/// speed.
		/// </summary>
		const float airResistance = 0.012f;
		/// <summary>
		/// Anchor point the body is pulled toward. It is public so the spawn helpers can set it on
		/// a template.
		/// </summary>
		public Vector2 myPosition;
		Vector2 myVelocity;
		
		Texture2D pixel;
		private bool inAction;

		/// <summary>
		/// Per-frame step for the anchor copy's alpha. Its sign flips at 30 and at 100.
		/// </summary>
		private int alphaChange = -1;

		public EnemyBlock(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, float charge)
			: base(position, velocity, screen, spawnTime)
		{
			Health = 1;
			HitScore = 0;
			KillScore = 0;
			myPosition = position;
			myVelocity = velocity;
			Charge = charge;
			Angle = (float)(2 * Math.PI * Random.NextDouble());

			inAction = false;
			SetMagneticColor(Color.White);
			LoadContent();
		}

		private void LoadContent()
		{
			Texture = Screen.Content.Load<Texture2D>("Sprites/block");
			pixel = Screen.Content.Load<Texture2D>("Sprites/pixel");
		}



		public override void Update(GameTime gameTime)
		{
			Angle += 0.01f * Charge;
			// The spring uses last frame's anchor, because the anchor only advances after the
			// force is added.
			Vector2 differenceVector = (myPosition -Position);

			// The spring pulls with 20 per pixel of distance between body and anchor, together
			// with the quadratic drag.
			AddForce(20f*differenceVector,-airResistance * Velocity.Length()*Velocity);
			float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
			myPosition = myPosition + elapsed * myVelocity;
			base.Update(gameTime);

			// A block is in action once it has been on screen. Only then does leaving the wider
			// box remove it, so blocks spawned off screen are not removed before they arrive.
			if (!OutOfScreen)
			{
				inAction = true;
			}
			else if (OutOfBigScreenBox() && inAction)
			{
				Screen.RemoveEnemy(this); 
			}

			// Bounces the alpha one unit per frame between 30 and 100. For example, at 100 with
			// step +1 the sum is 101, which clamps to 100 and reverses the step to -1.
			int newAlpha = ColorAlpha + alphaChange;
			if (newAlpha > 100)
			{
				alphaChange = -alphaChange;
				newAlpha  = 100;
			}
			else if(newAlpha <30 )
			{
				alphaChange = -alphaChange;
				newAlpha = 30;
			}
			ColorAlpha = (byte)newAlpha;
		}

		bool OutOfBigScreenBox()
		{
			// Uses a 28-pixel margin around the 0..1280 by 0..720 area, offset by the sprite's
			// origin.
			return Position.X + TextureOrigin.X < -28 ||
				Position.X - TextureOrigin.X > 1308 ||
				Position.Y + TextureOrigin.Y < -28 ||
				Position.Y - TextureOrigin.Y > 748;
		}
		#region Decrease Health functions
		public override bool DecreaseHealthPlayer(float damage)
		{
			return DecreaseHealth(damage);
		}

		/// <summary>
		/// Reports whether the block is already dead without lowering Health, so projectiles never
		/// damage a block.
		/// </summary>
		public override bool DecreaseHealthProjectile(float damage)
		{
			return Health <= 0;
		}
		#endregion Decrease Health functions

		protected override void AddExplosion()
		{
			Screen.AddExplosion(new Explosion(Position, Screen, 50, Color, "explosion_short"));
		}
		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			// The body is drawn fully opaque, and the anchor copy uses the pulsing alpha.
			Color opaqueColor = Color; 
			opaqueColor.A = 255;
			spriteBatch.Draw(Texture, Position, null, opaqueColor, Angle, TextureOrigin, Scale, SpriteEffects.None, 0);

			spriteBatch.Draw(Texture,  myPosition, null, new Color(255,255,255, (int)ColorAlpha), Angle, TextureOrigin, Scale, SpriteEffects.None, 0);
		}

		public static List<Enemy> EnemyBlockSpawnRectangle(EnemyBlock enemy, int numberOfEnemysX, int numberOfEnemiesY, Vector2 upperLeftEnemyPosition, int distance)
		{
			List<Enemy> listOfSpawned = new List<Enemy>();
			for (int i = 0; i < numberOfEnemiesY; i++)
			{
				for (int j = 0; j < numberOfEnemysX; j++)
				{
					// Cells are distance pixels apart. The template's Position and myPosition are
					// overwritten on each pass and keep the last cell's values afterwards.
					float xPos = upperLeftEnemyPosition.X + j * (float)distance;
					float yPos = upperLeftEnemyPosition.Y + i * (float)distance;
					enemy.Position = new Vector2(xPos, yPos);
					enemy.myPosition = enemy.Position;
					listOfSpawned.Add(new EnemyBlock(enemy.Position, enemy.Velocity, enemy.Screen, enemy.SpawnTime, enemy.Charge));

				}
				
			}
			return listOfSpawned; 
		}
		public static List<Enemy> EnemyBlockSpawnRectangleCentered(EnemyBlock enemy, int numberOfEnemysX, int numberOfEnemiesY, Vector2 centerEnemyPosition, int distance)
		{
			// For example, 3×2 blocks with distance 40 and center (640,360) give an upper-left of
			// (600,340), with cells at x 600/640/680 and y 340/380.
			Vector2 upperLeftEnemyPosition = centerEnemyPosition - 0.5f * distance * new Vector2(numberOfEnemysX-1, numberOfEnemiesY-1)  ;

			
			return EnemyBlock.EnemyBlockSpawnRectangle(enemy, numberOfEnemysX, numberOfEnemiesY, upperLeftEnemyPosition, distance);
		}
	
	}
}
