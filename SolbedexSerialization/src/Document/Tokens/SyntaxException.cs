using System;

namespace Solbedex.Serialization.Document.Tokens
{
    /// <summary>
    /// 表示文档中的语法错误。
    /// </summary>
    public class SyntaxException : Exception
    {
        /// <summary>
        /// 使用指定的消息和位置初始化 <see cref="SyntaxException"/> 类的新实例。
        /// </summary>
        /// <param name="message">错误消息。</param>
        /// <param name="position">错误所在的位置。</param>
        public SyntaxException(string message, Position position) : base(message)
        {
            Position = position;
        }

        /// <summary>
        /// 错误所在的位置。
        /// </summary>
        public Position Position { get; }
    }
}
