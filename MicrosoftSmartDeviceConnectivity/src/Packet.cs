using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// Typed values written in order and read back in the same order.
    /// </summary>
    public class Packet
    {
        List<object> mValues = new List<object>();
        /// <summary>
        /// The index of the next value to read.
        /// </summary>
        int mPosition;

        /// <summary>
        /// The number of values in the packet.
        /// </summary>
        public int Count { get { return mValues.Count; } }

        /// <summary>
        /// The values in order, for the formatter.
        /// </summary>
        internal IList<object> Values { get { return mValues; } }

        /// <summary>
        /// Adds a byte after the last value.
        /// </summary>
        public void WriteByte(byte value)
        {
            mValues.Add(value);
        }

        /// <summary>
        /// Adds an Int32 after the last value.
        /// </summary>
        public void WriteInt32(int value)
        {
            mValues.Add(value);
        }

        /// <summary>
        /// Adds a bool after the last value.
        /// </summary>
        public void WriteBool(bool value)
        {
            mValues.Add(value);
        }

        /// <summary>
        /// Adds a char after the last value.
        /// </summary>
        public void WriteChar(char value)
        {
            mValues.Add(value);
        }

        /// <summary>
        /// Adds a string after the last value.
        /// </summary>
        public void WriteString(string value)
        {
            mValues.Add(value);
        }

        /// <summary>
        /// Adds a byte array after the last value.
        /// </summary>
        public void WriteBytes(byte[] value)
        {
            mValues.Add(value);
        }

        /// <summary>
        /// Reads the next value as a byte.
        /// </summary>
        public byte ReadByte()
        {
            return Read<byte>();
        }

        /// <summary>
        /// Reads the next value as an Int32.
        /// </summary>
        public int ReadInt32()
        {
            return Read<int>();
        }

        /// <summary>
        /// Reads the next value as a bool.
        /// </summary>
        public bool ReadBool()
        {
            return Read<bool>();
        }

        /// <summary>
        /// Reads the next value as a char.
        /// </summary>
        public char ReadChar()
        {
            return Read<char>();
        }

        /// <summary>
        /// Reads the next value as a string.
        /// </summary>
        public string ReadString()
        {
            return Read<string>();
        }

        /// <summary>
        /// Reads the next value as a byte array.
        /// </summary>
        public byte[] ReadBytes()
        {
            return Read<byte[]>();
        }

        /// <summary>
        /// Reads the next value; refused past the last value, and when the next value is of
        /// another type, which is then left to be read.
        /// </summary>
        private T Read<T>()
        {
            if (IsEndOfPacket())
            {
                throw new EndOfStreamException(CoreconUI.ErrorEndOfPacket);
            }
            if (!(mValues[mPosition] is T))
            {
                throw new InvalidCastException(CoreconUI.ErrorPacketDataType);
            }
            return (T)mValues[mPosition++];
        }

        /// <summary>
        /// Whether every value has been read.
        /// </summary>
        public bool IsEndOfPacket()
        {
            return mPosition >= mValues.Count;
        }

        /// <summary>
        /// Starts reading again from the first value.
        /// </summary>
        public void Reset()
        {
            mPosition = 0;
        }
    }
}
