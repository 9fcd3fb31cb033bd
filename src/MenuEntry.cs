using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    class MenuEntry
    {
        /// <summary>
        /// The text rendered for this entry.
        /// </summary>
        private string text;
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// This must be set before any Selected, LeftEntry or RightEntry handler is attached.
        /// Otherwise raising the event throws a NullReferenceException.
        /// </summary>
        public AudioManager AudioManager
        {
            get;
            set;
        }

        #region Events

        /// <summary>
        /// An event that is raised when the entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // The sound plays only when a handler is subscribed, so entries with no handler stay
            // silent.
            if (Selected != null)
            {
                AudioManager.PlayCue("menu_entry_selected");
                Selected(this, new PlayerIndexEventArgs(playerIndex));
            }
        }

        /// <summary>
        /// An event that is raised when the entry is changed on the left.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> LeftEntry;

        /// <summary>
        /// Method for raising the LeftEntry event.
        /// </summary>
        protected internal virtual void OnLeftEntry(PlayerIndex playerIndex)
        {
            if (LeftEntry != null)
            {
                AudioManager.PlayCue("menu_entry_changed");
                LeftEntry(this, new PlayerIndexEventArgs(playerIndex));
            }
        }

        /// <summary>
        /// An event that is raised when the entry is changed on the right.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> RightEntry;

        /// <summary>
        /// Method for raising the RightEntry event.
        /// </summary>
        protected internal virtual void OnRightEntry(PlayerIndex playerIndex)
        {
            if (RightEntry != null)
            {
                AudioManager.PlayCue("menu_entry_changed");
                RightEntry(this, new PlayerIndexEventArgs(playerIndex));
            }
        }

        #endregion

        public MenuEntry(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to animate or update the entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected,
                                                    GameTime gameTime)
        {
        }

        public virtual void Draw(MenuScreen screen, Vector2 position,
                             bool isSelected, GameTime gameTime)
        {
            Color color = isSelected ? Color.Gold : Color.White;

            double time = gameTime.TotalGameTime.TotalSeconds;

            // Sin(time * 6) repeats every 2π/6 ≈ 1.05 s. Only the selected entry pulses.
            float pulsate = isSelected ? (float)Math.Sin(time * 6) : 0f;

            // The pulse stays within ±1, so the scale swings between 0.95 and 1.05.
            float scale = 1 + pulsate * 0.05f;

            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.LargeFont;

            // Half the measured size puts the origin at the text's centre. The position is then
            // the entry's centre, and scaling grows the text evenly around it.
            Vector2 origin = font.MeasureString(text) / 2;

            spriteBatch.DrawString(font, text, position, color, 0,
                                   origin, scale, SpriteEffects.None, 0);
        }
    }
}
