// Stands in for Microsoft.Xna.Framework.GamerServices.SignedInGamer (a profile signed in on
// a controller), which MonoGame lacks.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public sealed class SignedInGamer : Gamer
    {
        // Nobody signs in or out while the program runs, so these are never raised.
#pragma warning disable 0067
        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;
#pragma warning restore 0067

        public PlayerIndex PlayerIndex { get; private set; }

        /// <summary>
        /// The local profile may communicate and buy.
        /// </summary>
        public GamerPrivileges Privileges { get; private set; }

        internal SignedInGamer(string gamertag, PlayerIndex playerIndex)
            : base(gamertag)
        {
            PlayerIndex = playerIndex;
            Privileges = new GamerPrivileges();
        }
    }
}
