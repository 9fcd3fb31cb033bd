// Stands in for Microsoft.Xna.Framework.GamerServices.Guide (the Xbox Guide: message boxes,
// messages, marketplace, sign-in and storage device selector), which MonoGame lacks.
// Nothing is ever shown over the game: each call writes what it would show to standard output
// and completes at once.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        static readonly StorageDevice storageDevice = new StorageDevice();

        static Guide()
        {
            SimulateTrialMode = true;
        }

        /// <summary>
        /// The game is never paid for here, so it is always in trial mode.
        /// Only a test changes this (the setter is not public).
        /// </summary>
        public static bool SimulateTrialMode { get; internal set; }

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// Nothing is shown over the game.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Writes the box to standard output and answers the focus button at once.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text,
            IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            List<string> buttonList = new List<string>(buttons);
            Console.WriteLine("[Guide] Message box: " + title);
            Console.WriteLine("[Guide] " + text);
            Console.WriteLine("[Guide] Buttons: " + string.Join(" | ", buttonList) +
                " -> answered: " + buttonList[focusButton]);

            return CompletedAsyncResult.Complete((int?)focusButton, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((CompletedAsyncResult)result).Result;
        }

        public static void ShowComposeMessage(PlayerIndex player, string text, IEnumerable<Gamer> recipients)
        {
            Console.WriteLine("[Guide] Message to send: " + text);
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Guide] Marketplace: no purchase can be made here; the game stays in trial mode.");
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("[Guide] Sign in: only the local profile on player One is signed in; nobody new signs in.");
        }

        /// <summary>
        /// Selects the one storage device at once.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            return CompletedAsyncResult.Complete(storageDevice, callback, state);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedAsyncResult)result).Result;
        }
    }
}
