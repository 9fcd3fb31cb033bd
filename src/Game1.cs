using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MagneticWars
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        SafeAreaOverlay safeAreaOverlay;

        GamePadState previousState;

        public Game1()
        {
            graphics  = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = MainGame.TargetResolutionWidth;
            graphics.PreferredBackBufferHeight = MainGame.TargetResolutionHeight;
            Content.RootDirectory = "Content";
            
            AudioManager audioManager = new AudioManager(this, "Content/Audio/MagneticWarsAudio.xgs", "Content/Audio/Wave Bank.xwb", "Content/Audio/Sound Bank.xsb");
            Components.Add(audioManager);

            screenManager = new ScreenManager(this, audioManager);
            Components.Add(screenManager);

            Components.Add(new GamerServicesComponent(this));

#if DEBUG
            safeAreaOverlay = new SafeAreaOverlay(this);
            Components.Add(safeAreaOverlay);
            Components.Add(new FrameRateCounter(this));
#endif
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            screenManager.AddScreen(new StartScreen(), null);
            
            base.Initialize();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            
            base.Draw(gameTime);
        }
    }
}
