/*
 * Gets a storage device by showing the Guide's device selector with no player index, and hands the
 * result to the callback.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;

namespace EasyStorage
{
    public sealed class SharedSaveDevice : SaveDevice
    {
        protected override void GetStorageDevice(AsyncCallback callback)
        {
            Guide.BeginShowStorageDeviceSelector(callback, null);
        }
    }
}
