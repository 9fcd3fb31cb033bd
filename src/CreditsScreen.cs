/*
 * Plays a looping, timed credits sequence. A single clock drives it: Update advances it,
 * HandleInput can push it forward, and Draw reads it to decide which of five sections is visible
 * and how opaque each line is. Each section shows a gold header and white name lines. The header
 * and the names fade in one second apart, stay opaque, then fade out together, with a one-second
 * gap between sections. Draw opens one sprite batch and passes it to the five section methods in
 * turn, and each method tests the clock itself, so all five can be called every frame. A cancel
 * input exits the screen, and past 57 seconds the clock wraps to zero so the sequence restarts.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars {
    /// <summary>
    /// Full-screen credits whose whole state is the fade flag and the clock; it loads nothing and
    /// draws with the screen manager's shared sprite batch and large font.
    /// </summary>
    class CreditsScreen : Screen {
        /// <summary>
        /// When true, Draw darkens what lies behind this screen before drawing any text.
        /// </summary>
        bool fadeBackBufferToBlack;
        /// <summary>
        /// Position in the credits timeline; every section window and every fade is computed from
        /// this one value, read in seconds.
        /// </summary>
        TimeSpan elapsedTime;

        /// <summary>
        /// Starts from the beginning, so the first header appears once the clock passes one second.
        /// </summary>
        public CreditsScreen(bool fadeBackBufferToBlack) : this(fadeBackBufferToBlack, TimeSpan.Zero) {}

        /// <summary>
        /// Lets a caller start mid-sequence. A value past 57 seconds is wrapped to zero on the
        /// first Update, and a value inside a gap between sections shows nothing until the next
        /// window opens.
        /// </summary>
        public CreditsScreen(bool fadeBackBufferToBlack, TimeSpan elapsedTime) {
            this.fadeBackBufferToBlack = fadeBackBufferToBlack;
            this.elapsedTime = elapsedTime;
            this.IsPopup = false;
        }

        /// <summary>
        /// The focus and covering flags are not consulted; the clock advances by the frame's
        /// elapsed time on every call.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
            elapsedTime += gameTime.ElapsedGameTime;

            // The last section ends at 55 seconds, so 55 to 57 is a blank pause before the clock
            // resets and the sequence replays, starting with another one-second blank. Resetting
            // to zero instead of subtracting 57 drops any overshoot, so 57.03 becomes 0, not 0.03.
            if (elapsedTime > TimeSpan.FromSeconds(57)) {
                elapsedTime = TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Cancel leaves the screen; holding A on any of the input state's gamepads fast-forwards
        /// the credits by adding time to the same clock Update advances.
        /// </summary>
        public override void HandleInput(InputState input, GameTime gameTime) {
            PlayerIndex playerIndex;

            // Exiting does not return early, so the A check below still runs on this call.
            if (input.IsMenuCancel(null, out playerIndex)) {
                ExitScreen();
            }

            // The flag makes several pads holding A count once, so the speed-up does not grow with
            // the number of pads.
            bool speedupCredits = false;

            foreach (GamePadState gamePadState in input.CurrentGamePadStates) {
                if (gamePadState.IsButtonDown(Buttons.A)) {
                    speedupCredits = true;
                }
            }

            if (speedupCredits) {
                // Adds 35 ms per call on top of Update's frame time. If both run once per frame at
                // about 16.7 ms, a held A advances the clock about 51.7 ms per frame, roughly
                // three times normal speed. The extra time can push the clock past 57 seconds,
                // which Update then wraps to zero.
                elapsedTime += TimeSpan.FromMilliseconds(35);
            }
        }

        /// <summary>
        /// Every section method is called each frame and returns without drawing outside its
        /// window; the windows (1–10, 11–18, 19–28, 29–38, 39–55 seconds) do not overlap, so at
        /// most one section is drawn at a time.
        /// </summary>
        public override void Draw(GameTime gameTime) {
            // This runs before the batch opens, so the text below is drawn over the darkened
            // background.
            if (fadeBackBufferToBlack) {
                ScreenManager.FadeBackBufferToBlack(100);
            }

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont largeFont = ScreenManager.LargeFont;

            // The colors below pair full-strength RGB with a separate alpha, which
            // NonPremultiplied blending expects; lowering the alpha therefore fades the text
            // rather than leaving it mis-blended as it would be under premultiplied blending.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Draw the credits for the game design and programming.
            DrawGameDesign(spriteBatch, largeFont);

            // Draw the credits for the music.
            DrawMusic(spriteBatch, largeFont);

            // Draw the credits for the testing team.
            DrawTesting(spriteBatch, largeFont);

            // Draw the credits for the special thanks
            DrawSpecialThanks(spriteBatch, largeFont);

            // Draw the credits for thanks
            DrawThanks(spriteBatch, largeFont);

            spriteBatch.End();
        }

        /// <summary>
        /// First section, visible from 1 to 10 seconds. The header fades in over 1–2 s, holds, and
        /// fades out over 9–10 s, while the two names fade in over 3–4 s; the later section methods
        /// follow the same pattern with their own offsets.
        /// </summary>
        private void DrawGameDesign(SpriteBatch spriteBatch, SpriteFont largeFont) {
            // Strict bounds mean nothing is drawn at exactly 1 or 10 seconds, where the fade
            // formulas would give 0 anyway.
            if (elapsedTime > TimeSpan.FromSeconds(1) && elapsedTime < TimeSpan.FromSeconds(10)) {
                // Draw the header
                string header = "Game Design and Programming";
                // Passing half the measured size as the draw origin centres the string on its
                // position, so x = 640 puts every line's centre on the same column whatever its
                // length.
                Vector2 headerSize = largeFont.MeasureString(header) / 2;

                byte alpha;

                // Fade in the header text
                if (elapsedTime <= TimeSpan.FromSeconds(2)) {
                    // Linear one-second ramp: at 1.5 s this is 255 × 0.5 = 127.5, which the byte
                    // cast truncates to 127, and at exactly 2 s it reaches 255. The outer check
                    // keeps the factor above 0, so the cast never sees a negative value.
                    alpha = (byte)(255 * (elapsedTime.TotalSeconds - 1));
                }
                // Keep it at an alpha of 255
                else if (elapsedTime <= TimeSpan.FromSeconds(9)) {
                    alpha = 255;
                }
                // Fade it away.
                else {
                    // Mirror of the fade-in: at 9.25 s this is 255 × 0.75 = 191.25, giving 191.
                    // The outer bound of 10 s keeps the factor above 0.
                    alpha = (byte)(255 * (10 - elapsedTime.TotalSeconds));
                }

                Color headerColor = new Color(Color.Gold, alpha);
                spriteBatch.DrawString(largeFont, header, new Vector2(640f, 285), headerColor, 0, headerSize, 1f, SpriteEffects.None, 0);

                // The names appear two seconds after the header starts and stay until the header's
                // window ends.
                if (elapsedTime > TimeSpan.FromSeconds(3)) {
                    // Draw the content
                    string content = "Anton Lind";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    // A name overwrites alpha only during its own fade-in. After 4 s it keeps the
                    // header's value, so the names stay opaque until 9 s and then fade out in step
                    // with the header.
                    if (elapsedTime <= TimeSpan.FromSeconds(4)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 3));
                    }

                    // Both names and the two dots below share this color, so they fade together.
                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 375), contentColor, 0, contentSize, 1f, SpriteEffects.None, 0);

                    // Draw another content
                    content = "Henrik Strand";
                    contentSize = largeFont.MeasureString(content) / 2;
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 435), contentColor, 0, contentSize, 1f, SpriteEffects.None, 0);
                    // These dots are positioned by their top-left corner with no origin, unlike
                    // the centred lines, so changing the name strings or their positions does not
                    // move them.
                    spriteBatch.DrawString(largeFont, ".", new Vector2(824f, 385), contentColor);
                    spriteBatch.DrawString(largeFont, ".", new Vector2(834f, 385), contentColor);
                }
            }
        }

        /// <summary>
        /// Second section, 11 to 18 seconds: the header fades in over 11–12 s and out over 17–18 s,
        /// and the single name fades in over 13–14 s before following the header's alpha.
        /// </summary>
        private void DrawMusic(SpriteBatch spriteBatch, SpriteFont largeFont) {
            if (elapsedTime > TimeSpan.FromSeconds(11) && elapsedTime < TimeSpan.FromSeconds(18)) {
                // Draw the header
                string header = "Music";
                Vector2 headerSize = largeFont.MeasureString(header) / 2;

                byte alpha;

                // Fade in the header text
                if (elapsedTime <= TimeSpan.FromSeconds(12)) {
                    alpha = (byte)(255 * (elapsedTime.TotalSeconds - 11));
                }
                // Keep it at an alpha of 255
                else if (elapsedTime <= TimeSpan.FromSeconds(17)) {
                    alpha = 255;
                }
                // Fade it away.
                else {
                    alpha = (byte)(255 * (18 - elapsedTime.TotalSeconds));
                }

                Color headerColor = new Color(Color.Gold, alpha);
                spriteBatch.DrawString(largeFont, header, new Vector2(640f, 315), headerColor, 0, headerSize, 1f, SpriteEffects.None, 0);

                if (elapsedTime > TimeSpan.FromSeconds(13)) {
                    // Draw the content
                    string content = "Jonas Lind";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(14)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 13));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 405), contentColor, 0, contentSize, 1f, SpriteEffects.None, 0);
                }
            }
        }

        /// <summary>
        /// Third section, 19 to 28 seconds, with three names at y 345, 405 and 465 that start
        /// fading in at 21, 22 and 23 seconds.
        /// </summary>
        private void DrawTesting(SpriteBatch spriteBatch, SpriteFont largeFont) {
            if (elapsedTime > TimeSpan.FromSeconds(19) && elapsedTime < TimeSpan.FromSeconds(28)) {
                // Draw the header
                string header = "Testing Team";
                Vector2 headerSize = largeFont.MeasureString(header) / 2;

                byte alpha;

                // Fade in the header text
                if (elapsedTime <= TimeSpan.FromSeconds(20)) {
                    alpha = (byte)(255 * (elapsedTime.TotalSeconds - 19));
                }
                // Keep it at an alpha of 255
                else if (elapsedTime <= TimeSpan.FromSeconds(27)) {
                    alpha = 255;
                }
                // Fade it away.
                else {
                    alpha = (byte)(255 * (28 - elapsedTime.TotalSeconds));
                }

                Color headerColor = new Color(Color.Gold, alpha);
                spriteBatch.DrawString(largeFont, header, new Vector2(640f, 255), headerColor, 0, headerSize, 1f, SpriteEffects.None, 0);

                if (elapsedTime > TimeSpan.FromSeconds(21)) {
                    // Draw the content
                    string content = "Oskar Dahl";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(22)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 21));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 345), contentColor, 0, contentSize, 1f, SpriteEffects.None, 0);
                }

                // The alpha variable is shared by all blocks. This block overwrites it during
                // 22–23 s, after the block above has already drawn with the header's value. The
                // blocks run in start-time order, so no later block is drawn while this ramp is
                // active. If a block that starts earlier were placed after this one, it would
                // inherit this partial alpha.
                if (elapsedTime > TimeSpan.FromSeconds(22)) {
                    // Draw another content
                    string content = "Anton Strand";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(23)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 22));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 405), contentColor, 0, contentSize, 1f, SpriteEffects.None, 0);
                    // The same corner-positioned dots as in the first section, drawn in this
                    // name's color.
                    spriteBatch.DrawString(largeFont, ".", new Vector2(810f, 355), contentColor);
                    spriteBatch.DrawString(largeFont, ".", new Vector2(820f, 355), contentColor);
                }
                
                // From 23 s the ramp above no longer runs, so alpha here is the header's value
                // again.
                if (elapsedTime > TimeSpan.FromSeconds(23)) {
                    // Draw another content
                    string content = "Karin Lind";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(24)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 23));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 465), contentColor, 0, contentSize, 1f, SpriteEffects.None, 0);
                }
            }
        }

        /// <summary>
        /// Fourth section, 29 to 38 seconds, with the same layout as the testing section: header at
        /// y 255 and three lines at 345, 405 and 465 that start at 31, 32 and 33 seconds.
        /// </summary>
        private void DrawSpecialThanks(SpriteBatch spriteBatch, SpriteFont largeFont) {
            if (elapsedTime > TimeSpan.FromSeconds(29) && elapsedTime < TimeSpan.FromSeconds(38)) {
                // Draw the header
                string header = "Special Thanks to";
                Vector2 headerSize = largeFont.MeasureString(header) / 2;

                byte alpha;

                // Fade in the header text
                if (elapsedTime <= TimeSpan.FromSeconds(30)) {
                    alpha = (byte)(255 * (elapsedTime.TotalSeconds - 29));
                }
                // Keep it at an alpha of 255
                else if (elapsedTime <= TimeSpan.FromSeconds(37)) {
                    alpha = 255;
                }
                // Fade it away.
                else {
                    alpha = (byte)(255 * (38 - elapsedTime.TotalSeconds));
                }

                Color headerColor = new Color(Color.Gold, alpha);
                spriteBatch.DrawString(largeFont, header, new Vector2(640f, 255), headerColor, 0, headerSize, 1f, SpriteEffects.None, 0);

                if (elapsedTime > TimeSpan.FromSeconds(31)) {
                    // Draw the content
                    string content = "Ingrid";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(32)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 31));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 345), contentColor, 0, contentSize, 1f, SpriteEffects.None, 0);
                }

                if (elapsedTime > TimeSpan.FromSeconds(32)) {
                    // Draw another content
                    string content = "Maja";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(33)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 32));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 405), contentColor, 0, contentSize, 1f, SpriteEffects.None, 0);
                }
                
                if (elapsedTime > TimeSpan.FromSeconds(33)) {
                    // Draw another content
                    string content = "Friends & Family";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(34)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 33));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 465), contentColor, 0, contentSize, 1f, SpriteEffects.None, 0);
                }
            }
        }

        /// <summary>
        /// Last and longest section, 39 to 55 seconds. The header holds opaque from 40 to 54 s
        /// while ten lines fade in one per second from 41 to 51 s. Each line is drawn at 0.75 scale
        /// and 40 pixels below the previous one, from y 215 to 575.
        /// </summary>
        private void DrawThanks(SpriteBatch spriteBatch, SpriteFont largeFont) {
            // After 55 s nothing is drawn until Update wraps the clock at 57 s.
            if (elapsedTime > TimeSpan.FromSeconds(39) && elapsedTime < TimeSpan.FromSeconds(55)) {
                // Draw the header
                string header = "Also Thanks to";
                Vector2 headerSize = largeFont.MeasureString(header) / 2;

                byte alpha;

                // Fade in the header text
                if (elapsedTime <= TimeSpan.FromSeconds(40)) {
                    alpha = (byte)(255 * (elapsedTime.TotalSeconds - 39));
                }
                // Keep it at an alpha of 255
                else if (elapsedTime <= TimeSpan.FromSeconds(54)) {
                    alpha = 255;
                }
                // Fade it away.
                else {
                    // At 54.5 s this gives 255 × 0.5, truncated to 127; every line has finished
                    // its own ramp by 51 s, so all of them share this value and fade out with the
                    // header.
                    alpha = (byte)(255 * (55 - elapsedTime.TotalSeconds));
                }

                Color headerColor = new Color(Color.Gold, alpha);
                spriteBatch.DrawString(largeFont, header, new Vector2(640f, 145), headerColor, 0, headerSize, 1f, SpriteEffects.None, 0);

                if (elapsedTime > TimeSpan.FromSeconds(41)) {
                    // Draw the content
                    string content = "Sam Porter";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(42)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 41));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    // XNA scales about the origin, so the halved unscaled size still centres the
                    // 0.75-scale text on x = 640.
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 215), contentColor, 0, contentSize, 0.75f, SpriteEffects.None, 0);
                }

                if (elapsedTime > TimeSpan.FromSeconds(42)) {
                    // Draw another content
                    string content = "kettlebeam";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(43)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 42));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 255), contentColor, 0, contentSize, 0.75f, SpriteEffects.None, 0);
                }

                if (elapsedTime > TimeSpan.FromSeconds(43)) {
                    // Draw another content
                    string content = "Greenglider64";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(44)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 43));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 295), contentColor, 0, contentSize, 0.75f, SpriteEffects.None, 0);
                }

                if (elapsedTime > TimeSpan.FromSeconds(44)) {
                    // Draw another content
                    string content = "HighMarked";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(45)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 44));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 335), contentColor, 0, contentSize, 0.75f, SpriteEffects.None, 0);
                }

                if (elapsedTime > TimeSpan.FromSeconds(45)) {
                    // Draw another content
                    string content = "VelarixQT";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(46)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 45));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 375), contentColor, 0, contentSize, 0.75f, SpriteEffects.None, 0);
                }

                if (elapsedTime > TimeSpan.FromSeconds(46)) {
                    // Draw another content
                    string content = "Sample Works";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(47)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 46));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 415), contentColor, 0, contentSize, 0.75f, SpriteEffects.None, 0);
                }

                if (elapsedTime > TimeSpan.FromSeconds(47)) {
                    // Draw another content
                    string content = "ODV";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(48)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 47));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 455), contentColor, 0, contentSize, 0.75f, SpriteEffects.None, 0);
                }

                if (elapsedTime > TimeSpan.FromSeconds(48)) {
                    // Draw another content
                    string content = "gearbot";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(49)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 48));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 495), contentColor, 0, contentSize, 0.75f, SpriteEffects.None, 0);
                }

                if (elapsedTime > TimeSpan.FromSeconds(49)) {
                    // Draw another content
                    string content = "lumonet";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(50)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 49));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 535), contentColor, 0, contentSize, 0.75f, SpriteEffects.None, 0);
                }

                if (elapsedTime > TimeSpan.FromSeconds(50)) {
                    // Draw another content
                    string content = "The XNA Community";
                    Vector2 contentSize = largeFont.MeasureString(content) / 2;

                    if (elapsedTime <= TimeSpan.FromSeconds(51)) {
                        alpha = (byte)(255 * (elapsedTime.TotalSeconds - 50));
                    }

                    Color contentColor = new Color(Color.White, alpha);
                    // The last line reaches full opacity at 51 s, which leaves three seconds with
                    // the whole list visible before the fade-out begins at 54 s.
                    spriteBatch.DrawString(largeFont, content, new Vector2(640f, 575), contentColor, 0, contentSize, 0.75f, SpriteEffects.None, 0);
                }
            }
        }
    }
}
