/*
 * Adapts a ConnectivityQ packet stream to IDevicePacketStream. Packets read from the stream are
 * wrapped in PacketObject, and packets written are unwrapped back to the inner packet.
 */
namespace ConnectCoreQ
{
    using Microsoft.SmartDevice.ConnectivityQ;
    using Connect.Interface;

    public class DevicePacketStreamObject : IDevicePacketStream
    {
        private Microsoft.SmartDevice.ConnectivityQ.DevicePacketStream innerStream;
        public void Close()
        {
            innerStream.Close();
        }

        internal DevicePacketStreamObject(Microsoft.SmartDevice.ConnectivityQ.DevicePacketStream devicePacketStream)
        {
            innerStream = devicePacketStream;
        }

        public bool IsConnected()
        {
            return innerStream.IsConnected();
        }

        public bool IsPacketAvailable()
        {
            return innerStream.IsPacketAvailable();
        }

        public bool Buffering
        {
            get { return innerStream.Buffering; }
        }
        public IPacket Read()
        {
            return new PacketObject(innerStream.Read());
        }

        /// <summary>
        /// Creates a new, empty packet that is not tied to this stream. The caller fills it and
        /// then hands it to Write.
        /// </summary>
        public IPacket CreatePacket()
        {
            return new PacketObject(new Microsoft.SmartDevice.ConnectivityQ.Packet());
        }

        /// <summary>
        /// The cast means only PacketObject instances can be written; any other IPacket
        /// implementation throws InvalidCastException.
        /// </summary>
        public void Write(IPacket packet)
        {
            innerStream.Write(((PacketObject)packet).GetPacket());
        }
    }
}
