/*
 * Builds the SyntaxException objects raised by the reader and parser. Each message names the
 * offending character, the token text or the missing text, followed by the position's Line and
 * Row, and the exception carries that Position.
 */
using Solbedex.Serialization.Document.Tokens;

namespace Solbedex.Serialization.Document.Exceptions
{
    /// <summary>
    /// 定义故障。
    /// </summary>
    internal class Fault
    {
        //意外的。
        internal static SyntaxException Unexpected(object ch, Position position)
        {
            return new SyntaxException(string.Format("意外的字符 '{0}'，位于 {1} 行 {2} 列。",
                ch, position.Line, position.Row), position);
        }
        //意外的。
        internal static SyntaxException Unexpected(Token token)
        {
            return new SyntaxException(string.Format("意外的标记 '{0}'，位于 {1} 行 {2} 列。",
                token.Value, token.Location.Line, token.Location.Row), token.Location);
        }
        //缺少的。
        internal static SyntaxException Missing(object missing, Position position)
        {
            return new SyntaxException(string.Format("缺少 '{0}'，位于 {1} 行 {2} 列。",
                missing, position.Line, position.Row), position);
        }
        //意外的缺少。
        internal static SyntaxException UnexpectedMissing(object missing, Token token)
        {
            // A token of Reserved.None marks the end of the input, so there is no token text to
            // name; the plain Missing message is used instead.
            if (token.Sign == Reserved.None) return Missing(missing, token.Location);

            return new SyntaxException(string.Format("意外的标记 '{0}' 缺少 '{1}'，位于 {2} 行 {3} 列。",
                token.Value, missing, token.Location.Line, token.Location.Row), token.Location);
        }
    }
}
