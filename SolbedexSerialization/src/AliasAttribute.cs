/*
 * Attribute that gives a class, struct or field another name. Alias keeps the name exactly as
 * given, and Value yields the name for output, wrapped in single quotes when it is not a plain
 * identifier.
 */
using System;
using System.Text.RegularExpressions;

namespace Solbedex.Serialization
{
    /// <summary>
    /// 名称属性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Struct, AllowMultiple = false)]
    public sealed class AliasAttribute : Attribute
    {
        private string m_Alias;
        private string m_Value;

        public string Alias => m_Alias;

        public string Value => (m_Value == null) ? m_Alias : m_Value;

        /// <summary>
        /// 使用指定的名称初始化 <see cref="AliasAttribute"/> 类的新实例。
        /// </summary>
        /// <param name="alias">其他名称。</param>
        public AliasAttribute(string alias)
        {
            if (alias == null) throw new ArgumentNullException(nameof(alias));

            m_Alias = alias;
            // The pattern accepts an ASCII letter, '_' or '$' followed by those or digits.
            // "userId" passes and Value stays userId; "user-id" fails and Value becomes 'user-id'.
            if (!Regex.IsMatch(alias, @"^[_\$a-zA-Z][_\$\da-zA-Z]*$"))
            {
                m_Value = "'" + m_Alias + "'";
            }
        }
    }
}
