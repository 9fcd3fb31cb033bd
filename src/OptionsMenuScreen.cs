using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    /// <summary>
    /// Main Options menu with links to the How to Play, Control and Settings screens.
    /// </summary>
    class OptionsMenuScreen : MenuScreen
    {
        #region Fields

        /// <summary>
        /// This is passed on to the Controls and Settings screens so they get the same backdrop
        /// choice as this menu.
        /// </summary>
        private bool fadeBackBufferToBlack; // If to create a black backdrop or not (frame behind the menus)
        /// <summary>
        /// This stays false unless the constructor received no menu position and centred the menu.
        /// </summary>
        private bool centreSettings; // If settings are centered or should be below menu title
        
        #endregion

        #region Initialization
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public OptionsMenuScreen(Vector2? menuPosition, bool creditsMenuItem, bool fadeBackBufferToBlack)
            : base()
        {
            // Remember the render settings
            this.fadeBackBufferToBlack = fadeBackBufferToBlack;

            // Menu options
            MenuEntry howToPlayMenuEntry = new MenuEntry("How To Play");
            MenuEntry controlsMenuEntry = new MenuEntry("Controls");
            MenuEntry settingsMenuEntry = new MenuEntry("Settings");
            // Back is created here but added only after the optional Credits entry, so it is
            // always the last entry.
            MenuEntry backMenuEntry = new MenuEntry("Back");

            // Hook up event handlers
            howToPlayMenuEntry.Selected += HowToPlayMenuEntrySelected;
            controlsMenuEntry.Selected += ControlsMenuEntrySelected;
            settingsMenuEntry.Selected += SettingsMenuEntrySelected;
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu
            MenuEntries.Add(howToPlayMenuEntry);
            MenuEntries.Add(controlsMenuEntry);
            MenuEntries.Add(settingsMenuEntry);

            // Optional credits menu entry (in the main menu, not required in the in-game pause menu)
            if (creditsMenuItem)
            {
                // Create a new instance and hook up a pressed event handler
                MenuEntry creditsMenuEntry = new MenuEntry("Credits");
                // Credits is only offered when the caller asks for it, so the number of entries
                // varies between four and five.
                creditsMenuEntry.Selected += CreditsMenuEntrySelected;

                // Add it to the list, under settings and before back
                MenuEntries.Add(creditsMenuEntry);
            }
            
            // Add the back entry to the end of the menu entry list
            MenuEntries.Add(backMenuEntry);

            // Set the menu position. Some options menus are very different in size so instead
            // of always centering it, the programmer gets to decide where it will show up.
            if (menuPosition.HasValue)
                MenuPosition = menuPosition.Value;
            else
            {
                // Sets the menu position (in the screen) and updates all menu positions slightly to correctly
                // center each menu option on the screen.
                CentreMenu();

                // When the menu is centred, also centre the settings menu instead of showing it below this one
                centreSettings = true; 
            }
        }

        #region Menu event handlers

        /// <summary>
        /// Event handler for when the How to Play menu entry is selected.
        /// </summary>
        void HowToPlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // How to Play always gets a fixed true, not this screen's backdrop flag; Credits does
            // the same.
            ScreenManager.AddScreen(new OptionsHowToPlayMenuScreen(true), null);

            // Blend away this screen so the next screen looks like more like a independent screen 
            // rather than a transition from one menu to another
            ScreenState = ScreenState.Hidden;
        }

        /// <summary>
        /// Event handler for when the Controls menu entry is selected.
        /// </summary>
        void ControlsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The child screen is added before this one is hidden, so the new screen is already in
            // the manager when this one goes.
            ScreenManager.AddScreen(new OptionsControlsMenuScreen(fadeBackBufferToBlack), null);

            // Blend away this screen so the next screen looks like more like a independent screen 
            // rather than a transition from one menu to another
            ScreenState = ScreenState.Hidden;
        }
        
        /// <summary>
        /// Event handler for when the Settings menu entry is selected.
        /// </summary>
        void SettingsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Settings is centred only when this menu was centred itself; otherwise it opens 50
            // pixels below this menu's position, so a menu at (100, 200) places Settings at (100,
            // 250).
            if (centreSettings)
                ScreenManager.AddScreen(new OptionsVolumeMenuScreen(null, fadeBackBufferToBlack), null);
            else
                ScreenManager.AddScreen(new OptionsVolumeMenuScreen(MenuPosition + new Vector2(0, 50), fadeBackBufferToBlack), null);

            // Blend away this screen so the next screen looks like more like a independent screen 
            // rather than a transition from one menu to another
            ScreenState = ScreenState.Hidden;
        }

        /// <summary>
        /// Event handler for when the Credits menu entry is selected.
        /// </summary>
        void CreditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CreditsScreen(true), null);

            // Blend away this screen so the next screen looks like more like a independent screen 
            // rather than a transition from one menu to another
            ScreenState = ScreenState.Hidden;
        }
        #endregion
        #endregion

        #region Draw

        /// <summary>
        /// Draw only if the flag allows it, and use the default method as a last step.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The backdrop is drawn before base.Draw so the menu entries end up on top of it.
            if (fadeBackBufferToBlack)
                ScreenManager.FadeBackBufferToBlack(100);

            base.Draw(gameTime);
        }
        #endregion
    }
}
