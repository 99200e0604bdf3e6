namespace Connect.Interface
{
    /// <summary>
    ///   Provides a method for starting an agent process on a device and
    ///   exposes the counterpart of the device-side DeviceToDesktopPacketStream
    ///   class.
    /// </summary>
    public interface IRemoteAgent
    {
        /// <summary>
        ///   Starts a remote agent.
        /// </summary>
        /// <param name="arguments">
        ///   A string that contains the argument or arguments to the agent.
        /// </param>
        void Start(string arguments);

        /// <summary>
        ///   Instantiates a DesktopToDevicePacketStream on the desktop.
        /// </summary>
        /// <param name="serviceId">
        ///   The registered service identifier of the remote agent.
        ///   service port on the device.
        /// </param>
        /// <returns>
        ///   DesktopToDevicePacketStream.
        /// </returns>
        IDevicePacketStream CreatePacketStream(string serviceId);
    }
}
