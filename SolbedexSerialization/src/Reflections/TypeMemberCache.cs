/*
 * Holds, for one type, an accessor for its public parameterless constructor and accessors for its
 * instance fields, keyed by the hash code of each field's key as GetKey forms it. Building a cache
 * registers it in GlobalTypeCache. It also creates and registers caches for field types that are
 * neither base types nor already cached, so one construction can fill caches for a whole graph of
 * types. Base types and arrays get no field table and no constructor; for arrays the element type
 * is cached instead. Transfer looks fields up by key when filling objects and enumerates them when
 * writing.
 */
using Solbedex.Serialization.Reflections.Internal;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Solbedex.Serialization.Reflections
{
    /// <summary>
    /// 表示特定类型的成员缓存的功能和行为。
    /// </summary>
    public sealed class TypeMemberCache : IEnumerable<IField>
    {
        /// <summary>
        /// 辅助构建的对象。
        /// </summary>
        private static IFieldAccessBuilder
            s_Builder;
        /// <summary>
        /// 类型的引用。
        /// </summary>
        private Type
            m_Type;
        /// <summary>
        /// 成员访问器集合。
        /// </summary>
        private IDictionary<int, IField>
            m_Accesses;
        /// <summary>
        /// 构造函数的引用。
        /// </summary>
        private IConstructor
            m_Constructor;

        /// <summary>
        /// 初始化一个 <see cref="TypeMemberCache"/> 对象。
        /// </summary>
        /// <param name="type">此缓存存储的类型。</param>
        internal TypeMemberCache(Type type)
        {
            if (null == type)
                throw new ArgumentNullException(nameof(type));
            m_Type = type;
            // Base types and arrays return here with m_Accesses and m_Constructor left null, so
            // GetFieldAccess, enumeration and CreateInstance are for other types only.
            if (IsBasalType(type))
                return;
            m_Accesses = new Dictionary<int, IField>();
            Build();
        }

        #region Property

        /// <summary>
        /// 辅助构建的访问器。
        /// </summary>
        public IFieldAccessBuilder Builder
        {
            get
            {
                // One builder is shared by every cache and is created on first use. Replacing it
                // through any instance affects all caches built afterwards, but not accessors that
                // already exist.
                if (null == s_Builder)
                    s_Builder = new _FieldAccessBuilder();
                return s_Builder;
            }
            set
            {
                if (null == value)
                    throw new NotSupportedException("无法 _Builder 指向 null。");
                s_Builder = value;
            }
        }
        /// <summary>
        /// 此缓存承载的类型的引用。
        /// </summary>
        public Type Type => m_Type;
        /// <summary>
        /// 使用指定的名称索引查询字段构造器。
        /// </summary>
        /// <param name="name">字段名。</param>
        public IField this[string name] => GetFieldAccess(name);

        #endregion

        /// <summary>
        /// 使用指定的字段名，并得到字段构造器的 <see cref="IField"/> 对象或 null。
        /// </summary>
        /// <param name="name">字段名。</param>
        /// <returns>返回 <see cref="IField"/> 对象或者 null。</returns>
        public IField GetFieldAccess(string name)
        {
            if (null == name)
                return null;
            // Lookup uses the key's hash code, matching how BuildFldAccess stores entries. An
            // unknown name gives null rather than throwing.
            int pos = name.GetHashCode();
            if (!m_Accesses.ContainsKey(pos))
                return null;
            return m_Accesses[pos];
        }

        /// <summary>
        /// 调用构造函数构造一个类型的实例。
        /// </summary>
        /// <returns>类型的实例。</returns>
        public object CreateInstance() => m_Constructor.New();

        /// <summary>
        /// 构造字段构造组件。
        /// </summary>
        private void Build()
        {
            // If the global cache already holds this type, this instance keeps no accessors and no
            // constructor, and the registered cache is the one in use.
            if (GlobalTypeCache.Instance.IsExistsType(m_Type))
                return;
            // The constructor is resolved first, so a type without a public parameterless
            // constructor throws ReflectionException even when it has no fields.
            BuildCtorAccess();
            var ary = m_Type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            // A type with no instance fields is not added to the global cache.
            if (ary.Length == 0)
                return;
            // The cache is registered before its fields are built. A field of the same type, as in
            // class Node { Node next; }, then finds it through IsExistsType in BuildFldAccess and
            // does not build another cache, which would recurse.
            GlobalTypeCache.Instance.AddTypeCache(this);
            foreach (var field in ary)
            {
                // Constants, fields of abstract type and fields declared by list or dictionary
                // types are left out, so they are never written or matched by key.
                if (field.IsLiteral)
                    continue;
                if (field.FieldType.IsAbstract)
                    continue;
                if (TypeAssert.TypeOfIList.IsAssignableFrom(field.DeclaringType))
                    continue;
                if (TypeAssert.TypeOfIDictionary.IsAssignableFrom(field.DeclaringType))
                    continue;
                BuildFldAccess(field);
            }
        }

        /// <summary>
        /// 构建构造方法构造器。
        /// </summary>
        private void BuildCtorAccess()
        {
            if (null != m_Constructor)
                return;
            var ctor = m_Type.GetConstructor(TypeAssert.EmptyTypeArray);
            if (null == ctor)
                throw new ReflectionException("无法找到类型 “{0}” 的公共无参构造函数。", new object[] { m_Type.FullName });
            m_Constructor = Builder.Build(ctor);
        }

        /// <summary>
        /// 使用指定的 <see cref="FieldInfo"/> 对象创建字段访问器。
        /// </summary>
        /// <param name="field">字段信息的引用。</param>
        private void BuildFldAccess(FieldInfo field)
        {
            var fldAccess = Builder.Build(field);
            if (null == fldAccess)
                throw new ReflectionException("无法构建字段 “{0}” 的访问器，位于类型 “{1}” 中。", new object[] { field.Name, m_Type.FullName });
            // Field types are cached right away, depth first, unless they are base types or
            // already known.
            if (!GlobalTypeCache.Instance.IsExistsType(field.FieldType))
                if (!TypeAssert.IsBaseType(field.FieldType))
                    GlobalTypeCache.Instance.AddTypeCache(new TypeMemberCache(field.FieldType));
            string key = GetKey(fldAccess);
            var index = key.GetHashCode();
            // Two fields with the same key, for example an alias equal to another field's name,
            // throw instead of one replacing the other.
            if (m_Accesses.ContainsKey(index))
                throw new ReflectionException("字段 “{0}” 已经存在，或者别名已经存在。", new object[] { fldAccess.Name });
            m_Accesses.Add(index, fldAccess);
        }

        /// <summary>
        /// 判断当前缓存器对应的对象是否符合基础类型。
        /// </summary>
        /// <param name="type">对象的类型。</param>
        private bool IsBasalType(Type type)
        {
            // For an array, the element type is cached unless it is a base type or already known,
            // and the array itself counts as basal.
            if (type.IsArray)
            {
                var elment = type.GetElementType();
                if (GlobalTypeCache.Instance.IsExistsType(elment))
                    return true;
                if (TypeAssert.IsBaseType(elment))
                    return true;
                GlobalTypeCache.Instance.AddTypeCache(new TypeMemberCache(elment));
                return true;
            }
            else if (TypeAssert.IsBaseType(type))
                return true;
            return false;
        }

        /// <summary>
        /// 取得成员在 <see cref="Objects.Json"/> 中的键。
        /// </summary>
        /// <param name="field">类型成员对象的引用。</param>
        internal static string GetKey(IField field)
        {
            if (null != field.Alias)
                return field.Alias.Alias;
            // A name starting with '<', such as '<Count>k__BackingField', yields the text between
            // '<' and the first '>', here 'Count'.
            if (field.Name[0] == '<')
                return field.Name.Substring(1, field.Name.IndexOf('>') - 1);
            return field.Name;
        }

        #region IEnumerable

        /// <summary>
        /// Yields the stored accessors in the order the Dictionary returns its values, which is not
        /// specified, so Json written from a cache has no fixed property order.
        /// </summary>
        public IEnumerator<IField> GetEnumerator() => m_Accesses.Values.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => m_Accesses.Values.GetEnumerator();

        #endregion
    }
}
