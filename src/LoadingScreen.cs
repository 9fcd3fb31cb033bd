using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System.Threading;
using System.Diagnostics;

namespace MagneticWars
{
    /// <summary>
    /// Sits alone after all other screens exit. Once a frame has been drawn without them, it adds
    /// the requested screens. For slow loads, a background thread keeps drawing the animation
    /// meanwhile.
    /// </summary>
    internal class LoadingScreen : Screen
    {
        #region Fields

        bool loadingIsSlow;
        bool otherScreensAreGone;
        Screen[] screensToLoad;
        Thread backgroundThread;
        EventWaitHandle backgroundThreadExit;
        GraphicsDevice graphicsDevice;
        GameTime loadStartTime;
        TimeSpan loadAnimationTimer;

        #endregion

        #region Initialization


        /// <summary>
        /// Create it only through Load. The thread and exit event exist only for slow loads.
        /// </summary>
        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              Screen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            if (loadingIsSlow)
            {
                backgroundThread = new Thread(BackgroundWorkerThread);
                backgroundThreadExit = new ManualResetEvent(false);
                graphicsDevice = screenManager.GraphicsDevice;
            }
        }


        /// <summary>
        /// Exits all current screens and activates the loading screen.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                      PlayerIndex? controllingPlayer,
                                      params Screen[] screensToLoad)
        {
            // Existing screens transition off first, and the load waits until they are gone.
            foreach (Screen screen in screenManager.GetScreens())
            {
                screen.ExitScreen();
            }

            LoadingScreen loadingScreen = new LoadingScreen(screenManager,
                                                            loadingIsSlow,
                                                            screensToLoad);

            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }

        #endregion

        #region Update and Draw


        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // If all the previous screens have finished transitioning
            // off, it is time to actually perform the load.
            if (otherScreensAreGone)
            {
                // The thread starts before the screens are added, so the animation keeps running
                // while AddScreen loads content on this thread.
                if (backgroundThread != null)
                {
                    loadStartTime = gameTime;

                    backgroundThread.Start();
                }

                ScreenManager.RemoveScreen(this);

                foreach (Screen screen in screensToLoad)
                {
                    // Null entries are skipped.
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                if (backgroundThread != null)
                {
                    // Signal the thread, then Join, so it has stopped using the graphics device
                    // before the main loop draws again.
                    backgroundThreadExit.Set();

                    backgroundThread.Join();
                }

                // Stops the time spent loading from showing up as one huge elapsed time in the
                // next update.
                ScreenManager.Game.ResetElapsedTime();
            }
        }


        public override void Draw(GameTime gameTime)
        {
            // If we are the only active screen, that means all the previous screens
            // must have finished transitioning off. We check for this in the Draw
            // method, rather than in Update, because it isn't enough just for the
            // screens to be gone: in order for the transition to look good we must
            // have actually drawn a frame without them before we perform the load.
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                otherScreensAreGone = true;
            }

            // The gameplay screen takes a while to load, so we display a loading
            // message while that is going on, but the menus load very quickly, and
            // it would look silly if we flashed this up for just a fraction of a
            // second while returning from the game to the menus. This parameter
            // tells us how long the loading is going to take, so we know whether
            // to bother drawing the message.
            if (loadingIsSlow)
            {
                // With fast loads nothing is drawn, which avoids a one-frame flash of the message.
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont font = ScreenManager.LargeFont;

                loadAnimationTimer += gameTime.ElapsedGameTime;
                double time = loadAnimationTimer.TotalSeconds;
                // Pulses the text by ±5% with a period of about 1.05 s.
                float scale = 1.0f + (float)Math.Sin(time * 6) * 0.05f;

                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 screenSize = new Vector2(viewport.Width, viewport.Height);
                Vector2 textSize = font.MeasureString("Loading...");
                Vector2 textPosition = (screenSize - textSize) / 2;

                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
                spriteBatch.DrawString(font, "Loading...", textPosition, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                spriteBatch.End();
            }
        }


        void BackgroundWorkerThread()
        {
            // To make sure the new level is rendered correctly,
            // we must do a Clear even though normally the SpriteBatch
            // drawing system would do one for us.

            long lastTime = Stopwatch.GetTimestamp();

            // Redraws about every 33 ms, near 30 frames per second, until the exit event is set.
            while (!backgroundThreadExit.WaitOne(33, false))
            {
                GameTime gameTime = GetGameTime(ref lastTime);

                ScreenManager.GraphicsDevice.Clear(Color.Black);

                Draw(gameTime);

                ScreenManager.GraphicsDevice.Present();
            }
        }

        /// <param name="lastTime">The time of the last update. Call Stopwatch.GetTimestamp()</param>
        GameTime GetGameTime(ref long lastTime)
        {
            long now = Stopwatch.GetTimestamp();
            long ticks = now - lastTime;
            lastTime = now;
            // Converts Stopwatch ticks to TimeSpan ticks, multiplying first to keep precision. For
            // example, at a frequency of 3,000,000, 100,000 ticks become 333,333 TimeSpan ticks,
            // about 33.3 ms.
            TimeSpan deltaTime = TimeSpan.FromTicks((ticks * TimeSpan.TicksPerSecond) / Stopwatch.Frequency);
            // Elapsed time is the gap since the previous frame. Total time is the load start time
            // plus that gap.
            return new GameTime(loadStartTime.TotalGameTime + deltaTime, deltaTime);
        }

        #endregion
    }
}
