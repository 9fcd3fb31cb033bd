/*
 * Shows a statistics table over the gameplay, with a single Back entry. It reads LogicalPlayers
 * from the gameplay screen, so every participant gets a row even if their ship has been removed.
 * Draw dims the back buffer, lets the menu draw its entry, then draws dividers, five column titles
 * and one row per participant. Each text is centred on its point by using half its measured size
 * as the origin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class StatisticsMenuScreen : MenuScreen
    {
        GameplayScreen gameplayScreen;

        Texture2D pixel;

        /// <summary>
        /// The gameplay screen is kept only to read its participants when drawing.
        /// </summary>
        public StatisticsMenuScreen(GameplayScreen gameplayScreen)
        {
            this.gameplayScreen = gameplayScreen;

            MenuPosition = new Vector2(640, 610);

            MenuEntry backMenuEntry = new MenuEntry("Back");
            // Selecting Back runs the same handler as cancelling.
            backMenuEntry.Selected += OnCancel;
            MenuEntries.Add(backMenuEntry);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            // The one-pixel texture is stretched into the divider lines.
            pixel = ScreenManager.Game.Content.Load<Texture2D>("Sprites/pixel");
        }

        public override void Draw(GameTime gameTime)
        {
            // This is called first, so the fade lies under both the menu entries and the table.
            ScreenManager.FadeBackBufferToBlack(100);

            base.Draw(gameTime);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.SmallFont;

            // Non-premultiplied blending lets the dividers, with alpha 150, show as translucent
            // lines.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // horizontal divider
            spriteBatch.Draw(pixel, new Rectangle(200, 280, 880, 1),
                new Color(Color.White, 150));
            // vertical divider
            spriteBatch.Draw(pixel, new Rectangle(330, 220, 1, 280),
                new Color(Color.White, 150));

            // necessary for the various texts to be located correctly
            Vector2 statTitlePosition = new Vector2(425, 248);

            // title for the first column
            string text = "Projectiles" + "\n" + " launched";
            // Using half the measured size as the origin centres each two-line title on
            // statTitlePosition; the titles sit at x = 425, 575, 725, 875 and 1025.
            Vector2 origin = font.MeasureString(text) / 2;
            spriteBatch.DrawString(font, text, statTitlePosition, Color.White,
                                   0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            statTitlePosition.X += 150;            

            // title for the second column
            text = "Number" + "\n" + "of hits";
            origin = font.MeasureString(text) / 2;
            spriteBatch.DrawString(font, text, statTitlePosition, Color.White,
                                   0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            statTitlePosition.X += 150;         

            // title for the third column
            text = "   Hit   " + "\n" + "percentage";
            origin = font.MeasureString(text) / 2;
            spriteBatch.DrawString(font, text, statTitlePosition, Color.White,
                                   0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            statTitlePosition.X += 150;            

            // title for the fourth column
            text = "Enemies" + "\n" + "killed";
            origin = font.MeasureString(text) / 2;
            spriteBatch.DrawString(font, text, statTitlePosition, Color.White,
                                   0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            statTitlePosition.X += 150;


            // title for the fifth column
            text = "Damage" + "\n" + "taken";
            origin = font.MeasureString(text) / 2;
            spriteBatch.DrawString(font, text, statTitlePosition, Color.White,
                                   0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);

            // the various stats for each player in the session
            LogicalPlayer[] logicalPlayers = gameplayScreen.LogicalPlayers;
            // Rows are 80 px apart starting at y = 330, so the third participant's row is at y =
            // 490.
            for (int pIndex = 0; pIndex < logicalPlayers.Length; pIndex++)
            {
                LogicalPlayer player = logicalPlayers[pIndex];

                // first column: player numbering
                Vector2 position = new Vector2(255, 330 + 80 * pIndex);
                // depending on when the statistic menu is shown, individual players may not be present
                // to deal with this player numbering by conventional counting is done instead of player indices
                text = "Player " + (pIndex + 1);
                origin = font.MeasureString(text) / 2;
                // Each label is drawn in the participant's own colour; the values are drawn in
                // white.
                spriteBatch.DrawString(font, text, position, player.Color, 0.0f, origin, 1.0f, SpriteEffects.None,
                                       0.0f);
                // The 170 step from the label at x = 255 lands on 425, under the first title; the
                // later steps of 150 follow the title spacing.
                position.X += 170;

                // second columns: projectiles launched
                text = player.ProjectilesLaunched.ToString();
                origin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, position, Color.White, 0.0f, origin, 1.0f,
                                       SpriteEffects.None, 0.0f);
                position.X += 150;
                
                // third column: number of enemies hit
                text = player.EnemiesHit.ToString();
                origin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, position, Color.White, 0.0f, origin, 1.0f,
                                       SpriteEffects.None, 0.0f);
                position.X += 150;

                // fourth column: hit percentage
                if (player.ProjectilesLaunched != 0)
                {
                    // The cast to float avoids integer division. The "0.##%" format multiplies by
                    // 100 and keeps up to two decimals, so 7 hits from 9 shots prints 77.78%. With
                    // no shots launched the ratio is undefined, so "-" is shown instead.
                    float hitRatio = (float) player.EnemiesHit / player.ProjectilesLaunched;
                    text = hitRatio.ToString("0.##%");
                }
                else
                {
                    text = "-";
                }
                origin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, position, Color.White, 0.0f, origin, 1.0f,
                                       SpriteEffects.None, 0.0f);
                position.X += 150;

                // fifth column: enemies killed
                text = player.EnemiesKilled.ToString();
                origin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, position, Color.White, 0.0f, origin, 1.0f,
                                       SpriteEffects.None, 0.0f);
                position.X += 150;

                // sixth column: damage taken
                text = player.DamageTaken.ToString();
                origin = font.MeasureString(text) / 2;
                spriteBatch.DrawString(font, text, position, Color.White, 0.0f, origin, 1.0f,
                                       SpriteEffects.None, 0.0f);
            }

            // Ends the batch opened above, after the last participant's row.
            spriteBatch.End();
        }
    }
}
