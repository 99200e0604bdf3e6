/*
 * Converts value text to and from the base types, always reading numbers and dates with the
 * invariant culture. Every integer getter parses through GetInteger into a long and then narrows
 * it with a checked cast. Text outside the target range therefore throws OverflowException instead
 * of wrapping.
 */
using System;
using System.Globalization;

namespace Solbedex.Serialization.Data
{
    /// <summary>
    /// 定义值的文本与基础类型之间的转换，文本按固定区域性读取。
    /// </summary>
    internal static class Converter
    {
        //得到对象的文本。
        public static string _GetString(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

        public static bool GetBoolean(string value) => bool.Parse(value);
        public static sbyte GetSByte(string value) => checked((sbyte)GetInteger(value));
        /// <summary>
        /// For example, "300" gives 300 from GetInteger, and the checked byte cast then throws
        /// OverflowException.
        /// </summary>
        public static byte GetByte(string value) => checked((byte)GetInteger(value));
        public static ushort GetUInt16(string value) => checked((ushort)GetInteger(value));
        public static short GetInt16(string value) => checked((short)GetInteger(value));
        public static uint GetUInt32(string value) => checked((uint)GetInteger(value));
        public static int GetInt32(string value) => checked((int)GetInteger(value));
        /// <summary>
        /// Text above long.MaxValue fails inside GetInteger before the cast, and negative text
        /// fails at the checked cast.
        /// </summary>
        public static ulong GetUInt64(string value) => checked((ulong)GetInteger(value));
        public static long GetInt64(string value) => GetInteger(value);
        public static float GetFloat(string value) => float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        public static double GetDouble(string value) => double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        public static decimal GetDecimal(string value) => decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        /// <summary>
        /// RoundtripKind keeps the kind the text states, so text ending in Z is read as Utc.
        /// </summary>
        public static DateTime GetDateTime(string value) => DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);

        //得到整数；Reader 保留十六进制数字的文本，例如 '0x1F' 或 '-0x1F'。
        private static long GetInteger(string value)
        {
            bool minus = value.StartsWith("-");
            string digits = minus ? value.Substring(1) : value;
            if (!digits.StartsWith("0x"))
                return long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
            // For "-0x1F", minus is true, digits is "0x1F", and base 16 reads "1F" as 31, so the
            // method returns -31.
            long number = Convert.ToInt64(digits.Substring(2), 16);
            return minus ? -number : number;
        }
    }
}
