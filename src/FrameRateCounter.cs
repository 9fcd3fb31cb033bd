/*
 * Measures and shows the frame rate in the corner of the screen. Draw counts frames, and Update
 * gathers elapsed game time. Each time more than a second has built up, Update publishes the count
 * as the rate and resets it, so the number on screen changes about once a second. The font is
 * loaded through its own ContentManager rooted at "Content".
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    internal class FrameRateCounter : DrawableGameComponent
    {
        private ContentManager content;
        private SpriteBatch spriteBatch;
        private SpriteFont spriteFont;

        private int frameRate;
        private int frameCounter;

        private TimeSpan elapsedTime = TimeSpan.Zero;

        public FrameRateCounter(Game game)
            : base(game)
        {
            content = new ContentManager(game.Services, "Content");
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            spriteFont = content.Load<SpriteFont>("Fonts\\FPSFont");
        }

        protected override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime)
        {
            // Subtracting one second rather than zeroing keeps the remainder: 1.016 s leaves 0.016
            // s for the next window.
            elapsedTime += gameTime.ElapsedGameTime;

            // 1 second has passed
            if (elapsedTime > TimeSpan.FromSeconds(1))
            {
                elapsedTime -= TimeSpan.FromSeconds(1);
                // frameRate is the number of Draw calls in the last window, not in the current
                // one.
                frameRate = frameCounter;
                frameCounter = 0;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            frameCounter++;
            string fps = string.Format("fps: {0}", frameRate);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // Black text one pixel right and down, then white text on top, gives a drop shadow.
            spriteBatch.DrawString(spriteFont, fps, new Vector2(1133, 33), Color.Black);
            spriteBatch.DrawString(spriteFont, fps, new Vector2(1132, 32), Color.White);
            spriteBatch.End();
        }
    }
}
