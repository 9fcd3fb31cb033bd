using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MagneticWars;


namespace MagneticWars
{
    /// <summary>
    /// This class draws the safe area to the screen when the overlay is turned on.
    /// </summary>
    public class SafeAreaOverlay : DrawableGameComponent
    {
        private SpriteBatch spriteBatch;
        private Texture2D dummyTexture;

        public SafeAreaOverlay(Game game)
            : base(game)
        {
            // Typically, you want to draw this overlay last.
            DrawOrder = 1000;
        }

        protected override void LoadContent()
        {
            // Load content to be used in this overlay.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // A 1x1 white texture stretched to each rectangle becomes a solid block in whatever
            // colour it is drawn with, so no image asset is needed.
            dummyTexture = new Texture2D(GraphicsDevice, 1, 1);
            dummyTexture.SetData(new[] { Color.White });
        }

        public override void Draw(GameTime gameTime)
        {
            // Calculate the four border areas outside the title safe area.
            // The values in the comments below assume a 1280 x 720 viewport
            // with a title safe area of 1152 x 648 starting at (64, 36).
            Viewport viewport = GraphicsDevice.Viewport;
            Rectangle safeArea = viewport.TitleSafeArea;
            int right = viewport.X + viewport.Width;
            int bottom = viewport.Y + viewport.Height;

            var leftRect = new Rectangle(
                viewport.X, // = 0
                viewport.Y, // = 0
                safeArea.X - viewport.X, // = 64
                viewport.Height); // = 720

            var rightRect = new Rectangle(
                safeArea.Right, // = 1216
                viewport.Y, // = 0
                right - safeArea.Right, // = 64
                viewport.Height); // = 720

            // The top and bottom strips span only the safe area's width, so they never overlap the
            // left and right strips and no corner is blended twice at double strength.
            var topRect = new Rectangle(
                safeArea.Left, // = 64
                viewport.Y, // = 0
                safeArea.Width, // = 1152
                safeArea.Top - viewport.Y); // = 36

            var bottomRect = new Rectangle(
                safeArea.Left, // = 64
                safeArea.Bottom, // = 684
                safeArea.Width, // = 1152
                bottom - safeArea.Bottom); // = 36

            Color color = new Color(Color.Red, 0.5f);

            // The colour has alpha 0.5 with its red channel not scaled by alpha, which is why
            // non-premultiplied blending is used here.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            spriteBatch.Draw(dummyTexture, leftRect, color);
            spriteBatch.Draw(dummyTexture, rightRect, color);
            spriteBatch.Draw(dummyTexture, topRect, color);
            spriteBatch.Draw(dummyTexture, bottomRect, color);
            spriteBatch.End();
        }
    }
}
