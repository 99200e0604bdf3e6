/*
 * Splits a Content source into tokens. Read pulls characters one at a time and dispatches on the
 * first one to a scanner for numbers, strings, names, whitespace, comments or punctuation; it
 * skips the whitespace and comment tokens. Every scanner writes its result into the one shared
 * m_Token and builds its text in the shared m_Cache, so each call overwrites the fields of the
 * previous token. A scanner that has to look one character past its token steps back before
 * returning, because GetToken always begins by advancing. Malformed input raises a SyntaxException
 * built by Fault.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Solbedex.Serialization.Document.Tokens;
using Solbedex.Serialization.Document.Contents;
using Solbedex.Serialization.Document.Exceptions;

namespace Solbedex.Serialization.Document.Read
{
    /// <summary>
    /// 定义内容的读取。
    /// </summary>
    internal class Reader
    {
        //标记。
        private Token m_Token;
        //源头。
        private Content m_Content;
        //缓存区。
        private StringBuilder m_Cache;

        //得到是否已取到头了。
        public bool EOF => m_Content.EOF;

        /// <summary>
        /// 使用指定的源头初始化 <see cref="Reader"/> 类的新实例。
        /// </summary>
        /// <param name="content">源头。</param>
        /// <exception cref="ArgumentNullException"><paramref name="content"/> 为空。</exception>
        public Reader(Content content)
        {
            if (content == null) throw new ArgumentNullException(nameof(content));

            m_Content = content;
            m_Token = new Token();
        }

        /// <summary>
        /// 设置源头。
        /// </summary>
        /// <param name="content">指定的源头。</param>
        public void SetContent(Content content)
        {
            // Swaps the source so the same reader can be reused on other input. The cache is kept
            // and is emptied by the next scanner that calls ClearSzCache.
            m_Content = content;
            m_Token = Token.None;
        }

        /// <summary>
        /// 读取一个标记。
        /// </summary>
        /// <returns>标记器。</returns>
        public Token Read()
        {
            GetToken();
            while (m_Token.Sign == Reserved.Empty || m_Token.Sign == Reserved.Comment) GetToken();
            return m_Token;
        }

        //得到下一个记号。
        private void GetToken()
        {
            // The character read here becomes the current one. Number, String and Object read it
            // again through GetCurrentChar rather than receiving it as an argument.
            char ch = m_Content.GoforwardChar();
            switch (ch)
            {
                case '.':
                {
                    Dot();
                    break;
                }
                case '+':
                {
                    Plus();
                    break;
                }
                case '-':
                {
                    Minus();
                    break;
                }
                case '"':
                case '\'':
                {
                    String();
                    break;
                }
                case ',':
                {
                    m_Token.Sign = Reserved.Comma;
                    m_Token.Location = m_Content.Location;
                    break;
                }
                case '/':
                {
                    Comment();
                    break;
                }
                case ':':
                {
                    m_Token.Sign = Reserved.Colon;
                    m_Token.Location = m_Content.Location;
                    break;
                }
                case ';':
                {
                    m_Token.Sign = Reserved.Semicolon;
                    m_Token.Location = m_Content.Location;
                    break;
                }
                case '{':
                {
                    m_Token.Sign = Reserved.Brace_L;
                    m_Token.Location = m_Content.Location;
                    break;
                }
                case '}':
                {
                    m_Token.Sign = Reserved.Brace_R;
                    m_Token.Location = m_Content.Location;
                    break;
                }
                case '[':
                {
                    m_Token.Sign = Reserved.Bracket_L;
                    m_Token.Location = m_Content.Location;
                    break;
                }
                case ']':
                {
                    m_Token.Sign = Reserved.Bracket_R;
                    m_Token.Location = m_Content.Location;
                    break;
                }
                // A NUL character gives Reserved.None. Fault.UnexpectedMissing treats that sign as
                // the end of input rather than as a token.
                case '\0':
                {
                    m_Token.Sign = Reserved.None;
                    m_Token.Location = m_Content.Location;
                    break;
                }
                default:
                {
                    // A digit starts a number, and a letter, '_' or '$' starts a name. Whitespace
                    // starts an Empty run; any other character, for example '#', throws Unexpected
                    // at the current location.
                    if (Char.IsDigit(ch)) Number();
                    else if (IsNameOnset(ch)) Object();
                    else if (Char.IsWhiteSpace(ch)) Empty();
                    else throw Fault.Unexpected(ch, m_Content.Location);

                    break;
                }
            }
        }

        //得到加号的开始的数字。
        private void Plus()
        {
            // Moves past the '+' so that Number sees the first digit as the current character.
            // "+12" yields a Number token "12" with no sign kept.
            m_Content.GoforwardChar();
            Number();
        }

        //得到减号开始的数字。
        private void Minus()
        {
            // Moves past the '-' in the same way, so "-12" is first scanned as "12" and then
            // adjusted below.
            m_Content.GoforwardChar();
            Number();
            // Moves to the next Reserved value, so Reserved must list each negative number sign
            // right after its positive one; Value keeps the minus in front of the number.
            m_Token.Sign += 1;
            m_Token.Value = "-" + m_Token.Value;
        }

        //得到实数数字。
        private void Dot()
        {
            // A leading dot is read as if a zero came before it: ".5" becomes "0.5" and ".5e-3"
            // becomes "0.5E-3".
            ClearSzCache();
            m_Cache.Append('0');
            Decimals();
            // Decimals stops one character past the last digit. Stepping back leaves that
            // character for the next GetToken.
            m_Content.StepbackChar();

            m_Token.Sign = Reserved.Number;
            m_Token.Location = m_Content.Location;
            m_Token.Value = m_Cache.ToString();
        }

        //得到数字。
        private void Number()
        {
            ClearSzCache();
            // Re-reads the first digit from the current position and caches it before looking at
            // the second character.
            char ch = m_Content.GetCurrentChar();
            m_Cache.Append(ch);
            ch = m_Content.GoforwardChar();
            // An 'x' right after the first digit selects hexadecimal, but only when that digit is
            // '0'. "0x1F" continues as hex; "5x" throws at the 'x'.
            if (ch == 'x')
            {
                //这是 16 进制的数字。
                if (m_Cache[0] != '0') throw Fault.Unexpected(ch, m_Content.Location);
                Hexnumber();
                return;
            }
            while (Char.IsDigit(ch))
            {
                m_Cache.Append(ch);
                ch = m_Content.GoforwardChar();
            }
            // After the integer digits, an 'e' or 'E' starts an exponent and a '.' starts a
            // fraction, which may carry its own exponent. For example "12.5e+3" becomes "12.5E+3".
            if (ch == 'e' || ch == 'E')
            {
                Scientific();
            }
            else if (ch == '.')
            {
                Decimals();
            }
            // Every path above ends one character past the number, so that character is handed
            // back to the Content.
            m_Content.StepbackChar();

            m_Token.Sign = Reserved.Number;
            m_Token.Location = m_Content.Location;
            m_Token.Value = m_Cache.ToString();
        }

        //得到十六进制的数字。
        private void Hexnumber()
        {
            // At least one hex digit must follow the 'x'. "0xFF" yields a HexNumber token "0xFF",
            // while "0x" followed by a space throws at the space.
            m_Cache.Append('x');
            char ch = m_Content.GoforwardChar();
            if (!IsHexNumber(ch)) throw Fault.Unexpected(ch, m_Content.Location);
            while (IsHexNumber(ch))
            {
                m_Cache.Append(ch);
                ch = m_Content.GoforwardChar();
            }
            m_Content.StepbackChar();

            m_Token.Sign = Reserved.HexNumber;
            m_Token.Location = m_Content.Location;
            m_Token.Value = m_Cache.ToString();
        }

        //得到实数科学浮点数。
        private void Scientific()
        {
            // The exponent marker is always cached as 'E', and a sign is required. "1e+5" becomes
            // "1E+5", while "1e5" throws at the '5'.
            m_Cache.Append('E');
            char ch = m_Content.GoforwardChar();
            if (ch != '-' && ch != '+') throw Fault.Unexpected(ch, m_Content.Location);
            m_Cache.Append(ch);
            ch = m_Content.GoforwardChar();
            if (!Char.IsDigit(ch)) throw Fault.Unexpected(ch, m_Content.Location);
            while (Char.IsDigit(ch))
            {
                m_Cache.Append(ch);
                ch = m_Content.GoforwardChar();
            }
        }

        //得到实数浮点数。
        private void Decimals()
        {
            // This is called with the Content on the '.', so the next character must be a digit;
            // "1." followed by a space throws. It leaves the Content one past the fraction or
            // exponent, and the caller steps back.
            m_Cache.Append('.');
            char ch = m_Content.GoforwardChar();
            if (!Char.IsDigit(ch)) throw Fault.Unexpected(ch, m_Content.Location);
            while (Char.IsDigit(ch))
            {
                m_Cache.Append(ch);
                ch = m_Content.GoforwardChar();
            }
            if (ch == 'e' || ch == 'E') Scientific();
        }

        //得到字符串。
        private void String()
        {
            ClearSzCache();
            // The opening quote decides which quote closes the string, so the other kind of quote
            // can appear unescaped inside: 'a"b' yields a"b.
            char start = m_Content.GetCurrentChar();
            char lastch = m_Content.GoforwardChar();
            while (!m_Content.EOF)
            {
                // A backslash passes the next character through GetEscapes, so an escaped quote
                // never ends the string: "a\"b" yields a"b.
                if (lastch == '\\')
                {
                    lastch = m_Content.GoforwardChar();
                    m_Cache.Append(GetEscapes(lastch));
                }
                else
                {
                    // A raw line break inside quotes is an error, reported at LastEndLine. A line
                    // break can only appear in a string as the escape \n.
                    if (lastch == '\n') throw Fault.Missing(start, m_Content.LastEndLine);
                    // The closing quote stays consumed and is not stepped back, because it belongs
                    // to this token.
                    if (lastch == start)
                    {
                        m_Token.Location = m_Content.Location;
                        m_Token.Sign = Reserved.String;
                        m_Token.Value = m_Cache.ToString();
                        return;
                    }
                    m_Cache.Append(lastch);
                }
                lastch = m_Content.GoforwardChar();
            }
            // Reaching EOF before the closing quote reports the opening quote character as
            // missing.
            throw Fault.Missing(start, m_Content.Location);
        }

        //得到对象。
        private void Object()
        {
            ClearSzCache();
            char ch = m_Content.GetCurrentChar();
            // A name runs over letters, digits, '_' and '$'. GetToken has already checked that the
            // first character can start a name.
            while (IsIdentifier(ch))
            {
                m_Cache.Append(ch);
                ch = m_Content.GoforwardChar();
            }
            m_Token.Value = m_Cache.ToString();
            m_Content.StepbackChar();

            // Only the exact lower-case words null, true and false become keywords. "True" or
            // "nullable" stay Reserved.Object.
            if (m_Token.Value == "null")
            {
                m_Token.Sign = Reserved.Null;
            }
            else if (m_Token.Value == "true")
            {
                m_Token.Sign = Reserved.True;
            }
            else if (m_Token.Value == "false")
            {
                m_Token.Sign = Reserved.False;
            }
            else
            {
                m_Token.Sign = Reserved.Object;
            }
            m_Token.Location = m_Content.Location;
        }

        //得到空白。
        private void Empty()
        {
            // Advances until it reaches a non-whitespace character or EOF. The loop body is empty
            // because the condition itself consumes the characters.
            do { } while (!(m_Content.EOF || !Char.IsWhiteSpace(m_Content.GoforwardChar())));
            // Steps back over the first non-whitespace character so that the next GetToken reads
            // it again.
            m_Content.StepbackChar();

            m_Token.Sign = Reserved.Empty;
            m_Token.Location = m_Content.Location;
        }

        //得到注释。
        private void Comment()
        {
            // The character after the '/' picks the form: '*' opens a block comment, '/' opens a
            // line comment, and anything else throws.
            char ch = m_Content.GoforwardChar();
            if (ch == '*')
            {
                //注释后的下一个。
                ch = m_Content.GoforwardChar();

                char last = ch;
                while (!m_Content.EOF)
                {
                    last = ch;
                    ch = m_Content.GoforwardChar();
                    if (last == '*' && ch == '/')
                    {
                        m_Token.Sign = Reserved.Comment;
                        m_Token.Location = m_Content.Location;
                        return;
                    }
                }
                throw Fault.Missing("*/", m_Content.Location);
            }
            else if (ch == '/')
            {
                // A line comment consumes characters up to and including the '\n'.
                while (!m_Content.EOF)
                {
                    ch = m_Content.GoforwardChar();
                    if (ch == '\n') break;
                }

                //到达结尾时退回一个字符。
                if (ch != '\n') m_Content.StepbackChar();
            }
            else throw Fault.Unexpected(ch, m_Content.Location);

            m_Token.Sign = Reserved.Comment;
            m_Token.Location = m_Content.Location;
        }

        //标识符的开头。
        private bool IsNameOnset(char ch)
        {
            // Char.IsLetter accepts any Unicode letter, so names here allow more than the
            // ASCII-only pattern in AliasAttribute.
            return ch == '_' || ch == '$' || Char.IsLetter(ch);
        }

        //十六进制。
        private bool IsHexNumber(char ch)
        {
            return (Char.IsDigit(ch) || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F'));
        }

        //标识符。
        private bool IsIdentifier(char ch)
        {
            return IsNameOnset(ch) || Char.IsDigit(ch);
        }

        //转义符。
        private char GetEscapes(char ch)
        {
            // Maps the character after a backslash to the character it stands for. Any other
            // character, such as 'u' or 'x', throws Unexpected with the two-character sequence.
            switch (ch)
            {
                case '\\': return '\\';
                case '\'': return '\'';
                case '"': return '"';
                case '0': return '\0';
                case 'a': return '\a';
                case 'b': return '\b';
                case 'f': return '\f';
                case 'n': return '\n';
                case 'r': return '\r';
                case 't': return '\t';
                case 'v': return '\v';
                default: throw Fault.Unexpected("\\" + ch, m_Content.Location);
            }
        }

        //清除缓存。
        private void ClearSzCache()
        {
            // The builder is created on first use. Later calls empty it and reuse it. Hexnumber,
            // Scientific and Decimals append without clearing and rely on Number or Dot having
            // called this first.
            if (m_Cache == null)
            {
                m_Cache = new StringBuilder();
            }
            else
            {
                m_Cache.Remove(0, m_Cache.Length);
            }
        }
    }
}
