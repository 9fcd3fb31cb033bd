/*
 * A filled rectangle that is drawn with the pixel texture in its color only while active is set;
 * Position holds its centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class GridRectangle
    {
        public Rectangle drawbox;
        Texture2D pixel;
        public Color color;

        public bool active; // is this realigned?

        public Vector2 Position { get; private set; }

        public GridRectangle(Rectangle drawbox, Color color, GameplayScreen screen)
        {
            this.drawbox = drawbox;
            // The centre uses integer division, so a width of 5 at X = 10 gives x = 12.
            this.Position =
                new Vector2(drawbox.X + drawbox.Width / 2, drawbox.Y + drawbox.Height / 2);
            this.color = color;
            active = false;
            pixel = screen.Content.Load<Texture2D>("Sprites/pixel");
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (active)
                spriteBatch.Draw(pixel, drawbox, color);
        }
    }
}
