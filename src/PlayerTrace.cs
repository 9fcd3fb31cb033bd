/*
 * A fading, shrinking, spinning sprite left where a Player or EnemyFakePlayer dashed. Each
 * constructor sets exactly one owner, and Update asks that owner to remove the trace once its
 * alpha falls below 20.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars {
	/// <summary>
	/// A trace left behind by the player during dashing.
	/// </summary>
	class PlayerTrace : GameObject {
		private const byte AlphaTreshold = 20;
		private const float scaleDecrement = 0.01f;
		readonly System.TimeSpan lifeSpan = System.TimeSpan.FromMilliseconds( 800 );
		private Player player;
		private EnemyFakePlayer fakePlayer;

		public PlayerTrace( Vector2 position, Player player, Color color )
			: base( position, Vector2.Zero, player.Screen ) {
			this.player = player;
			AngularVelocity = 0.1f;
			Scale = 0.8f;
			Color = color;
			Texture = Screen.Content.Load<Texture2D>( "Sprites/playertrace" );
		}

		public PlayerTrace( Vector2 position, EnemyFakePlayer fakePlayer, Color color )
			: base( position, Vector2.Zero, fakePlayer.Screen ) {
			this.fakePlayer = fakePlayer;
			AngularVelocity = 0.1f;
			Scale = 0.8f;
			Color = color;
			Texture = Screen.Content.Load<Texture2D>( "Sprites/playertrace" );
		}

		public override void Update( GameTime gameTime ) {
			// Alpha to remove this frame, scaled so that 255 fades over 800 ms. For example, a 16
			// ms frame gives 16 * 255 / 800 = 5 with integer division.
			int deduction = ( gameTime.ElapsedGameTime.Milliseconds * 255 ) / lifeSpan.Milliseconds;
			// Clamped at zero before the byte cast, so a large step cannot wrap around to a high
			// alpha.
			ColorAlpha = (byte)System.Math.Max( ColorAlpha - deduction, 0 );
			// The shrink is applied per update, not per elapsed time.
			Scale -= scaleDecrement;
			Angle += AngularVelocity;

			if ( ColorAlpha < AlphaTreshold ) {
				if ( player != null ) {
					player.RemoveTrace( this );
				} else if ( fakePlayer != null ) {
					fakePlayer.RemoveTrace( this );
				}
			}
		}
	}
}
