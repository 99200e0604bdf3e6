using Solbedex.Serialization.Document.Tokens;
using System;

namespace Solbedex.Serialization.Document.Contents
{
    /// <summary>
    /// 表示文档解析器使用的内容的功能和行为。
    /// </summary>
    public abstract class Content
    {
        #region Property

        /// <summary>
        /// 一个表示文档是否结束的值。
        /// </summary>
        public abstract bool EOF { get; }
        /// <summary>
        /// 一个表示当前的行编号的值。
        /// </summary>
        public int Line { get; protected set; }
        /// <summary>
        /// 一个表示当前的行中的列编号的值。
        /// </summary>
        public int Row { get; protected set; }
        /// <summary>
        /// 一个表示最后一行的结束符位置的值。
        /// </summary>
        public Position LastEndLine { get; protected set; }
        /// <summary>
        /// 当前流的位置。
        /// </summary>
        public Position Location => new Position(Line, Row);

        #endregion

        /// <summary>
        /// 获取当前文档中的下一个字符，并跳过所有空白字符（或到达文档末尾时 - 返回 '\0' ）。
        /// </summary>
        /// <returns>一个位于流中还未读取的字符。</returns>
        public virtual char GetNoEmptyChar()
        {
            while (!EOF && char.IsWhiteSpace(GoforwardChar())) ;
            // The loop advances before it tests, so the current character is never re-examined.
            // The result is the first non-whitespace character after it, or what GetCurrentChar
            // gives at end of content.
            return GetCurrentChar();
        }

        /// <summary>
        /// 更新计数器以反映前进一个字符。
        /// </summary>
        /// <param name="ch">要作为遍历依据的字符。</param>
        protected virtual void GoforwardPosition(char ch)
        {
            // A '\r' moves neither counter, so "\r\n" counts as one line break and '\r' takes no
            // column.
            if (ch == '\n')
            {
                // This is saved before the counters reset, so the position at the end of the
                // finished line stays available.
                LastEndLine = new Position(Line, Row);
                Row = 1;
                Line += 1;
            }
            else if (ch != '\r' && !EOF)
                Row += 1;
        }

        /// <summary>
        /// 更新计数器以反映倒退指针一个字符。
        /// </summary>
        /// <param name="ch">指针倒退前所在的字符。</param>
        protected virtual void StepbackPosition(char ch)
        {
            // Undoes GoforwardPosition for the character being left: back over a '\n' returns to
            // the end of the line before it.
            if (ch == '\n')
            {
                Line -= 1;
                Row = LastEndLine.Row;
            }
            else if (ch != '\r' && !EOF)
                Row -= 1;
        }

        /// <summary>
        /// Returns the character at the current position without moving.
        /// </summary>
        public abstract char GetCurrentChar();

        /// <summary>
        /// Moves one character forward and returns the new current character; GetNoEmptyChar relies
        /// on this order.
        /// </summary>
        public abstract char GoforwardChar();

        /// <summary>
        /// Moves one character back and returns the character it lands on.
        /// </summary>
        public abstract char StepbackChar();
    }
}
