namespace Solbedex.Serialization.Document.Tokens
{
    /// <summary>
    /// 表示文档中的一个位置。
    /// </summary>
    public struct Position
    {
        /// <summary>
        /// 使用指定的行和列初始化 <see cref="Position"/> 结构。
        /// </summary>
        /// <param name="line">行编号。</param>
        /// <param name="row">行中的列编号。</param>
        public Position(int line, int row)
        {
            Line = line;
            Row = row;
        }

        /// <summary>
        /// 行编号，从 1 开始。
        /// </summary>
        public int Line { get; }
        /// <summary>
        /// 行中的列编号，从 1 开始。
        /// </summary>
        public int Row { get; }
    }
}
