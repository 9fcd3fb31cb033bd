// Stands in for Microsoft.Xna.Framework.GamerServices.GuideAlreadyVisibleException, which MonoGame
// lacks. The Guide stand-in never shows anything, so it is never thrown.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public sealed class GuideAlreadyVisibleException : Exception
    {
    }
}
