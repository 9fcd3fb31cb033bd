using System;
using Microsoft.Xna.Framework;

namespace MagneticWars
{
    // Helper class represents the EventArgs we pass with our Menu events.It also
    // holds on to the PlayerIndex who initiated the event.
    class PlayerIndexEventArgs : EventArgs
    {
        private PlayerIndex playerIndex;

        /// <summary>
        /// The index is fixed at construction and is read-only afterwards.
        /// </summary>
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
