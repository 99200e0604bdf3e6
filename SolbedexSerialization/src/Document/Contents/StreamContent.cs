namespace Solbedex.Serialization.Document.Contents
{
    using System.IO;

    /// <summary>
    /// 表示流中的文档内容。
    /// </summary>
    public class StreamContent : TextContent
    {
        /// <summary>
        /// 初始化一个文档内容对象，它读取流中余下的全部文本。
        /// </summary>
        /// <param name="stream">保存文档的流，编码按字节顺序标记识别，默认 UTF-8。</param>
        public StreamContent(Stream stream)
            // The reader steps back over what it has read, so the text is read whole; the stream
            // is left open for the caller.
            : base(new StreamReader(stream).ReadToEnd())
        {
        }
    }
}
