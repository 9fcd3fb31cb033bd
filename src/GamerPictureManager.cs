using System.Collections.Generic;

using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    /// <summary>
    /// Keeps the gamer pictures of the signed-in profiles in memory, so that
    /// screens do not have to fetch a profile every time they show a player.
    /// </summary>
    class GamerPictureManager
    {
        #region Fields

        // The pictures fetched so far, by gamertag.
        private Dictionary<string, Texture2D> gamerPictures = new Dictionary<string, Texture2D>();

        #endregion
        #region Methods

        /// <summary>
        /// Fetches (asynchronously) the pictures of the signed-in profiles that are not kept yet.
        /// </summary>
        public void AddSignedInGamerPictures()
        {
            foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
            {
                // A fetch still in flight leaves no entry, so a repeat call starts another
                // request; the later result overwrites the earlier one.
                if (GetGamerPicture(gamer) == null)
                {
                    gamer.BeginGetProfile(result =>
                    {
                        // AsyncState is the gamer passed as the last argument of BeginGetProfile
                        // below.
                        Gamer profileGamer = result.AsyncState as Gamer;
                        Texture2D gamerPicture = profileGamer.EndGetProfile(result).GamerPicture;

                        // A profile without a picture leaves nothing to keep.
                        if (gamerPicture != null)
                        {
                            // The callback may run off the game thread, so writes share a lock
                            // with GetGamerPicture.
                            lock (gamerPictures)
                            {
                                gamerPictures[profileGamer.Gamertag] = gamerPicture;
                            }
                        }
                    },
                    gamer);
                }
            }
        }

        /// <summary>
        /// Returns the kept picture of the gamer, or null if it has not been fetched.
        /// </summary>
        public Texture2D GetGamerPicture(SignedInGamer gamer)
        {
            Texture2D gamerPicture;
            lock (gamerPictures)
            {
                // TryGetValue leaves the texture null on a miss.
                gamerPictures.TryGetValue(gamer.Gamertag, out gamerPicture);
            }
            return gamerPicture;
        }

        #endregion
    }
}
