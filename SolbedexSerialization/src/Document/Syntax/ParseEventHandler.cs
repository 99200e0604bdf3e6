using Solbedex.Serialization.Document.Read;
using Solbedex.Serialization.Objects;
using System;

namespace Solbedex.Serialization.Document.Syntax
{
    /// <summary>
    /// 表示处理解析 <see cref="Lexer"/> 对象完成后的时候需要做得事件处理程序。
    /// </summary>
    /// <param name="sender">事件的发起者的引用。</param>
    /// <param name="e">事件处理程序的数据。</param>
    public delegate void ParseEventHandler(object sender, ParseEventArgs e);

    /// <summary>
    /// 包含 <see cref="ParseEventHandler"/> 委托的事件数据。
    /// </summary>
    public sealed class ParseEventArgs : EventArgs
    {
        /// <summary>
        /// 执行此操作的文档词法分析程序。
        /// </summary>
        private Lexer
            m_Provider;
        /// <summary>
        /// 执行解析制动后的得到的结果。
        /// </summary>
        private object
            m_Result;
        /// <summary>
        /// 引发的异常，如果有的话。
        /// </summary>
        private Exception
            m_Exception;
        /// <summary>
        /// 执行操作的文档格式。
        /// </summary>
        private DocumentFormat
            m_Format;

        /// <summary>
        /// 初始化一个 <see cref="ParseEventArgs"/> 对象。
        /// </summary>
        /// <param name="provider">执行此操作的文档词法分析程序。</param>
        /// <param name="result">执行解析制动后的得到的结果。</param>
        /// <param name="exception">引发的异常，如果有的话。</param>
        public ParseEventArgs(Lexer provider, object result, Exception exception, DocumentFormat format)
        {
            // Provider is the lexer that raised the event, the same object passed as sender.
            m_Provider = provider;
            // Result is null both for a failed parse and for an empty document; Success or
            // Exception tells them apart.
            m_Result = result;
            // This is the same object the lexer stores as LastError, so Success matches the
            // lexer's LastResult.
            m_Exception = exception;
            // Format may be left over from an earlier parse when the first token was rejected, so
            // read it together with Success.
            m_Format = format;
        }

        #region Property

        /// <summary>
        /// 执行此操作的文档词法分析程序。
        /// </summary>
        public Lexer Provider => m_Provider;
        /// <summary>
        /// 一个表示是否成功的值。
        /// </summary>
        public bool Success => null == m_Exception;
        /// <summary>
        /// 执行解析制动后的得到的结果。
        /// </summary>
        public object Result => m_Result;
        /// <summary>
        /// 引发的异常，如果有的话。
        /// </summary>
        public Exception Exception => m_Exception;
        /// <summary>
        /// 执行操作的文档格式。
        /// </summary>
        public DocumentFormat Format => m_Format;

        #endregion
    }
}
