/*
 * Wraps a ConnectivityQ Packet behind IPacket. Each read, write and Reset call is forwarded to the
 * same inner packet, so reading and writing share the inner packet's own position and contents.
 * DevicePacketStreamObject both creates these wrappers and unwraps them again when sending.
 */
namespace ConnectCoreQ
{
    using Microsoft.SmartDevice.ConnectivityQ;
    using Connect.Interface;

    public class PacketObject : IPacket
    {
        private Packet innerPacket;
        /// <summary>
        /// Internal, so only this assembly can reach the wrapped packet.
        /// DevicePacketStreamObject.Write relies on it to hand the real packet to the stream.
        /// </summary>
        internal Packet GetPacket()
        {
            return innerPacket;
        }

        public bool IsEndOfPacket()
        {
            return innerPacket.IsEndOfPacket();
        }

        public int Count
        {
            get { return innerPacket.Count; }
        }
        /// <summary>
        /// Public, unlike the other adapters' constructors, so code outside this assembly can wrap
        /// an existing Packet.
        /// </summary>
        public PacketObject(Microsoft.SmartDevice.ConnectivityQ.Packet packet)
        {
            innerPacket = packet;
        }

        public byte ReadByte()
        {
            return innerPacket.ReadByte();
        }

        public byte[] ReadBytes()
        {
            return innerPacket.ReadBytes();
        }

        public bool ReadBool()
        {
            return innerPacket.ReadBool();
        }

        public char ReadChar()
        {
            return innerPacket.ReadChar();
        }

        public int ReadInt32()
        {
            return innerPacket.ReadInt32();
        }

        public string ReadString()
        {
            return innerPacket.ReadString();
        }

        public void Reset()
        {
            innerPacket.Reset();
        }

        public void WriteByte(byte value)
        {
            innerPacket.WriteByte(value);
        }

        public void WriteBytes(byte[] value)
        {
            innerPacket.WriteBytes(value);
        }

        public void WriteBool(bool value)
        {
            innerPacket.WriteBool(value);
        }

        public void WriteChar(char value)
        {
            innerPacket.WriteChar(value);
        }

        public void WriteInt32(int value)
        {
            innerPacket.WriteInt32(value);
        }

        public void WriteString(string value)
        {
            innerPacket.WriteString(value);
        }
    }
}
