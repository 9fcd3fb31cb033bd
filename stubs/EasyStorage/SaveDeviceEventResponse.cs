// Stands in for EasyStorage's SaveDeviceEventResponse (the EasyStorage library is not served here).
namespace EasyStorage
{
    /// <summary>
    /// What the SaveDevice does after a canceled selector or a disconnected device.
    /// </summary>
    public enum SaveDeviceEventResponse
    {
        /// <summary>Go on without a device.</summary>
        Nothing,

        /// <summary>Ask the player whether to select a device again.</summary>
        Prompt
    }
}
