namespace ConnectCoreQ
{
    using Microsoft.SmartDevice.ConnectivityQ;
    using System.Runtime.CompilerServices;
    using Connect.Interface;

    /// <summary>
    /// Wraps a connectivity Packet, so reads and writes share the inner packet's position.
    /// </summary>
    public class PacketObject : IPacket
    {
        private Packet innerPacket;
        /// <summary>
        /// Internal, so outside code cannot reach the raw packet; DevicePacketStreamObject.Write
        /// uses it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Packet GetPacket()
        {
            return innerPacket;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEndOfPacket()
        {
            return innerPacket.IsEndOfPacket();
        }

        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return innerPacket.Count; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PacketObject(Microsoft.SmartDevice.ConnectivityQ.Packet packet)
        {
            innerPacket = packet;
        }

        /// <summary>
        /// Values must be read in the same order and with the same types they were written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte ReadByte()
        {
            return innerPacket.ReadByte();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadBytes()
        {
            return innerPacket.ReadBytes();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReadBool()
        {
            return innerPacket.ReadBool();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public char ReadChar()
        {
            return innerPacket.ReadChar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReadInt32()
        {
            return innerPacket.ReadInt32();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReadString()
        {
            return innerPacket.ReadString();
        }

        /// <summary>
        /// Forwards to the inner packet's Reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            innerPacket.Reset();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteByte(byte value)
        {
            innerPacket.WriteByte(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteBytes(byte[] value)
        {
            innerPacket.WriteBytes(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteBool(bool value)
        {
            innerPacket.WriteBool(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteChar(char value)
        {
            innerPacket.WriteChar(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteInt32(int value)
        {
            innerPacket.WriteInt32(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteString(string value)
        {
            innerPacket.WriteString(value);
        }
    }
}
