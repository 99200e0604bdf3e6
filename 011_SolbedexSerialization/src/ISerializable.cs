using System;
using System.IO;
using Solbedex.Serialization.Writer;

namespace Solbedex.Serialization
{
    /// <summary>
    /// 表示可序列化的对象（<see cref="Objects.Json"/> 与 <see cref="Objects.Varray"/>）。
    /// </summary>
    public interface ISerializable
    {
        /// <summary>
        /// 转换为指定类型的对象。
        /// </summary>
        /// <param name="type">类型。</param>
        /// <returns>指定类型的对象。</returns>
        object ToObject(Type type);

        /// <summary>
        /// 将内容序列化到指定的流。
        /// </summary>
        /// <param name="stream">流。</param>
        void Serialize(Stream stream);

        /// <summary>
        /// 将内容序列化到指定的写入器。
        /// </summary>
        /// <param name="iwriter">写入器。</param>
        void Serialize(IWriter iwriter);
    }
}
