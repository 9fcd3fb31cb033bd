// Stands in for EasyStorage's SaveDeviceEventArgs (the EasyStorage library is not served here).
using System;

namespace EasyStorage
{
    public sealed class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }
}
