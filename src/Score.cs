/*
 * Floating number that shrinks and fades each update, and removes itself from the screen once its
 * scale falls below 0.1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class Score : GameObject
    {
        readonly string text;
        
        public Score(Vector2 position, GameplayScreen screen, int score)
            : base(position, Vector2.Zero, screen)
        {
            text = score.ToString();
            Color = new Color(100, 255, 170);
        }

        public override void Update(GameTime gameTime)
        {
            // Steps are per update and not time-scaled: 0.015 of scale and 4 of alpha on each
            // call.
            Scale -= 0.015f;
            ColorAlpha -= 4;
            if (Scale < 0.1f)
            {
                Screen.RemoveScore(this);
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            SpriteFont font = Screen.ScreenManager.SmallFont;
            // Half the measured text size as origin centres the number on Position at any scale.
            Vector2 origin = font.MeasureString(text) / 2;
            spriteBatch.DrawString(font, text, Position, Color, 0f, origin, Scale, SpriteEffects.None, 0);
        }
    }
}
