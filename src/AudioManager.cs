/*
 * Wraps an XACT audio engine, its wave and sound banks, and three volume categories as a game
 * component. The constructor loads all of these and sets the three volumes to full, and Update
 * pumps the engine every frame. One-shot sounds go through PlayCue. Menu and game music are kept
 * as cues in fields so they can be stopped, paused or resumed later, and StopMusic releases both.
 * Disposal stops the music and then frees the banks before the engine.
 */
using System;

using Microsoft.Xna.Framework.Audio;

namespace MagneticWars
{
	public class AudioManager : Microsoft.Xna.Framework.GameComponent {
        // First the engine and cuebanks
        private AudioEngine engine;
        /// <summary>
        /// The sound bank hands out cues by name, the wave bank holds the audio those cues play,
        /// and both are built on the engine.
        /// </summary>
        private SoundBank sounds;
        private WaveBank waves;

        // Then the audio component that points
        // to the title screen music
        private Cue menuMusicCue;
	private Cue gameMusicCue;

        // Then the audiocategories in order to adjust volume levels
        private AudioCategory musicCategory;
        private AudioCategory SFXCategory;
        private AudioCategory menuCategory;

        // save the volumes, so the start menu can be updated accordingly
	private float musicVolume;
	/// <summary>
	/// The value is applied to the engine category before it is recorded, so the getter reports the
	/// last level pushed to the category.
	/// </summary>
	public float MusicVolume {
            get { return musicVolume; }
            set { 
                musicCategory.SetVolume(value);
                musicVolume = value;
            }
        }
        private float SFXvolume;
	public float SoundEffectsVolume {
            get { return SFXvolume; }
            set {
                SFXCategory.SetVolume(value);
                SFXvolume = value;
            }
        }
        private float menuVolume;
	public float MenuVolume {
            get { return menuVolume; }
            set {
                menuCategory.SetVolume(value);
                menuVolume = value;
            }
        }

	public AudioManager(Microsoft.Xna.Framework.Game game, 
            String settingsFile, String waveBankFile, 
            String soundBankFile)
 : base(game)
{

// load the sound files
engine = new AudioEngine(settingsFile);
// Both banks need the engine, so it is created first. The category names looked up below must
// match categories defined in the settings file.
waves = new WaveBank(engine, waveBankFile);
sounds = new SoundBank(engine, soundBankFile);

// Then the three categories:
            musicCategory = engine.GetCategory("Music");
            SFXCategory = engine.GetCategory("SFX");
            menuCategory = engine.GetCategory("Menu");

// Volumes are set through the properties rather than the fields so each category is also set to
// full level. This only works because the categories were fetched just above.
MusicVolume=1;SoundEffectsVolume=1;MenuVolume=1;
}

/// Get sound for sound effects that are used sometimes
        public Cue GetCue(string cueName) {
            // Each call returns a new cue handle that can be stopped later. PlayCue starts a sound
            // without keeping any handle to it.
            return sounds.GetCue(cueName);
        }

        public void PlayCue(string cueName) {
            sounds.PlayCue(cueName);
        }

        /// Plays Menu and Game music and stops them accordingly

        public void PlayMenuMusic() {menuMusicCue=GetCue("music_menu");
menuMusicCue.Play();}

public void StopMenuMusic() {
if (menuMusicCue!=null)
menuMusicCue.Stop(AudioStopOptions.AsAuthored);}

        public void PlayGameMusic() {
	gameMusicCue=GetCue("music_game");
            // The engine is updated between the two SetVariable calls so the cue is processed once
            // with OrientationAngle at -90 before the value changes to 90.
            gameMusicCue.SetVariable("OrientationAngle", -90);
            gameMusicCue.Play();
            engine.Update();
	gameMusicCue.SetVariable("OrientationAngle", 90);}

	public void StopGameMusic(AudioStopOptions audioStopOption) {
            if (gameMusicCue != null) {
		gameMusicCue.Stop(audioStopOption);
		}
        }

	public void PauseGameMusic() {gameMusicCue.Pause();}
	public void ResumeGameMusic() {gameMusicCue.Resume();}

        /// <summary>
        /// Unlike the two stop methods, this disposes each cue and clears its field. Later calls to
        /// StopMenuMusic or StopGameMusic then do nothing until the music is played again.
        /// </summary>
        public void StopMusic() {
            if (menuMusicCue != null) {
                menuMusicCue.Stop(
                    AudioStopOptions.AsAuthored);
                menuMusicCue.Dispose();
                menuMusicCue = null;
            }
            if (gameMusicCue != null) {
                gameMusicCue.Stop(
                    AudioStopOptions.AsAuthored);
                gameMusicCue.Dispose();
                gameMusicCue = null;
            }
        }
        
public override void Update(Microsoft.Xna.Framework.GameTime gameTime) {
            // Cues and variable changes only take effect while the engine is updated each frame.
            engine.Update();
        }

 protected override void Dispose(bool disposing) {
            try {
                if (disposing) {
                    // Music cues are released first, then the sound bank, the wave bank and
                    // finally the engine they depend on. The finally block still runs the base
                    // disposal if any of these throws.
                    StopMusic();
                    if (sounds != null) {
                        sounds.Dispose();
                        sounds = null;
                    }
                    if (waves != null) {
                        waves.Dispose();
                        waves = null;
                    }
                    if (engine != null) {
                        engine.Dispose();
                        engine = null;
                    }
                }
            } finally {
                base.Dispose(disposing);
            }
        }
    }
}
