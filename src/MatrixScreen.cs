/*
 * Draws a backdrop of 64 falling text columns, each built from the same phrase and all fed one
 * shared Random. LoadContent must run before Update or Draw, because it fills the array that the
 * constructor only sizes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars {
	/// <summary>
	/// A screen displaying a Matrix-like falling-text background.
	/// </summary>
	class MatrixScreen : Screen {
		private MatrixColumn[] columns;
		private Random random;

		public MatrixScreen()
			: base() {
			columns = new MatrixColumn[ 64 ];
		}

		public override void LoadContent() {
			float x = 0;
			// A fixed seed of 2, so the column pattern repeats on every load.
			random = new Random( 2 );

			bool randomChars = false;
			for ( int i = 0; i < columns.Length; i++ ) {
				columns[ i ] =
					new MatrixColumn( "SUPER PLAYER! ", ScreenManager.SmallFont, x, random, randomChars );
				// Columns alternate, with even indices getting false and odd ones true. x steps by
				// 20 px, spanning 0 to 1260.
				randomChars = !randomChars;
				x += 20.0f;
			}
		}

		public override void Update( GameTime gameTime,
				bool otherScreenHasFocus, bool coveredByOtherScreen ) {
			base.Update( gameTime, otherScreenHasFocus, coveredByOtherScreen );

			foreach ( MatrixColumn column in columns ) {
				column.Update( gameTime );
			}
		}

		public override void Draw( GameTime gameTime ) {
			SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

			foreach ( MatrixColumn column in columns ) {
				column.Draw( spriteBatch );
			}

			spriteBatch.End();
		}
	}
}
