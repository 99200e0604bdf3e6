// Stand-in for the interop's enum of actions taken on a file after it is sent to the device.
namespace Microsoft.VisualStudio.DeviceConnectivity.Interop
{
    /// <summary>
    /// What the device does with a file once it is sent.
    /// </summary>
    public enum tagFileCustomAction
    {
        /// <summary>
        /// Nothing.
        /// </summary>
        CONMAN_ACTION_NONE = 0,

        /// <summary>
        /// Registers the file on the device.
        /// </summary>
        CONMAN_ACTION_REGISTER = 1,
    }
}
