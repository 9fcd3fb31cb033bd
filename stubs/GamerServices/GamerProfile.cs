// Stands in for Microsoft.Xna.Framework.GamerServices.GamerProfile (XNA 3.1 form), which MonoGame lacks.
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.GamerServices
{
    public sealed class GamerProfile
    {
        /// <summary>
        /// Always null: there is no picture service here.
        /// </summary>
        public Texture2D GamerPicture
        {
            get { return null; }
        }

        internal GamerProfile()
        {
        }
    }
}
