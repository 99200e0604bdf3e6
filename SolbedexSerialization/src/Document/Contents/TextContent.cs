namespace Solbedex.Serialization.Document.Contents
{
    using Exceptions;
    using System;

    /// <summary>
    /// 表示文本格式的文档内容解析程序。
    /// </summary>
    public class TextContent : Content
    {
        /// <summary>
        /// 读取位的可变指针。
        /// </summary>
        private int
            m_Pointer;
        /// <summary>
        /// 文档内容。
        /// </summary>
        private string
            m_Script;

        /// <summary>
        /// 初始化一个文档内容对象。
        /// </summary>
        /// <param name="json">要解析的 JSON 文档。</param>
        public TextContent(string json)
        {
            // Null is rejected; an empty document reaches EOF on the first advance.
            if (null == json)
                throw new ArgumentNullException(nameof(json));
            // 设置初始值。
            m_Pointer = -1;
            // Line and Row are 1-based. The pointer starts at -1, so GoforwardChar must be called
            // before GetCurrentChar, and the first advance lands on index 0.
            Line = 1;
            Row = 1;
            // 设置内容。
            m_Script = json;
        }

        #region Property

        /// <summary>
        /// 一个表示文档是否结束的值。
        /// </summary>
        public override bool EOF => m_Pointer >= m_Script.Length;

        #endregion

        /// <summary>
        /// 读取当前已缓存的字符串中的当前的字符。
        /// </summary>
        /// <returns>当前位置的字符。</returns>
        public override char GetCurrentChar() => EOF ? '\0' : m_Script[m_Pointer];

        /// <summary>
        /// 指针前进一格然后读取一个字符，并向前更新行和列值。
        /// </summary>
        /// <returns>前进一格后当前位置的字符。</returns>
        public override char GoforwardChar()
        {
            // The pointer may pass the end. EOF then stays true, and each further call returns
            // '\0' without moving Row.
            ++m_Pointer;
            char ch = GetCurrentChar();
            // Counters are updated after the pointer moves, so EOF inside GoforwardPosition
            // reflects the new position.
            GoforwardPosition(ch);
            return ch;
        }

        /// <summary>
        /// 指针回退一格并读取一个字符，并且向后更新行和列值。
        /// </summary>
        /// <returns>读取一个字符，并后退一格。如果达到起点则引发异常。</returns>
        public override char StepbackChar()
        {
            // Stepping back from the first character is refused rather than reading before the
            // text.
            if (m_Pointer == 0)
                throw new DocumentException("达到流的起点，无法继续后退。");
            // Counters are updated before the pointer moves, so EOF inside StepbackPosition reflects
            // the position being left.
            StepbackPosition(GetCurrentChar());
            --m_Pointer;
            return GetCurrentChar();
        }
    }
}
