using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using Solbedex.Serialization.Objects;

namespace Solbedex.Serialization.Writer
{
    /// <summary>
    /// 将 <see cref="Json"/> 与 <see cref="Varray"/> 写为文本，写出的文本可由 Lexer 读回。
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// 序列化为字符串。
        /// </summary>
        /// <param name="obj">要序列化的对象。</param>
        /// <returns>文本。</returns>
        public static string Serialize(ISerializable obj)
        {
            var builder = new StringBuilder();
            Write(obj, text => builder.Append(text));
            return builder.ToString();
        }

        /// <summary>
        /// 以 UTF-8 序列化到指定的流，流保持打开。
        /// </summary>
        /// <param name="obj">要序列化的对象。</param>
        /// <param name="stream">流。</param>
        public static void Serialize(ISerializable obj, Stream stream)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));

            using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
            {
                Write(obj, writer.Write);
            }
        }

        /// <summary>
        /// 序列化到指定的写入器。
        /// </summary>
        /// <param name="obj">要序列化的对象。</param>
        /// <param name="iwriter">写入器。</param>
        public static void Serialize(ISerializable obj, IWriter iwriter)
        {
            if (iwriter == null) throw new ArgumentNullException(nameof(iwriter));

            Write(obj, iwriter.Write);
        }

        //写一个值。
        private static void Write(object value, Action<string> write)
        {
            if (value == null)
            {
                write("null");
            }
            else if (value is Json)
            {
                write("{");
                string comma = "";
                foreach (KeyValuePair<string, object> entry in (Json)value)
                {
                    write(comma);
                    WriteString(entry.Key, write);
                    write(":");
                    Write(entry.Value, write);
                    comma = ",";
                }
                write("}");
            }
            else if (value is Varray)
            {
                var varray = (Varray)value;
                write("[");
                for (int i = 0; i < varray.Count; i++)
                {
                    if (i > 0) write(",");
                    Write(varray[i], write);
                }
                write("]");
            }
            else if (value is bool) write((bool)value ? "true" : "false");
            // The lexer keeps parsed numbers as text, so they come back here as strings and are
            // quoted like any other string.
            else if (value is string || value is char) WriteString(value.ToString(), write);
            else if (value is DateTime) WriteString(((DateTime)value).ToString("o", CultureInfo.InvariantCulture), write);
            // "R" keeps every digit of a float or double; its exponent always carries a sign, as
            // the Reader requires.
            else if (value is double || value is float) write(((IFormattable)value).ToString("R", CultureInfo.InvariantCulture));
            else if (value.GetType().IsPrimitive || value is decimal) write(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
            // Any other object is written as what Transfer makes of it.
            else Write(Transfer.ToSerializable(value), write);
        }

        //写一个加引号的字符串，转义 Reader 的 GetEscapes 读回的字符。
        private static void WriteString(string text, Action<string> write)
        {
            var builder = new StringBuilder(text.Length + 2);
            builder.Append('"');
            foreach (char ch in text)
            {
                switch (ch)
                {
                    case '\\': builder.Append("\\\\"); break;
                    case '"': builder.Append("\\\""); break;
                    case '\0': builder.Append("\\0"); break;
                    case '\a': builder.Append("\\a"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    case '\v': builder.Append("\\v"); break;
                    default: builder.Append(ch); break;
                }
            }
            builder.Append('"');
            write(builder.ToString());
        }
    }
}
