/*
 * Builds a tree of Json objects and Varray lists from the tokens a Reader returns, by recursive
 * descent. Analyse guards against a second parse at the same time, runs Parse, records the outcome
 * and raises Completed. Parse picks the top-level shape from the first token and then checks that
 * only the end of input follows. ParseJson and ParseArray call each other for nested values. One
 * Reader is created on first use and then reused, and SetReader points it at new content. Scalar
 * tokens are stored by their text, so numbers stay strings until Transfer converts them.
 */
using Solbedex.Serialization.Document.Contents;
using Solbedex.Serialization.Document.Exceptions;
using Solbedex.Serialization.Document.Read;
using Solbedex.Serialization.Document.Tokens;
using Solbedex.Serialization.Objects;
using System;

namespace Solbedex.Serialization.Document.Syntax
{
    /// <summary>
    /// 表示文档词法分析程序的功能和行为。
    /// </summary>
    public class Lexer
    {
        /// <summary>
        /// 一个表示是否正在工作的值。
        /// </summary>
        private bool
            m_IsBusy;
        /// <summary>
        /// 一个表示上一次返回的结果。
        /// </summary>
        private bool
            m_LastResult;
        /// <summary>
        /// 一个文档读取器的引用。
        /// </summary>
        private Reader
            m_Reader;
        /// <summary>
        /// 一个异常的引用。
        /// </summary>
        private Exception
            m_LastError;
        /// <summary>
        /// 一个活动的文档格式。
        /// </summary>
        private DocumentFormat
            m_LastFormat;
        /// <summary>
        /// 解析完成后的处理方法。
        /// </summary>
        public event ParseEventHandler
            Completed;

        /// <summary>
        /// 初始化一个词法分析程序对象，它与指定的内容相关阔。
        /// </summary>
        /// <param name="content">一个文档内容的引用。</param>
        public Lexer(Content content) => SetReader(content);

        #region Property

        /// <summary>
        /// 一个表示解析操作是否正在工作的值。
        /// </summary>
        public bool IsBusy => m_IsBusy;
        /// <summary>
        /// 一个表示上一次解析的结果是否正确的值。
        /// </summary>
        public bool LastResult => m_LastResult;
        /// <summary>
        /// 最后一个发生的异常的引用。
        /// </summary>
        public Exception LastError => m_LastError;

        #endregion

        /// <summary>
        /// 设置内容读取器，以便由词法与内容交互。
        /// </summary>
        /// <param name="content">文档内容的引用。</param>
        public void SetReader(Content content)
        {
            if (null == content)
                throw new ArgumentNullException(nameof(content));
            // Swapping content during a parse would change what the next Read returns partway
            // through the document, so it is refused while IsBusy is set. This includes calls from
            // a Completed handler, because the flag is cleared only after the handler returns.
            if (m_IsBusy)
                throw new InvalidOperationException("一个解析正在进行。");
            // The constructor's call creates the Reader, and later calls only hand it new content,
            // so every document this lexer parses goes through the same Reader instance.
            if (null == m_Reader)
                m_Reader = new Reader(content);
            else
                m_Reader.SetContent(content);
        }

        #region Analyse

        /// <summary>
        /// 解析文档为一个 JSON 对象。
        /// </summary>
        /// <return>文档解析后的 JSON 格式对象引用。</return>
        public Json AnalyseJson() => Analyse() as Json;
        /// <summary>
        /// 解析文档为一个 JSON 数组。
        /// </summary>
        /// <return>文档解析后的 JSON 数组格式对象引用。</return>
        public Varray AnalyseArray() => Analyse() as Varray;
        /// <summary>
        /// 解析文档为一个 <see cref="Json"/> 或 <see cref="Varray"/> 的对象。
        /// </summary>
        /// <returns>返回 <see cref="Json"/> 或 <see cref="Varray"/> 类型的对象引用。</returns>
        public object Analyse()
        {
            // This check sits outside the try, so a second call during a parse, for example from a
            // Completed handler, throws to the caller and is not recorded in LastError.
            if (m_IsBusy)
                throw new DocumentException("一个解析正在进行。");
            // Stays null when Parse throws and also when the input holds no value at all.
            // LastResult tells the two cases apart.
            object value = null;
            try
            {
                m_IsBusy = true;
                // Cleared on each call so that a success does not keep the error of an earlier
                // failed parse.
                m_LastError = null;
                value = Parse();
            }
            catch (Exception e)
            {
                // Every parse failure is caught here. Analyse then returns null, and the caller
                // must read LastResult, LastError or the event arguments to see what went wrong.
                m_LastError = e;
            }
            finally
            {
                // LastResult is set before the handler runs so the handler sees the outcome.
                // IsBusy is cleared only after the handler returns or throws, so a handler cannot
                // start another parse or change the content.
                m_LastResult = (null == m_LastError);
                var handler = Completed;
                try
                {
                    // The format passed to the event is set by Parse from the first token, so a
                    // failure inside the body still reports Json or Array.
                    if (handler != null)
                        handler(this, new ParseEventArgs(this, value, m_LastError, m_LastFormat));
                }
                finally
                {
                    // Runs even if a handler throws, so the lexer can be used again. The handler's
                    // exception still leaves Analyse.
                    m_IsBusy = false;
                }
            }
            return value;
        }

        #endregion

        #region Parse

        /// <summary>
        /// 解析操作实现。
        /// </summary>
        private object Parse()
        {
            // The first token decides the shape. '{' starts an object, '[' starts an array, and
            // end of input (None) gives null with format None. Anything else, such as a bare
            // number, is an error.
            Token token = m_Reader.Read();
            switch (token.Sign)
            {
                case Reserved.Brace_L:
                    m_LastFormat = DocumentFormat.Json;
                    Json json = ParseJson();
                    token = m_Reader.Read();
                    // Any number of trailing semicolons are skipped, but only after a top-level
                    // object. '{"a":1};;' parses, while '[1];' fails at the check after
                    // ParseArray.
                    while (token.Sign == Reserved.Semicolon)
                        token = m_Reader.Read(); // this is Tail.
                    // Any token after the closing brace, such as the second object in '{}{}', is
                    // rejected, so the whole input must be a single value.
                    if (token.Sign != Reserved.None) // this is Tail.
                        throw Fault.Unexpected(token);
                    return json;
                case Reserved.Bracket_L:
                    m_LastFormat = DocumentFormat.Array;
                    Varray varray = ParseArray();
                    token = m_Reader.Read(); // this is Tail.
                    if (token.Sign != Reserved.None) // this is Tail.
                        throw Fault.Unexpected(token);
                    return varray;
                case Reserved.None:
                    m_LastFormat = DocumentFormat.None;
                    return null;
                default: throw Fault.Unexpected(token);
            }
        }

        /// <summary>
        /// <para>解析一个 JSON 对象。</para>
        /// </summary>
        private Json ParseJson()
        {
            // Called just after '{' has been read. It returns after consuming the matching '}', so
            // the caller's next Read sees whatever follows the object.
            Json json = new Json();
            Token token = m_Reader.Read();
            // '{}' ends here with an empty object.
            if (token.Sign == Reserved.Brace_R)
                return json;
            while (true)
            {
                string key;
                switch (token.Sign)
                {
                    case Reserved.None: throw Fault.Missing('}', token.Location);
                    case Reserved.String:
                    case Reserved.Object:
                        // Both token kinds supply the key text through Value.
                        key = token.Value;
                        token = m_Reader.Read();
                        if (token.Sign != Reserved.Colon)
                            throw Fault.UnexpectedMissing(':', token);
                        token = m_Reader.Read();
                        // Scalar values keep the token's Value, the same string type used for
                        // keys, so in '{"n":12}' the property n holds text, not an int. For '{'
                        // and '[' the nested parser consumes everything through its own closing
                        // token.
                        switch (token.Sign)
                        {
                            case Reserved.Null: json.AddPorperty(key, null); break;
                            case Reserved.True: json.AddPorperty(key, true); break;
                            case Reserved.False: json.AddPorperty(key, false); break;
                            case Reserved.Number:
                            case Reserved.NegativeNumber:
                            case Reserved.HexNumber:
                            case Reserved.NegativeHexNumber:
                            case Reserved.String:
                            case Reserved.Object: json.AddPorperty(key, token.Value); break;
                            case Reserved.Brace_L: json.AddPorperty(key, ParseJson()); break;
                            case Reserved.Bracket_L: json.AddPorperty(key, ParseArray()); break;
                            // Tokens such as ',', '}' or ':' after the colon land here, so every
                            // key must have a value.
                            default: throw Fault.Unexpected(token);
                        }
                        token = m_Reader.Read();
                        if (token.Sign == Reserved.Brace_R)
                            return json;
                        // After a comma the next token must be a key, so '{"a":1,}' fails when '}'
                        // reaches the default case. Any other token lacks its comma; the end of
                        // input is left to be reported as a missing '}'.
                        if (token.Sign == Reserved.Comma)
                            token = m_Reader.Read();
                        else if (token.Sign != Reserved.None)
                            throw Fault.UnexpectedMissing(',', token);
                        continue;
                    default: throw Fault.Unexpected(token);
                }
            }
        }

        /// <summary>
        /// <para>解析一个数组对象。</para>
        /// </summary>
        private Varray ParseArray()
        {
            // Called after '[' has been read. Each pass reads one token at the top. A value case
            // reads one more token to check the separator, then either returns on ']' or breaks
            // out of the switch to loop for the next element.
            Varray varray = new Varray();
            Token token;
            while (true)
            {
                token = m_Reader.Read();
                switch (token.Sign)
                {
                    case Reserved.None: throw Fault.Missing(']', token.Location);
                    // A comma where a value is expected stands for a missing element, which
                    // becomes null: '[,1]' gives [null, 1] and '[1,,2]' gives [1, null, 2]. After
                    // '1,' the loop reads ']' directly, so '[1,]' gives just [1].
                    case Reserved.Comma:
                        varray.Add(null);
                        continue;
                    case Reserved.Bracket_R: return varray;
                    // Every value case below ends the same way: only ',' or ']' may follow the
                    // value, so '[1 2]' fails on the 2.
                    case Reserved.Null:
                        varray.Add(null);
                        token = m_Reader.Read();
                        if (token.Sign == Reserved.Comma)
                            break;
                        if (token.Sign == Reserved.Bracket_R)
                            return varray;
                        throw Fault.Unexpected(token);
                    case Reserved.True:
                        varray.Add(true);
                        token = m_Reader.Read();
                        if (token.Sign == Reserved.Comma)
                            break;
                        if (token.Sign == Reserved.Bracket_R)
                            return varray;
                        throw Fault.Unexpected(token);
                    case Reserved.False:
                        varray.Add(false);
                        token = m_Reader.Read();
                        if (token.Sign == Reserved.Comma)
                            break;
                        if (token.Sign == Reserved.Bracket_R)
                            return varray;
                        throw Fault.Unexpected(token);
                    case Reserved.Number:
                    case Reserved.NegativeNumber:
                    case Reserved.HexNumber:
                    case Reserved.NegativeHexNumber:
                    case Reserved.String:
                    case Reserved.Object:
                        // Scalars are stored as the token's text, the same as object property
                        // values.
                        varray.Add(token.Value);
                        token = m_Reader.Read();
                        if (token.Sign == Reserved.Comma)
                            break;
                        if (token.Sign == Reserved.Bracket_R)
                            return varray;
                        throw Fault.Unexpected(token);
                    case Reserved.Brace_L:
                        // Nested containers are parsed in full before the separator after them is
                        // read.
                        varray.Add(ParseJson());
                        token = m_Reader.Read();
                        if (token.Sign == Reserved.Comma)
                            break;
                        if (token.Sign == Reserved.Bracket_R)
                            return varray;
                        throw Fault.Unexpected(token);
                    case Reserved.Bracket_L:
                        varray.Add(ParseArray());
                        token = m_Reader.Read();
                        if (token.Sign == Reserved.Comma)
                            break;
                        if (token.Sign == Reserved.Bracket_R)
                            return varray;
                        throw Fault.Unexpected(token);
                    default: throw Fault.Unexpected(token);
                }
            }
        }

        #endregion
    }
}
