using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace MagneticWars
{
    /// <summary>
    /// Owns the stack of screens, with the last entry in the list topmost. Screens are updated from
    /// the top down and drawn from the bottom up.
    /// </summary>
    class ScreenManager : DrawableGameComponent
    {

        AudioManager audioManager;
        VibrationManager vibrationManager;

        Texture2D blankTexture;

        /// <summary>
        /// Set only after base.Initialize has run LoadContent. Screens added earlier are loaded by
        /// the loop in LoadContent; screens added later are loaded in AddScreen.
        /// </summary>
        bool isInitialized;

        public SaveManager SaveManager
        {
            get;
            set;
        }

        public GamerPictureManager GamerPictureManager
        {
            get;
            private set;
        }

        List<Screen> screens = new List<Screen>();
        List<Screen> screensToUpdate = new List<Screen>();

        InputState input = new InputState();

        public GameState GameState
        {
            get;
            set;
        }


        public Random Random
        {
            get;
            private set;
        }

        public SpriteBatch SpriteBatch
        {
            get;
            private set;
        }

        public SpriteFont SmallFont
        {
            get;
            private set;
        }

        public SpriteFont LargeFont
        {
            get;
            private set;
        }


        public ScreenManager(Game game, AudioManager audioManager)
            : base(game)
        {
            this.audioManager = audioManager;

            this.Random = new Random();

            this.SaveManager = new SaveManager(this);

            vibrationManager = new VibrationManager();
            GamerPictureManager = new GamerPictureManager();

        }

        public override void Initialize()
        {
            base.Initialize();

            isInitialized = true;
        }

        protected override void LoadContent()
        {
            // Load content belonging to the screen manager.
            ContentManager content = Game.Content;

            SpriteBatch = new SpriteBatch(GraphicsDevice);
            blankTexture = content.Load<Texture2D>("Sprites/blank");

            SmallFont = content.Load<SpriteFont>("Fonts/OCRAExtsmall");
            LargeFont = content.Load<SpriteFont>("Fonts/OCRAExtlarge");


            string[] contentLoadList = new string[] { 
                "Sprites/ballon",
                "Sprites/block",
                "Sprites/blockcircle",
                "Sprites/bullet",
                "Sprites/bullet_large",
                "Sprites/bully",
                "Sprites/circle",
                "Sprites/circle_large",
                "Sprites/controls",
                "Sprites/guma",
                "Sprites/hexagon",
                "Sprites/hexagon_large",
                "Sprites/kamikaze",
                "Sprites/lego_alien1",
                "Sprites/lego_alien2",
                "Sprites/lego_alien3",
                "Sprites/lego_head",
                "Sprites/legobrick",
                "Sprites/line",
                "Sprites/logo",
                "Sprites/magnet_large",
                "Sprites/magnet_medium",
                "Sprites/magnet_small",
                "Sprites/newstar",
                "Sprites/pixel",
                "Sprites/player",
                "Sprites/player_circle",
                "Sprites/player_circle_thick",
                "Sprites/playertrace",
                "Sprites/rectangle",
                "Sprites/ring",
                "Sprites/sky3",
                "Sprites/snake",
                "Sprites/spiral",
                "Sprites/spiral_large",
                "Sprites/star_boss",
                "Sprites/star_boss_ring",
                "Sprites/star_mini",
                "Sprites/star_small",
                "Sprites/target_large",
                "Sprites/xboxControllerButtonA",
                "Sprites/xboxControllerButtonB",
                "Sprites/xboxControllerButtonX",
                "Sprites/xboxControllerButtonY"};

            // ContentManager caches each asset, so loading these up front makes later Load calls
            // for the same names return the cached texture.
            foreach (string item in contentLoadList)
            {
                content.Load<Texture2D>(item);
            }
            foreach (Screen screen in screens)
            {
                screen.LoadContent();
            }

        }

        protected override void UnloadContent()
        {
            foreach (Screen screen in screens)
            {
                screen.UnloadContent();
            }
        }


        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
            input.Update();

            // SaveManager runs every frame, whichever screen is on top.
            SaveManager.Update(gameTime);

            vibrationManager.Update(gameTime);
            
            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (Screen screen in screens)
                screensToUpdate.Add(screen);

            // When the game window is not active, no screen gets input this frame.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                Screen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // If this is the first screen we came across,
                // give it a chance to handle input.
                if (!otherScreenHasFocus)
                {
                    // Only the first screen popped, which is the topmost, handles input each
                    // frame.
                    screen.HandleInput(input, gameTime);

                    otherScreenHasFocus = true;
                }

                // If this is a non-popup, inform any subsequent
                // screens that they are covered by it.
                if (!screen.IsPopup)
                    coveredByOtherScreen = true;
            }
        }


        public override void Draw(GameTime gameTime)
        {
            foreach (Screen screen in screens)
            {
                // Screens are drawn in list order, so later screens appear over earlier ones.
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }
     
        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(Screen screen, PlayerIndex? controllingPlayer = null)
        {
            // Dependencies are assigned before LoadContent so the screen can use them while it
            // loads.
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.AudioManager = audioManager;
            screen.SaveManager = SaveManager;
            screen.VibrationManager = vibrationManager;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            screens.Add(screen);
        }


        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use Screen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(Screen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            int index = this.screens.IndexOf(screen);

            // IndexOf gives -1 for a screen not in the list and 0 for the bottom screen. In both
            // cases there is no screen beneath to reactivate.
            if (index > 0)
            {
                if (this.screens[index - 1].ScreenState == ScreenState.Hidden)
                    this.screens[index - 1].ScreenState = ScreenState.Active;
            }

            screens.Remove(screen);
            // Also dropped from the pending list, so a screen removed during Update is not updated
            // later in the same frame.
            screensToUpdate.Remove(screen);
        }


        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public Screen[] GetScreens()
        {
            return screens.ToArray();
        }


        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // alpha is expected in 0 to 255. The byte cast wraps larger values, so 300 draws with
            // alpha 44.
            SpriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             new Color((byte)0, (byte)0, (byte)0, (byte)alpha));

            SpriteBatch.End();
        }
    }
}
