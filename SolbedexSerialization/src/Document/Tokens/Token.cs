namespace Solbedex.Serialization.Document.Tokens
{
    /// <summary>
    /// 表示读取器读到的一个标记。
    /// </summary>
    public struct Token
    {
        /// <summary>
        /// 表示文档结束的标记。
        /// </summary>
        public static readonly Token None = new Token();

        /// <summary>
        /// 标记的种类。
        /// </summary>
        public Reserved Sign { get; set; }
        /// <summary>
        /// 标记的文本，用于数字、字符串和标识符。
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 标记在文档中的位置。
        /// </summary>
        public Position Location { get; set; }
    }
}
