/*
 * Shows a splash logo that fades in over the first second, plays a logo cue at 0.12 s and shows a
 * pulsing "Press Start" prompt from 1.5 s on. HandleInput takes A or Start from any controller,
 * starts save initialisation for that player and sets pressedAOrStart. Update then waits for the
 * save manager to be initialised and loads the next screens, or clears the flag when no profile
 * was selected so the prompt returns.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion


namespace MagneticWars
{
    class StartScreen : Screen
    {
        TimeSpan elapsedTime;
        bool pressedAOrStart;
        bool playedSound;
        Texture2D talvidexLogo;

        public StartScreen()
        {
            IsPopup = true;
        }

        public override void LoadContent()
        {
            ContentManager content = this.ScreenManager.Game.Content;
            talvidexLogo = content.Load<Texture2D>("Sprites/talvidex");
            // Game state is set on load, not on construction.
            this.ScreenManager.GameState = GameState.StartScreen;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
            bool coveredByOtherScreen)
        {
            // Time only advances while no other screen has focus, so the fade, the cue and the
            // input delay all pause then.
            if (!otherScreenHasFocus)
            {
                elapsedTime += gameTime.ElapsedGameTime;
            }

            if (!this.playedSound && this.elapsedTime > TimeSpan.FromSeconds(0.12))
            {
                this.AudioManager.PlayCue("logo_sound");
                this.playedSound = true;
            }

            if (this.pressedAOrStart)
            {
                // Checked every frame, so loading waits until initialisation finishes, even if
                // that takes several updates.
                if (this.ScreenManager.SaveManager.IsInitialized)
                {
                    // Players who completed every level on impossible (argument 1) go to the
                    // matrix screen and a LogoScreen(true, false). Everyone else goes to the
                    // magnetic star screen and a LogoScreen(true, true).
                    if (this.ScreenManager.SaveManager.GameProgress.CompletedAllLevelsOnImpossible(1))
                    {
                        LoadingScreen.Load(this.ScreenManager, false, null, new MatrixScreen(), new LogoScreen(true, false));
                    }
                    else
                    {
                        LoadingScreen.Load(this.ScreenManager, false, null, new StarScreenNewMagnetic(), new LogoScreen(true, true));
                    }
                }
                else
                {
                    if (!this.ScreenManager.SaveManager.SelectedProfile)
                    {
                        // Resetting the flag brings the prompt back and re-enables input.
                        this.pressedAOrStart = false;
                    }
                }
            }
        }

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            if (!this.pressedAOrStart && this.elapsedTime > TimeSpan.FromSeconds(1.5))
            {
                PlayerIndex playerIndex;
                // A null controller filter accepts any pad, and playerIndex records which one
                // pressed.
                if (input.IsNewButtonPress(Buttons.A, null, out playerIndex) ||
                    input.IsNewButtonPress(Buttons.Start, null, out playerIndex))
                {
                    this.ScreenManager.GamerPictureManager.AddSignedInGamerPictures();
                    this.ScreenManager.SaveManager.Initialize(playerIndex);
                    this.pressedAOrStart = true;
                    this.AudioManager.PlayCue("menu_entry_selected");
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Nothing is drawn once the button has been pressed.
            if (!pressedAOrStart)
            {
                SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
                if (this.elapsedTime < TimeSpan.FromSeconds(1))
                {
                    // Alpha rises as 255 times the elapsed seconds, so 0.5 s gives 127. It stays
                    // below 255 because this branch only runs under one second.
                    spriteBatch.Draw(this.talvidexLogo, new Vector2(330, 140),
                        new Color(Color.White, (byte)(255 * this.elapsedTime.TotalSeconds)));
                }
                else
                {
                    spriteBatch.Draw(this.talvidexLogo, new Vector2(330, 140),
                        Color.White);
                    SpriteFont font = this.ScreenManager.LargeFont;
                    string startText = "Press Start";
                    Vector2 origin = font.MeasureString(startText) / 2;
                    // Scale oscillates between 0.95 and 1.05 with a period of about 1.05 s (2π/6).
                    // It is driven by total game time, so it keeps pulsing independently of
                    // elapsedTime.
                    float scale = 1f + 0.05f * (float)Math.Sin(6 * gameTime.TotalGameTime.TotalSeconds);
                    if (elapsedTime > TimeSpan.FromSeconds(1.5))
                    {
                        spriteBatch.DrawString(font, startText, new Vector2(640, 530), Color.White,
                            0f, origin, scale, SpriteEffects.None, 0);
                    }
                }
                spriteBatch.End();
            }
        }
    }
}
