using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    /// <summary>
    /// Handles adding vibration on the gamepads of the players on the screen.
    /// Since vibration must be turned off manually there is code to stop the vibration.
    /// </summary>
    class VibrationManager
    {
        #region Fields

        // Hold the longest amount of vibration for each player
        private TimeSpan[] durations = new TimeSpan[InputState.MaxInputs];

        #endregion
        #region Methods

        /// <summary>
        /// Set vibration on the provided player for a certain duration.
        /// </summary>
        /// <param name="playerIndex">The player to shake.</param>
        /// <param name="leftMotor">The level of vibration on the left motor (0=no -> 1=high).</param>
        /// <param name="rightMotor">The level of vibration on the right motor (0=no -> 1=high).</param>
        /// <param name="duration">How long to shake this player for (must be greater than zero).</param>
        public void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor, System.TimeSpan duration)
        {
            // Set the gamepad vibration
            GamePad.SetVibration(playerIndex, leftMotor, rightMotor);

            // Remember the duration since it must be shut off later
            durations[(int)playerIndex] = duration;
        }

        /// <summary>
        /// Updates the durations for all gamepads and shuts off vibration if necessary.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public void Update(GameTime gameTime)
        {
            // Check all 4 players (just sticking to the current xbox maximum in XNA)
            for (int i = 0; i < durations.Length; ++i)
            {
                // Don't use up time if the timeout has already finished
                if (durations[i] > TimeSpan.Zero)
                {
                    // Each SetVibration call overwrites the remaining time for that pad, so the
                    // latest duration wins. A duration of zero or less is never counted down here,
                    // so those motors are not switched off by this loop.
                    durations[i] -= gameTime.ElapsedGameTime;
                    // Motors are switched off only on the frame the timer crosses zero. Afterwards
                    // the value stays at or below zero, so the pad is skipped. For example, 0.2 s
                    // at 60 frames per second lasts about 12 frames.
                    if (durations[i] <= TimeSpan.Zero)
                    {
                        // The timer has been used up, turn off vibration
                        GamePad.SetVibration((PlayerIndex)i, 0, 0);
                    }
                    // else do nothing because the time has not depleted yet
                }
            }
        }
        #endregion
    }
}
