/*
 * A full-screen menu that shows the controls picture with a single Back entry. Selecting Back
 * calls OnCancel. A constructor flag decides whether the screen underneath is darkened first. The
 * picture is drawn centred at (640, 340), above the menu, which sits at (640, 610).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace MagneticWars
{
    class OptionsControlsMenuScreen : MenuScreen
    {
        Texture2D controls;
        private bool fadeBackBufferToBlack;

        public OptionsControlsMenuScreen(bool fadeBackBufferToBlack)
        {
            MenuPosition = new Vector2(640, 610);
            this.fadeBackBufferToBlack = fadeBackBufferToBlack;
            // With IsPopup false, this counts as a full screen rather than an overlay.
            IsPopup = false;
            var backMenuEntry = new MenuEntry("Back");
                        backMenuEntry.Selected += OnCancel;
                        MenuEntries.Add(backMenuEntry);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            // The texture comes from the game's content manager. It must be loaded before Draw,
            // which reads its size.
            controls = ScreenManager.Game.Content.Load<Texture2D>("Sprites/controls");
            
        }

        public override void Draw(GameTime gameTime)
        {
            // Darkening happens first, so the menu and the picture are drawn on top of the faded
            // background.
            if (fadeBackBufferToBlack)
                ScreenManager.FadeBackBufferToBlack(100);

            base.Draw(gameTime);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // NonPremultiplied blending is used for the picture, in its own sprite batch after the
            // menu.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // Centres the picture on the draw position. Integer halves may be off by up to half a
            // pixel for odd sizes.
            var origin = new Vector2(controls.Width/2, controls.Height/2);
             
            spriteBatch.Draw(controls, new Vector2(640, 340), null, Color.White, 0, origin, 1, SpriteEffects.None, 0f);
            spriteBatch.End();
        }
    }
}
