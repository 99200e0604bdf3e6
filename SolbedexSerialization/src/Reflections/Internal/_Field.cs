/*
 * Gives reflective read and write access to one field, together with the AliasAttribute found on
 * it. DoSet and DoGet call FieldInfo.SetValue and GetValue and, on any failure, rethrow the
 * innermost exception. The hash code follows the alias name when there is one and the field name
 * otherwise.
 */
using System;
using System.Reflection;

namespace Solbedex.Serialization.Reflections.Internal
{
    /// <summary>
    /// 定义字段的访问权限。
    /// </summary>
    internal struct _Field : IField
    {
        /// <summary>
        /// 得到一个对象。该对象表示此属性的名称。
        /// </summary>
        public string Name => m_Field.Name;

        /// <summary>
        /// 得到一个对象。该对象表示此属性的类型。
        /// </summary>
        public Type Type => m_Field.FieldType;

        /// <summary>
        /// 获取别名属性的对象。
        /// </summary>
        public AliasAttribute Alias => m_Alias;

        private FieldInfo m_Field;
        private AliasAttribute m_Alias;

        /// <summary>
        /// 使用指定的字段初始化 <see cref="_Field"/> 类的新实例。
        /// </summary>
        /// <param name="field">字段。</param>
        public _Field(FieldInfo field, AliasAttribute alias)
        {
            m_Field = field;
            m_Alias = alias;
        }

        //设置一个字段。
        public void DoSet(object obj, object value)
        {
            try
            {
                m_Field.SetValue(obj, value);
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                throw ex;
            }
        }

        //获取一个字段。
        public object DoGet(object obj)
        {
            try
            {
                return m_Field.GetValue(obj);
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                throw ex;
            }
        }

        //获取此实例的哈希代码。
        public override int GetHashCode()
        {
            // A field named userId with [Alias("user-id")] hashes as "user-id", using the raw
            // Alias rather than the quoted Value.
            return (Alias == null) ? Name.GetHashCode() : Alias.Alias.GetHashCode();
        }
    }
}
