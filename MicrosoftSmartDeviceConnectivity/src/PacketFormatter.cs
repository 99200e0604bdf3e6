using System.IO;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// The byte form of a packet: each value as its DataType (a byte) and then the value, an
    /// Int32 or a char as little-endian bytes, a string as its UTF-8 length (7 bits a byte) and
    /// bytes, a byte array as its Int32 length and bytes.
    /// </summary>
    internal class PacketFormatter : IPacketFormatter
    {
        public byte[] Serialize(Packet packet)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            foreach (object value in packet.Values)
            {
                // Anything that matches no test below falls through to the string branch; a null
                // value lands there, and BinaryWriter refuses it with ArgumentNullException.
                if (value is byte)
                {
                    writer.Write((byte)DataType.ByteType);
                    writer.Write((byte)value);
                }
                else if (value is int)
                {
                    writer.Write((byte)DataType.Int32Type);
                    writer.Write((int)value);
                }
                else if (value is char)
                {
                    writer.Write((byte)DataType.CharType);
                    // The char goes out as its two-byte UTF-16 code unit rather than through the
                    // writer's encoding, so any char, a lone surrogate included, round-trips.
                    // Example: 'A' becomes 41 00.
                    writer.Write((ushort)(char)value);
                }
                else if (value is bool)
                {
                    writer.Write((byte)DataType.BoolType);
                    writer.Write((bool)value);
                }
                else if (value is byte[])
                {
                    writer.Write((byte)DataType.ByteArrayType);
                    // The length comes first as an Int32; an empty array is written as that length
                    // alone.
                    writer.Write(((byte[])value).Length);
                    writer.Write((byte[])value);
                }
                else
                {
                    writer.Write((byte)DataType.StringType);
                    // The UTF-8 byte count is written 7 bits a byte. Example: a 200-byte string
                    // gets the prefix C8 01.
                    writer.Write((string)value);
                }
            }
            return stream.ToArray();
        }

        public Packet Deserialize(byte[] data)
        {
            // Empty data gives a packet with no values.
            Packet packet = new Packet();
            BinaryReader reader = new BinaryReader(new MemoryStream(data));
            // A fixed-size value cut short at the end throws EndOfStreamException, while ReadBytes
            // returns only the bytes that remain.
            while (reader.BaseStream.Position < data.Length)
            {
                DataType type = (DataType)reader.ReadByte();
                switch (type)
                {
                    case DataType.ByteType:
                        packet.WriteByte(reader.ReadByte());
                        break;
                    case DataType.Int32Type:
                        packet.WriteInt32(reader.ReadInt32());
                        break;
                    case DataType.CharType:
                        packet.WriteChar((char)reader.ReadUInt16());
                        break;
                    case DataType.BoolType:
                        packet.WriteBool(reader.ReadBoolean());
                        break;
                    case DataType.ByteArrayType:
                        packet.WriteBytes(reader.ReadBytes(reader.ReadInt32()));
                        break;
                    case DataType.StringType:
                        packet.WriteString(reader.ReadString());
                        break;
                    default:
                        // An unknown type byte stops the whole decode, and the values read so far
                        // are not returned.
                        throw new InvalidDataException(type.ToString());
                }
            }
            return packet;
        }
    }
}
