using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MagneticWars
{
    // A screen is a single layer that has update and draw logic, and which
    // can be combined with other layers to build up a complex menu system.
    // For instance the main menu, the options menu, the "are you sure you
    // want to quit" message box, and the main game itself are all implemented
    // as screens.
    abstract class Screen
    {
        #region Properties

        /// <summary>
        /// Draw is the only member every screen must implement. The other hooks default to doing
        /// nothing.
        /// </summary>
        public abstract void Draw(GameTime gameTime);

        /// <summary>
        /// None of these managers is assigned in this class, so they must be set from outside
        /// before use.
        /// </summary>
        public ScreenManager ScreenManager
        {
            get;
            set;
        }

        public AudioManager AudioManager
        {
            get;
            set;
        }

        public SaveManager SaveManager 
        { 
            get; 
            set; 
        }

        public VibrationManager VibrationManager
        {
            get;
            set;
        }

        /// <summary>
        /// Only subclasses can mark themselves as popups.
        /// </summary>
        public bool IsPopup
        {
            get;
            protected set;
        }

        /// <summary>
        /// Nullable, so a screen may have no controlling player assigned.
        /// </summary>
        public PlayerIndex? ControllingPlayer
        {
            get;
            set;
        }

        // Is the screen transitioning on, off or active?
        public ScreenState ScreenState
        {
            get;
            set;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Empty defaults let a screen override only the content hooks it needs.
        /// </summary>
        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        #endregion

        #region Update and Draw


        // Allows the screen to handle user input.Unlike Update, this method
        // is only called when the screen is active, and not when some other
        // screen has taken the focus.
        public virtual void HandleInput(InputState input, GameTime gameTime) { }


        // Updates the state of this screen.
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, 
                                                        bool coveredByOtherScreen)
        { }

        #endregion

        #region Public Methods

        // Tells the screen to go away by removing it from the screen manager.
        public void ExitScreen()
        {
            // ScreenManager must already be set, or this call throws a NullReferenceException.
            ScreenManager.RemoveScreen(this);
        }
        #endregion
    }
}
