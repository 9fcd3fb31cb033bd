/*
 * Holds one background grid cell: a padded draw box, a tint colour whose alpha and RGB channels
 * the owning grid writes directly, and an active flag that decides whether Draw paints anything.
 * Draw stretches the white square texture over the box, so the cell's look comes entirely from its
 * colour.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace MagneticWars
{
    /// <summary>
    /// A container for rectangles
    /// </summary>
    class GridRectangle
    {
        Texture2D texture;

        public Rectangle drawbox;
        public Color color;
        Color defaultRed = Color.IndianRed;
        Color defaultBlue = Color.CornflowerBlue;

        GameplayScreen screen;

        public bool active;

        public GridRectangle(Rectangle inside, Color color,GameplayScreen screen)
        {
           
            this.color = color;
            // Grows the box by 5 pixels on every side without moving its centre, so a 40x40 input
            // at (100,100) becomes 50x50 at (95,95).
            drawbox = new Rectangle(inside.X-5,inside.Y-5,inside.Width+10,inside.Height+10);
            this.screen = screen;
            this.active = false;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (active)
            {
                texture = AssetManager.GetTexture("white_square");
                spriteBatch.Draw(texture, drawbox, color);
            }
        }
    }
}
