/*
 * Declares a packet with paired typed Write and Read methods, plus Reset and an end-of-packet
 * check; IDevicePacketStream creates, writes and reads these packets.
 */
namespace Connect.Interface
{
    public interface IPacket
    {
        void WriteByte(byte value);

        void WriteInt32(int value);

        void WriteBool(bool value);

        void WriteChar(char value);

        void WriteString(string value);

        void WriteBytes(byte[] value);

        /// <summary>
        /// Each Read method matches a Write method above for the same type.
        /// </summary>
        byte ReadByte();

        int ReadInt32();

        bool ReadBool();

        char ReadChar();

        string ReadString();

        byte[] ReadBytes();

        void Reset();

        bool IsEndOfPacket();
    }
}
