// Stands in for Microsoft.Xna.Framework.GamerServices.SignedInEventArgs, which MonoGame lacks.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public sealed class SignedInEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; private set; }

        public SignedInEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }
    }
}
