using System;

namespace Solbedex.Serialization.Reflections
{
    /// <summary>
    /// 表示一个字段的访问器。
    /// </summary>
    public interface IField
    {
        /// <summary>
        /// 字段的名称。
        /// </summary>
        string Name { get; }
        /// <summary>
        /// 字段的类型。
        /// </summary>
        Type Type { get; }
        /// <summary>
        /// 字段的别名属性，没有则为 null。
        /// </summary>
        AliasAttribute Alias { get; }

        /// <summary>
        /// 设置对象的字段值。
        /// </summary>
        /// <param name="obj">对象。</param>
        /// <param name="value">值。</param>
        void DoSet(object obj, object value);
        /// <summary>
        /// 获取对象的字段值。
        /// </summary>
        /// <param name="obj">对象。</param>
        /// <returns>值。</returns>
        object DoGet(object obj);
    }
}
