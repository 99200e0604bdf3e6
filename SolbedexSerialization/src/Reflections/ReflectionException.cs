using System;

namespace Solbedex.Serialization.Reflections
{
    /// <summary>
    /// 表示无法为类型建立成员缓存。
    /// </summary>
    public class ReflectionException : Exception
    {
        /// <summary>
        /// 使用格式化的消息初始化 <see cref="ReflectionException"/> 类的新实例。
        /// </summary>
        /// <param name="format">消息的格式。</param>
        /// <param name="args">格式的参数。</param>
        public ReflectionException(string format, object[] args) : base(string.Format(format, args)) { }
    }
}
