/*
 * Shows a failed-level menu only after a 7 s delay. During the delay nothing is drawn and menu
 * input is ignored, but select or cancel skips the wait. Once the menu is shown, the screen dims
 * the scene and draws a controls line and the level's tip around the base menu.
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
	class FailedLevelScreen : EndLevelMenuScreen
	{
		TimeSpan elapsedTime;
		readonly TimeSpan menuDelay = TimeSpan.FromSeconds(7);

		public FailedLevelScreen(GameplayScreen gamePlayScreen)
			: base(gamePlayScreen, false)
		{
		}

		protected override void HandleUnlock()
		{
			CentreMenu();
			selectedEntry = 0;
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
			// Counting stops once the delay is reached, so the later comparisons stay true.
			if (elapsedTime < menuDelay)
			{
				elapsedTime += gameTime.ElapsedGameTime;
			}
		}

		public override void HandleInput(InputState input, GameTime gameTime)
		{
			if (elapsedTime >= menuDelay)
			{
				base.HandleInput(input, gameTime);
			}
			else
			{
				PlayerIndex playerIndex;
				if (input.IsMenuSelect(null, out playerIndex) || input.IsMenuCancel(null, out playerIndex))
				{
					// Setting elapsedTime to the delay opens the menu right away.
					elapsedTime = menuDelay;
				}
			}
		}

		#region Draw Functions
		public override void Draw(GameTime gameTime)
		{
			if (elapsedTime >= menuDelay)
			{
				ScreenManager.FadeBackBufferToBlack(100);
				SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
				SpriteFont font = ScreenManager.SmallFont;
				spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
				string text = "Controls: Triggers - Move/Shoot,   /   - Magnetism";
				Vector2 textOrigin = font.MeasureString(text) / 2;
				// LT and RT are drawn separately in the positive and negative charge colors, at
				// fixed spots over the gaps in the centered line.
				spriteBatch.DrawString(font, text, new Vector2(640, 620), Color.White, 0, textOrigin, 1, SpriteEffects.None, 0);
				spriteBatch.DrawString(font, "LT", new Vector2(752, 606), new Color(255, 150, 50));
				spriteBatch.DrawString(font, "RT", new Vector2(794, 606), new Color(50, 200, 255));
				text = "Level Tip: " + GameplayScreen.Level.GetLevelTip();
				textOrigin = font.MeasureString(text) / 2;
				spriteBatch.DrawString(font, text, new Vector2(640, 100), Color.White, 0, textOrigin, 1, SpriteEffects.None, 0);
				spriteBatch.End();
				base.Draw(gameTime);
			}
		}
		#endregion Draw Functions
	}
}
