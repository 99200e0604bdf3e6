using System.Reflection;

namespace Solbedex.Serialization.Reflections
{
    /// <summary>
    /// 表示字段访问器与构造函数调用器的生成器。
    /// </summary>
    public interface IFieldAccessBuilder
    {
        /// <summary>
        /// 生成字段的访问器。
        /// </summary>
        /// <param name="field">字段信息。</param>
        /// <returns>访问器。</returns>
        IField Build(FieldInfo field);
        /// <summary>
        /// 生成构造函数的调用器。
        /// </summary>
        /// <param name="ctor">无参构造函数。</param>
        /// <returns>调用器。</returns>
        IConstructor Build(ConstructorInfo ctor);
    }
}
