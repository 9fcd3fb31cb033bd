/*
 * A power-up that, while active, makes every player in its Players list faster, and while still
 * uncollected draws a gold label where it floats. Activate multiplies each player's Acceleration
 * by 1.5 and divides AirResistance by 1.5, and Deactivate applies the exact inverse, so the two
 * calls must stay paired.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars {
	/// <summary>
	/// Increases the speed at which the player moves.
	/// </summary>
	class IncreasedSpeed : PowerUp {
		private const string text = " 1.5x \n speed";
		private readonly Vector2 origin;

		public IncreasedSpeed( Vector2 position, Vector2 velocity,
				GameplayScreen screen, System.TimeSpan spawnTime )
			: base( position, velocity, screen, spawnTime ) {
			Duration = System.TimeSpan.FromSeconds( 10 );
			// Half the measured text size, so the label is centred on Position when drawn.
			origin = Screen.ScreenManager.SmallFont.MeasureString( text ) / 2.0f;
		}

		public override void Activate() {
			base.Activate();

			for ( int i = 0; i < Players.Count; i++ ) {
				Players[i].Acceleration *= 1.5f;
				Players[i].AirResistance /= 1.5f;
			}
		}

		protected override void Deactivate() {
			base.Deactivate();

			for ( int i = 0; i < Players.Count; i++ ) {
				Players[i].Acceleration /= 1.5f;
				Players[i].AirResistance *= 1.5f;
			}
		}

		public override void Draw( GameTime gameTime, SpriteBatch spriteBatch ) {
			if ( !Active ) {
				spriteBatch.DrawString( Screen.ScreenManager.SmallFont, text, Position,
					Color.Gold, 0.0f, origin, Scale, SpriteEffects.None, 0.0f );
			}
		}
	}
}
