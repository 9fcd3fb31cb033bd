// Stands in for Microsoft.Xna.Framework.GamerServices.Gamer (an Xbox Live profile), which MonoGame lacks.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        static SignedInGamerCollection signedInGamers;

        /// <summary>
        /// The profiles signed in on this machine: one local profile on PlayerIndex.One.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers
        {
            get
            {
                if (signedInGamers == null)
                {
                    signedInGamers = new SignedInGamerCollection(
                        new SignedInGamer(Environment.UserName, PlayerIndex.One));
                }
                return signedInGamers;
            }
        }

        public string Gamertag { get; private set; }

        protected Gamer(string gamertag)
        {
            Gamertag = gamertag;
        }

        /// <summary>
        /// Completes at once with a profile that has no picture (there is no picture service).
        /// </summary>
        public IAsyncResult BeginGetProfile(AsyncCallback callback, object asyncState)
        {
            return CompletedAsyncResult.Complete(new GamerProfile(), callback, asyncState);
        }

        public GamerProfile EndGetProfile(IAsyncResult result)
        {
            return (GamerProfile)((CompletedAsyncResult)result).Result;
        }
    }
}
