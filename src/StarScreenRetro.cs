using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars {
	/// <summary>
	/// Stars that scroll vertically on the screen.
	/// </summary>
	class StarScreenRetro : StarScreen {
		/// <summary>
		/// Initialises a new instance of the <see cref="StarScreenRetro"/> class.
		/// </summary>
		public StarScreenRetro()
			: base( 70, 180, 320 ) {
		}

		protected override GameObject CreateStar() {
			Vector2 position = new Vector2( random.Next( MainGame.TargetResolutionWidth ), random.Next( MainGame.TargetResolutionHeight ) );
			// Positive Y velocity makes stars fall from top to bottom.
			Vector2 velocity = new Vector2( 0, random.Next( StarMinimumSpeed, StarMaximumSpeed ) );
			return new GameObject( position, velocity, null ) { Texture = starTexture };
		}

		protected override void ResetStar( GameObject star ) {
			// Once below the bottom edge, the star re-enters on the top row at a random column.
			star.Position = new Vector2( random.Next( MainGame.TargetResolutionWidth ), 0 );
			star.Velocity = new Vector2( 0, random.Next( StarMinimumSpeed, StarMaximumSpeed ) );
		}

		protected override bool StarReset( GameObject star ) {
			return star.Position.Y > MainGame.TargetResolutionHeight;
		}
	}
}
