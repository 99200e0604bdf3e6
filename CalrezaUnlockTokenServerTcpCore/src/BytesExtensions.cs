using System;
using System.Text;

namespace Calreza.UnlockTokenServer.TcpCore
{
    /// <summary>
    /// 字节数组读写扩展，写入方法都返回写入的字节数
    /// </summary>
    public static class BytesExtensions
    {
        /// <summary>
        /// 向指定位置写入bool值
        /// </summary>
        public static int SetBoolean(this byte[] bytes, int index, bool variable)
        {
            // BitConverter writes a bool as one byte, 1 for true and 0 for false, so this returns
            // 1.
            return BlockCopy(bytes, index, BitConverter.GetBytes(variable));
        }

        /// <summary>
        /// 向指定位置写入byte值
        /// </summary>
        public static int SetByte(this byte[] bytes, int index, byte variable)
        {
            bytes[index] = variable;
            return 1;
        }

        /// <summary>
        /// 向指定位置写入整个字节数组
        /// </summary>
        public static int BlockCopy(this byte[] bytes, int index, byte[] variable)
        {
            return BlockCopy(bytes, index, variable, 0, variable.Length);
        }

        /// <summary>
        /// 向指定位置写入字节数组中从offset开始的length个字节
        /// </summary>
        public static int BlockCopy(this byte[] bytes, int index, byte[] variable, int offset, int length)
        {
            // Buffer.BlockCopy throws ArgumentException when the range does not fit either array,
            // and no bytes are copied then.
            Buffer.BlockCopy(variable, offset, bytes, index, length);
            return length;
        }

        /// <summary>
        /// 向指定位置写入整形变量
        /// </summary>
        public static int SetInt16(this byte[] bytes, int index, short variable)
        {
            // Byte order follows BitConverter, so it is the machine's own order. On little-endian
            // x86, 0x0102 is written as bytes 02 01.
            return BlockCopy(bytes, index, BitConverter.GetBytes(variable));
        }

        /// <summary>
        /// 向指定位置写入整形变量
        /// </summary>
        public static int SetInt32(this byte[] bytes, int index, int variable)
        {
            // Writes 4 bytes and returns 4. The readers below use the same order, so values
            // round-trip on one machine.
            return BlockCopy(bytes, index, BitConverter.GetBytes(variable));
        }

        /// <summary>
        /// 向指定位置写入整形变量
        /// </summary>
        public static int SetInt64(this byte[] bytes, int index, long variable)
        {
            // Writes 8 bytes and returns 8.
            return BlockCopy(bytes, index, BitConverter.GetBytes(variable));
        }

        /// <summary>
        /// 以默认编码写入字符串，不写入长度
        /// </summary>
        public static int SetString(this byte[] bytes, int index, string variable)
        {
            return SetString(bytes, index, variable, StringExtensions.DefaultEncoding);
        }

        /// <summary>
        /// 以指定编码写入字符串，不写入长度
        /// </summary>
        public static int SetString(this byte[] bytes, int index, string variable, Encoding encoding)
        {
            // The return value is the encoded byte count, not the character count. In UTF-8, "中"
            // counts as 3.
            return BlockCopy(bytes, index, encoding.GetBytes(variable));
        }

        /// <summary>
        /// 复制从index开始的length个字节为新数组
        /// </summary>
        public static byte[] CloneBytes(this byte[] bytes, int index, int length)
        {
            // A length of 0 gives an empty array. Otherwise index + length must fit inside bytes.
            byte[] result = new byte[length];
            Buffer.BlockCopy(bytes, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// 从指定位置读取整形
        /// </summary>
        public static short ToInt16(this byte[] bytes, int index)
        {
            return BitConverter.ToInt16(bytes, index);
        }

        /// <summary>
        /// 从指定位置读取整形
        /// </summary>
        public static int ToInt32(this byte[] bytes, int index)
        {
            return BitConverter.ToInt32(bytes, index);
        }

        /// <summary>
        /// 从指定位置读取整形
        /// </summary>
        public static long ToInt64(this byte[] bytes, int index)
        {
            // Throws ArgumentException when fewer than 8 bytes remain after index.
            return BitConverter.ToInt64(bytes, index);
        }

        /// <summary>
        /// 以指定编码读取从index开始的length个字节为字符串
        /// </summary>
        public static string ToString(this byte[] bytes, int index, int length, Encoding encoding)
        {
            return encoding.GetString(bytes, index, length);
        }
    }
}
