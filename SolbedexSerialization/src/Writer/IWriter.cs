namespace Solbedex.Serialization.Writer
{
    /// <summary>
    /// 表示接收序列化文本的写入器。
    /// </summary>
    public interface IWriter
    {
        /// <summary>
        /// 写入一段文本。
        /// </summary>
        /// <param name="text">文本。</param>
        void Write(string text);
    }
}
