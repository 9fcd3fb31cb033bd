using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace MagneticWars
{
    /// <summary>
    /// A level: its background, its grid and the schedule of its enemies,
    /// power ups and magnets. The ten levels are Level2 to Level11, each with
    /// an Impossible variant.
    /// </summary>
    abstract class Level
    {
        #region Properties
        /// <summary>
        /// Is the level completed (usually: has its boss been killed)
        /// </summary>
        public abstract bool Completed { get; }

        /// <summary>
        /// Does the level scroll vertically (players start at the bottom)
        /// </summary>
        public virtual bool UsingRetroScreen
        {
            // Levels that scroll vertically override this.
            get { return false; }
        }

        protected GameplayScreen Screen { get; private set; }
        protected Random Random { get; private set; }

        /// <summary>
        /// Waiting lists: each entry joins the screen at its spawn time
        /// </summary>
        protected List<Enemy> Enemies { get; private set; }
        protected List<PowerUp> PowerUps { get; private set; }
        protected List<Magnet> Magnets { get; private set; }

        /// <summary>
        /// Times at which the players stop (or start again) earning multipliers
        /// </summary>
        protected List<TimeSpan> MultiplierToggles { get; private set; }

        /// <summary>
        /// Times at which the rectangle grid switches; these count from the start
        /// of the level, so levels add LevelDelay to them themselves
        /// </summary>
        protected List<TimeSpan> GridSwitchTimes { get; private set; }

        /// <summary>
        /// The time played since the start of the level (paused time excluded)
        /// </summary>
        protected TimeSpan ElapsedTime { get; private set; }

        /// <summary>
        /// The time before the first spawn; spawn times and multiplier toggles
        /// count from the end of this delay
        /// </summary>
        protected TimeSpan LevelDelay { get; set; }
        #endregion

        #region Level creation
        protected abstract void CreateStarScreen();
        protected abstract void CreateRectangleGrid();
        protected abstract void CreateLevel();
        public abstract string GetLevelTip();

        /// <summary>
        /// Gets the level of the given number (1 to 10) and difficulty
        /// </summary>
        public static Level GetLevel(int levelNumber, Difficulty difficulty)
        {
            // Only Impossible selects a separate class. Easy, Normal and Hard share one layout.
            bool impossible = difficulty == Difficulty.Impossible;
            switch (levelNumber)
            {
                // Level numbers are offset by one from the class names: 1 is Level2 and 10 is
                // Level11. Anything else throws.
                case 1: return impossible ? (Level)new Level2Impossible() : new Level2();
                case 2: return impossible ? (Level)new Level3Impossible() : new Level3();
                case 3: return impossible ? (Level)new Level4Impossible() : new Level4();
                case 4: return impossible ? (Level)new Level5Impossible() : new Level5();
                case 5: return impossible ? (Level)new Level6Impossible() : new Level6();
                case 6: return impossible ? (Level)new Level7Impossible() : new Level7();
                case 7: return impossible ? (Level)new Level8Impossible() : new Level8();
                case 8: return impossible ? (Level)new Level9Impossible() : new Level9();
                case 9: return impossible ? (Level)new Level10Impossible() : new Level10();
                case 10: return impossible ? (Level)new Level11Impossible() : new Level11();
                default: throw new ArgumentOutOfRangeException("levelNumber");
            }
        }

        /// <summary>
        /// The name shown for the selected level in the level select grid
        /// </summary>
        public static string GetLevelName(int levelNumber)
        {
            // Uses the number as given, so Level2 is shown as "Level 1".
            return "Level " + levelNumber;
        }

        /// <summary>
        /// (Re)starts the level: clears its schedule and creates the star screen,
        /// the rectangle grid and the level. A restart keeps the star screen
        /// already beneath the gameplay screen.
        /// </summary>
        public void Initialize(GameplayScreen screen)
        {
            Screen = screen;
            Random = screen.ScreenManager.Random;
            // New lists, so a restart drops everything still waiting from the previous attempt.
            Enemies = new List<Enemy>();
            PowerUps = new List<PowerUp>();
            Magnets = new List<Magnet>();
            MultiplierToggles = new List<TimeSpan>();
            GridSwitchTimes = new List<TimeSpan>();
            ElapsedTime = TimeSpan.Zero;
            // Reset before CreateLevel, which sets its own delay.
            LevelDelay = TimeSpan.Zero;

            // The gameplay screen is only absent from the manager on the first start, so a restart
            // never stacks a second star screen.
            if (Array.IndexOf(screen.ScreenManager.GetScreens(), screen) < 0)
                CreateStarScreen();
            CreateRectangleGrid();
            CreateLevel();
        }
        #endregion

        #region Update
        /// <summary>
        /// Spawns what is due, toggles multipliers and switches the grid.
        /// </summary>
        /// <returns>True when the level is completed</returns>
        public bool Update(GameTime gameTime)
        {
            // Grows only through this call, so any time Update is not called is never counted.
            ElapsedTime += gameTime.ElapsedGameTime;

            for (int i = 0; i < Enemies.Count; i++)
            {
                // Spawn times count from the end of the delay. A 4 s delay and a 9 s spawn time
                // make the entry appear at 13 s.
                if (ElapsedTime >= LevelDelay + Enemies[i].SpawnTime)
                {
                    Enemies[i].AddToScreen();
                    // Stepping i back keeps the entry that shifts into slot i after the removal
                    // from being skipped.
                    Enemies.RemoveAt(i--);
                }
            }
            for (int i = 0; i < PowerUps.Count; i++)
            {
                if (ElapsedTime >= LevelDelay + PowerUps[i].SpawnTime)
                {
                    Screen.AddPowerUp(PowerUps[i]);
                    PowerUps.RemoveAt(i--);
                }
            }
            for (int i = 0; i < Magnets.Count; i++)
            {
                if (ElapsedTime >= LevelDelay + Magnets[i].SpawnTime)
                {
                    Screen.AddMagnet(Magnets[i]);
                    Magnets.RemoveAt(i--);
                }
            }
            for (int i = 0; i < MultiplierToggles.Count; i++)
            {
                if (ElapsedTime >= LevelDelay + MultiplierToggles[i])
                {
                    // Each toggle flips every player's flag, so two toggles due in the same update
                    // cancel out.
                    foreach (Player player in Screen.Players)
                        player.GetsMultipliers = !player.GetsMultipliers;
                    MultiplierToggles.RemoveAt(i--);
                }
            }
            for (int i = 0; i < GridSwitchTimes.Count; i++)
            {
                // Not offset by LevelDelay, unlike the lists above.
                if (ElapsedTime >= GridSwitchTimes[i])
                {
                    Screen.RectangleGridNew.Switch();
                    GridSwitchTimes.RemoveAt(i--);
                }
            }

            // Checked after this update's spawns.
            return Completed;
        }
        #endregion
    }
}
