/*
 * Shows a static help page whose only menu entry is "Back". Draw optionally darkens the back
 * buffer and lets the base menu draw its entries. It then draws three white paragraphs centred at
 * fixed points, with gold headings and coloured words overlaid at hard-coded pixel positions.
 * Those positions line up with runs of blank spaces left inside the paragraph strings.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class OptionsHowToPlayMenuScreen : MenuScreen
    {
        readonly bool fadeBackBufferToBlack;

        public OptionsHowToPlayMenuScreen(bool fadeBackBufferToBlack)
        {
            // Places the Back entry low on the page, below the paragraphs centred at y 150, 300
            // and 450.
            MenuPosition = new Vector2(640, 610);

            this.fadeBackBufferToBlack = fadeBackBufferToBlack;

            IsPopup = false;

            // With a single entry, selecting it always runs OnCancel, the same handler the base
            // screen uses for cancelling.
            var backMenuEntry = new MenuEntry("Back");
            backMenuEntry.Selected += OnCancel;
            MenuEntries.Add(backMenuEntry);
        }

        public override void Draw(GameTime gameTime)
        {
            // The fade runs before base.Draw, so the menu and the help text are drawn over the
            // darkened image rather than being dimmed by it.
            if (fadeBackBufferToBlack)
            {
                ScreenManager.FadeBackBufferToBlack(100);
            }

            base.Draw(gameTime);
            
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont spriteFont = ScreenManager.SmallFont;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // The leading spaces and the gaps around "or" are blank slots. The gold heading and
            // the coloured "positive" and "negative" words drawn below are positioned to fall into
            // them. Editing this text, its spacing or the font moves the gaps away from those
            // fixed coordinates.
            string magnetismString =
                "         : Some enemies and projectiles are magnetically charged.\n" +
                "To protect your ship, apply the same type of charge (         or\n" +
                "        ) so that the enemy or projectile will be repelled.";
            // Using half the measured size as the origin makes (640, 150) the centre of the whole
            // text block instead of its top-left corner.
            var stringOrigin = spriteFont.MeasureString(magnetismString) / 2;
            spriteBatch.DrawString(spriteFont, magnetismString, new Vector2(640, 150), Color.White, 0, stringOrigin, 1, 0, 0);

            // These calls pass no origin, so their coordinates are the top-left corner of each
            // word.
            spriteBatch.DrawString(spriteFont, "Magnetism", new Vector2(185, 111), Color.Gold);
            spriteBatch.DrawString(spriteFont, "positive", new Vector2(927, 136), new Color(255, 150, 50));
            spriteBatch.DrawString(spriteFont, "negative", new Vector2(185, 161), new Color(50, 200, 255));

            string multiplierString =
                "           : The score you gain from destroying enemies are\n" +
                "multiplied with your current multiplier before it is added\n" +
                "to your total score. The more you avoid getting hurt the\n" +
                "faster the multiplier will increase.";
            stringOrigin = spriteFont.MeasureString(multiplierString) / 2;
            spriteBatch.DrawString(spriteFont, multiplierString, new Vector2(640, 300), Color.White, 0, stringOrigin, 1, 0, 0);

            spriteBatch.DrawString(spriteFont, "Multipliers", new Vector2(227, 249), Color.Gold);

            string impossibleLevelsString =
                "                : The Impossible levels are new, even more\n" +
                "challenging versions of the ordinary levels. To unlock them,\n" +
                "complete all ten levels on Hard difficulty.";
            stringOrigin = spriteFont.MeasureString(impossibleLevelsString) / 2;
            spriteBatch.DrawString(spriteFont, impossibleLevelsString, new Vector2(640, 450), Color.White, 0, stringOrigin, 1, 0, 0);

            spriteBatch.DrawString(spriteFont, "Unlocking levels", new Vector2(220, 411), Color.Gold);
            spriteBatch.End();
        }
    }
}
