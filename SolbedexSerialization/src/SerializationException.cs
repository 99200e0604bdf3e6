using System;

namespace Solbedex.Serialization
{
    /// <summary>
    /// 表示对象与 <see cref="ISerializable"/> 对象之间转换失败。
    /// </summary>
    public class SerializationException : Exception
    {
        /// <summary>
        /// 使用格式化的消息初始化 <see cref="SerializationException"/> 类的新实例。
        /// </summary>
        /// <param name="format">消息的格式。</param>
        /// <param name="args">格式的参数。</param>
        public SerializationException(string format, object[] args) : base(string.Format(format, args)) { }
        /// <summary>
        /// 初始化 <see cref="SerializationException"/> 类的新实例，它表示一个类型的值无法转换为另一个类型。
        /// </summary>
        /// <param name="source">值的类型。</param>
        /// <param name="target">要转换为的类型。</param>
        public SerializationException(Type source, Type target)
            : base(string.Format("无法将类型 “{0}” 的值转换为类型 “{1}”。", source.FullName, target.FullName)) { }
        /// <summary>
        /// 初始化 <see cref="SerializationException"/> 类的新实例，它表示构建一个类型的实例时发生了错误。
        /// </summary>
        /// <param name="target">要构建的类型。</param>
        /// <param name="source">作为来源的对象。</param>
        /// <param name="inner">引发此异常的异常。</param>
        public SerializationException(Type target, ISerializable source, Exception inner)
            : base(string.Format("无法从 “{0}” 构建类型 “{1}” 的实例：{2}", source.GetType().Name, target.FullName, inner.Message), inner) { }
    }
}
