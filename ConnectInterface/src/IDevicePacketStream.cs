namespace Connect.Interface 
{
    /// <summary>
    /// Desktop end of a packet channel to an agent on the device, returned by
    /// IRemoteAgent.CreatePacketStream. Call Read only after IsPacketAvailable returns true, build
    /// outgoing packets with CreatePacket before Write, and Close the pipe when done.
    /// </summary>
    public interface IDevicePacketStream
    {
        /// <summary>
        /// Get whether the device packet stream is used for buffering packet or not.
        /// </summary>
        bool Buffering { get; }

        /// <summary>
        /// Verifies pipe connection is established to the specified device.
        /// </summary>
        /// <returns>
        /// true if pipe connection established; otherwise false.
        /// </returns>
        bool IsConnected();

        /// <summary>
        /// Verifies if there is data to be read in the device packet stream.
        /// </summary>
        /// <returns>
        /// True if there is data to be read; otherwise false.
        /// </returns>
        bool IsPacketAvailable();

        /// <summary>
        /// Read the incoming packet if is available in the pipe.
        /// </summary>
        /// <returns>
        /// IPacket - a Packet read in the pipe.
        /// </returns>
        IPacket Read();

        /// <summary>
        /// Create a new packet.
        /// </summary>
        /// <returns>
        /// An instance of IPacket Interface. 
        /// </returns>
        IPacket CreatePacket();

        /// <summary>
        /// Write the packet to the pipe.
        /// </summary>
        /// <param name="packet">
        /// packet to be written on the pipe.
        /// </param>
        void Write(IPacket packet);

        /// <summary>
        /// Close pipe connection.
        /// </summary>
        void Close();
    }
}
