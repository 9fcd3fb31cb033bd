// Stands in for Microsoft.Xna.Framework.GamerServices.SignedOutEventArgs, which MonoGame lacks.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public sealed class SignedOutEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; private set; }

        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }
    }
}
