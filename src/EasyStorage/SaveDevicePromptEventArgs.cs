using System;
using Microsoft.Xna.Framework.Storage;

namespace EasyStorage
{
    /// <summary>
    /// Arguments for prompt events.
    /// </summary>
    public sealed class SaveDevicePromptEventArgs : EventArgs
    {
        /// <summary>
        /// Set to true to show the device selector, false to show the disconnect warning.
        /// </summary>
        public bool ShowDeviceSelector { get; internal set; }
    }
}
