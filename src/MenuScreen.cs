using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, left and right to change it, or
    /// cancel to back out of the screen. Menus are drawn over the screens
    /// behind them (popups), unless a subclass says otherwise.
    /// </summary>
    abstract class MenuScreen : Screen
    {
        #region Fields

        // The vertical distance between the centres of two menu entries.
        const float menuEntrySpacing = 50;

        List<MenuEntry> menuEntries = new List<MenuEntry>();
        protected int selectedEntry = 0;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        /// <summary>
        /// The centre of the first menu entry; the others follow below it.
        /// </summary>
        protected Vector2 MenuPosition
        {
            get;
            set;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen()
        {
            // Menus are popups by default. Subclasses that fill the screen set this to false.
            IsPopup = true;
        }

        /// <summary>
        /// Hands the audio manager to the entries, which play the menu sounds.
        /// </summary>
        public override void LoadContent()
        {
            // Only entries added before LoadContent receive the audio manager. Overrides must call
            // this base method.
            foreach (MenuEntry menuEntry in menuEntries)
            {
                menuEntry.AudioManager = AudioManager;
            }
        }

        /// <summary>
        /// Places the menu so that its entries are centred on the screen.
        /// </summary>
        protected void CentreMenu()
        {
            // Centres the stack on (640, 360). With 5 entries the first sits at 360 - 4 * 50 / 2 =
            // 260 and the last at 460.
            MenuPosition = new Vector2(640, 360 - (menuEntries.Count - 1) * menuEntrySpacing / 2);
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input, GameTime gameTime)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                AudioManager.PlayCue("menu_entry_changed");

                // Wraps to the last entry. This needs at least one entry, or selectedEntry becomes
                // -1 and the indexing below throws.
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                AudioManager.PlayCue("menu_entry_changed");

                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // Change, accept or cancel the menu? We pass in our ControllingPlayer,
            // which may either be null (to accept input from any player) or a specific
            // index. If we pass a null controlling player, the InputState helper returns
            // which player actually provided the input.
            PlayerIndex playerIndex;

            // At most one of left, right, select and cancel is handled per frame, checked in that
            // order.
            if (input.IsMenuLeft(ControllingPlayer, out playerIndex))
            {
                menuEntries[selectedEntry].OnLeftEntry(playerIndex);
            }
            else if (input.IsMenuRight(ControllingPlayer, out playerIndex))
            {
                menuEntries[selectedEntry].OnRightEntry(playerIndex);
            }
            else if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                bool isSelected = (i == selectedEntry);

                // Every entry is updated, not just the selected one, so each can animate its own
                // selection state.
                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }

        /// <summary>
        /// Draws the menu entries, one below the other, from the menu position down.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Vector2 position = MenuPosition;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                bool isSelected = (i == selectedEntry);

                // Entries are drawn top-down from MenuPosition, menuEntrySpacing apart, matching
                // the layout CentreMenu assumes.
                menuEntries[i].Draw(this, position, isSelected, gameTime);

                position.Y += menuEntrySpacing;
            }

            spriteBatch.End();
        }

        #endregion
    }
}
