/*
 * Lets the player set music, sound-effect and menu volume on a 0–100 scale in steps of 10. Each
 * volume is kept here as an integer percentage. LoadContent reads it from AudioManager's float
 * volumes, and every change writes it back as value / 100, so the new volume takes effect at once
 * rather than on leaving the screen. After each change the entry labels are rebuilt from the
 * integers. Left lowers a volume; right and select both raise it.
 */
using System;
using Microsoft.Xna.Framework;

namespace MagneticWars
{
    class OptionsVolumeMenuScreen : MenuScreen
    {
        readonly MenuEntry musicVolumeMenuEntry;
        readonly MenuEntry soundEffectsVolumeMenuEntry;
        readonly MenuEntry menuVolumeMenuEntry;
        readonly MenuEntry backMenuEntry;
        /// <summary>
        /// Integer percentages kept between 0 and 100 by the handlers; they stay 0 until
        /// LoadContent copies the real volumes in.
        /// </summary>
        int currentMusicVolume, currentSoundEffectsVolume, currentMenuVolume;
        readonly bool fadeBackBufferToBlack;

        public OptionsVolumeMenuScreen(Vector2? menuPosition, bool fadeBackBufferToBlack)
        {
            this.fadeBackBufferToBlack = fadeBackBufferToBlack;

            // Created with empty text and labelled straight away by SetMenuEntryText. At this
            // point the volumes are still 0, so the labels read 0 until LoadContent runs.
            this.musicVolumeMenuEntry = new MenuEntry(string.Empty);
            this.soundEffectsVolumeMenuEntry = new MenuEntry(string.Empty);
            this.menuVolumeMenuEntry = new MenuEntry(string.Empty);
            this.backMenuEntry = new MenuEntry("Back");

            SetMenuEntryText();

            this.musicVolumeMenuEntry.LeftEntry += DecreaseMusicVolume;
            this.musicVolumeMenuEntry.RightEntry += IncreaseMusicVolume;
            // Select also raises the volume, so pressing it repeatedly climbs to 100 and then
            // stays there; it does not wrap back to 0.
            this.musicVolumeMenuEntry.Selected += IncreaseMusicVolume;

            this.soundEffectsVolumeMenuEntry.LeftEntry += DecreaseSoundEffectsVolume;
            this.soundEffectsVolumeMenuEntry.RightEntry += IncreaseSoundEffectsVolume;
            this.soundEffectsVolumeMenuEntry.Selected += IncreaseSoundEffectsVolume;

            this.menuVolumeMenuEntry.LeftEntry += DecreaseMenuVolume;
            this.menuVolumeMenuEntry.RightEntry += IncreaseMenuVolume;
            this.menuVolumeMenuEntry.Selected += IncreaseMenuVolume;

            this.backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(this.musicVolumeMenuEntry);
            MenuEntries.Add(this.soundEffectsVolumeMenuEntry);
            MenuEntries.Add(this.menuVolumeMenuEntry);
            MenuEntries.Add(this.backMenuEntry);

            // When no position is passed, CentreMenu is used to place the menu instead.
            if (menuPosition.HasValue)
            {
                MenuPosition = menuPosition.Value;
            }
            else
            {
                CentreMenu();
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();
            // Convert.ToInt32 rounds to the nearest integer, so a float that is not exact, such as
            // 0.7f times 100, still reads as 70. A stored volume of 0.75 reads as 75, and raising
            // it steps 85, 95, then clamps to 100.
            currentMusicVolume = Convert.ToInt32(100 * AudioManager.MusicVolume);
            currentSoundEffectsVolume = Convert.ToInt32(100 * AudioManager.SoundEffectsVolume);
            currentMenuVolume = Convert.ToInt32(100 * AudioManager.MenuVolume);
            // Needed because the constructor built the labels while the volumes were still 0.
            SetMenuEntryText();
        }

        void SetMenuEntryText()
        {
            this.musicVolumeMenuEntry.Text = "Music Volume: " + currentMusicVolume;
            this.soundEffectsVolumeMenuEntry.Text = "SFX Volume: " + currentSoundEffectsVolume;
            this.menuVolumeMenuEntry.Text = "Menu Volume: " + currentMenuVolume;
        }

        void DecreaseMusicVolume(object sender, PlayerIndexEventArgs e)
        {
            // Only the ends are clamped: from 5, one step gives -5, which becomes 0 and is written
            // as 0f.
            currentMusicVolume -= 10;

            if (currentMusicVolume < 0)
                currentMusicVolume = 0;

            // Dividing by 100f keeps the value in floating point; integer division would turn
            // every volume below 100 into 0.
            AudioManager.MusicVolume = currentMusicVolume / 100f;
            SetMenuEntryText();
        }

        void IncreaseMusicVolume(object sender, PlayerIndexEventArgs e)
        {
            currentMusicVolume += 10;

            if (currentMusicVolume > 100)
                currentMusicVolume = 100;

            AudioManager.MusicVolume = currentMusicVolume / 100f;
            SetMenuEntryText();
        }

        /// <summary>
        /// Sound effects use the same step, clamp, write back and relabel sequence as the music
        /// handlers.
        /// </summary>
        void DecreaseSoundEffectsVolume(object sender, PlayerIndexEventArgs e)
        {
            currentSoundEffectsVolume -= 10;
            if (currentSoundEffectsVolume < 0)
                currentSoundEffectsVolume = 0;
            AudioManager.SoundEffectsVolume = currentSoundEffectsVolume / 100f;
            SetMenuEntryText();
        }

        void IncreaseSoundEffectsVolume(object sender, PlayerIndexEventArgs e)
        {
            currentSoundEffectsVolume += 10;
            if (currentSoundEffectsVolume > 100)
                currentSoundEffectsVolume = 100;
            AudioManager.SoundEffectsVolume = currentSoundEffectsVolume / 100f;
            SetMenuEntryText();
        }

        /// <summary>
        /// Menu volume follows the same sequence, writing to AudioManager.MenuVolume.
        /// </summary>
        void DecreaseMenuVolume(object sender, PlayerIndexEventArgs e)
        {
            currentMenuVolume -= 10;
            if (currentMenuVolume < 0)
                currentMenuVolume = 0;
            AudioManager.MenuVolume = currentMenuVolume / 100f;
            SetMenuEntryText();
        }

        void IncreaseMenuVolume(object sender, PlayerIndexEventArgs e)
        {
            currentMenuVolume += 10;
            if (currentMenuVolume > 100)
                currentMenuVolume = 100;
            AudioManager.MenuVolume = currentMenuVolume / 100f;
            SetMenuEntryText();
        }

        public override void Draw(GameTime gameTime)
        {
            // Fading before base.Draw keeps the menu entries undimmed on top of the darkened
            // background.
            if (fadeBackBufferToBlack)
            {
                ScreenManager.FadeBackBufferToBlack(100);
            }
            base.Draw(gameTime);
        }
    }
}
