namespace Solbedex.Serialization.Document.Tokens
{
    /// <summary>
    /// 表示标记的种类。
    /// </summary>
    public enum Reserved
    {
        /// <summary>
        /// 文档结束，也是新标记的默认值。
        /// </summary>
        None,
        /// <summary>
        /// 空白。
        /// </summary>
        Empty,
        /// <summary>
        /// 注释。
        /// </summary>
        Comment,
        /// <summary>
        /// 数字。
        /// </summary>
        Number,
        /// <summary>
        /// 负数，紧随 <see cref="Number"/>，因为 Reader 对减号开头的数字的种类加一。
        /// </summary>
        NegativeNumber,
        /// <summary>
        /// 十六进制数字。
        /// </summary>
        HexNumber,
        /// <summary>
        /// 负的十六进制数字，紧随 <see cref="HexNumber"/>。
        /// </summary>
        NegativeHexNumber,
        /// <summary>
        /// 字符串。
        /// </summary>
        String,
        /// <summary>
        /// 标识符。
        /// </summary>
        Object,
        /// <summary>
        /// null。
        /// </summary>
        Null,
        /// <summary>
        /// true。
        /// </summary>
        True,
        /// <summary>
        /// false。
        /// </summary>
        False,
        /// <summary>
        /// ','。
        /// </summary>
        Comma,
        /// <summary>
        /// ':'。
        /// </summary>
        Colon,
        /// <summary>
        /// ';'。
        /// </summary>
        Semicolon,
        /// <summary>
        /// '{'。
        /// </summary>
        Brace_L,
        /// <summary>
        /// '}'。
        /// </summary>
        Brace_R,
        /// <summary>
        /// '['。
        /// </summary>
        Bracket_L,
        /// <summary>
        /// ']'。
        /// </summary>
        Bracket_R,
    }
}
