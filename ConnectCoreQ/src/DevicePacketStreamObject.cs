namespace ConnectCoreQ
{
    using Microsoft.SmartDevice.ConnectivityQ;
    using System.Runtime.CompilerServices;
    using Connect.Interface;

    /// <summary>
    /// Wraps a device packet stream; Read and CreatePacket hand back PacketObject wrappers.
    /// </summary>
    public class DevicePacketStreamObject : IDevicePacketStream
    {
        private Microsoft.SmartDevice.ConnectivityQ.DevicePacketStream innerStream;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
            innerStream.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DevicePacketStreamObject(Microsoft.SmartDevice.ConnectivityQ.DevicePacketStream devicePacketStream)
        {
            innerStream = devicePacketStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsConnected()
        {
            return innerStream.IsConnected();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPacketAvailable()
        {
            return innerStream.IsPacketAvailable();
        }

        public bool Buffering
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return innerStream.Buffering; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPacket Read()
        {
            return new PacketObject(innerStream.Read());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPacket CreatePacket()
        {
            // The packet is created locally and is not bound to this stream until Write is called.
            return new PacketObject(new Microsoft.SmartDevice.ConnectivityQ.Packet());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Write(IPacket packet)
        {
            // Only packets produced by this assembly can be written; any other IPacket throws
            // InvalidCastException on the cast.
            innerStream.Write(((PacketObject)packet).GetPacket());
        }
    }
}
