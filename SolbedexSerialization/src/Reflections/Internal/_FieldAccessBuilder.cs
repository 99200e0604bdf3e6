/*
 * Creates the reflection wrappers: a _Field for a field, with its AliasAttribute looked up, or a
 * _Constructor for a constructor.
 */
using System.Reflection;

namespace Solbedex.Serialization.Reflections.Internal
{
    /// <summary>
    /// 定义变量的访问生成器。
    /// </summary>
    internal class _FieldAccessBuilder : IFieldAccessBuilder
    {
        public IField Build(FieldInfo field)
        {
            return new _Field(field, GetAlias(field));
        }

        public IConstructor Build(ConstructorInfo ctor)
        {
            return new _Constructor(ctor);
        }

        //得到字段的名称属性。
        private AliasAttribute GetAlias(FieldInfo field)
        {
            object[] os = field.GetCustomAttributes(TypeAssert.TypeOfAliasAttribute, true);
            if (os.Length > 0)
            {
                // The attribute allows only one use, so normally at most one entry comes back. The
                // last entry is taken, and when there is none, null leaves _Field using the field
                // name.
                return os[os.Length - 1] as AliasAttribute;
            }
            return null;
        }
    }
}
