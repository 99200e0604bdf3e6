using System;
using System.Collections.Generic;

namespace Solbedex.Serialization.Reflections
{
    /// <summary>
    /// 表示所有类型的成员缓存的集合。
    /// </summary>
    public sealed class GlobalTypeCache
    {
        /// <summary>
        /// 类型到缓存的映射。
        /// </summary>
        private readonly Dictionary<Type, TypeMemberCache>
            m_Caches = new Dictionary<Type, TypeMemberCache>();

        private GlobalTypeCache() { }

        /// <summary>
        /// 唯一的实例。
        /// </summary>
        public static GlobalTypeCache Instance { get; } = new GlobalTypeCache();

        /// <summary>
        /// 确定类型是否已有缓存。
        /// </summary>
        /// <param name="type">类型。</param>
        /// <returns>已有为 <c>True</c>。</returns>
        public bool IsExistsType(Type type)
        {
            lock (m_Caches)
            {
                return m_Caches.ContainsKey(type);
            }
        }

        /// <summary>
        /// 得到类型的缓存。
        /// </summary>
        /// <param name="type">类型。</param>
        /// <returns>缓存，没有则为 null。</returns>
        public TypeMemberCache GetTypeCache(Type type)
        {
            lock (m_Caches)
            {
                TypeMemberCache cache;
                m_Caches.TryGetValue(type, out cache);
                return cache;
            }
        }

        /// <summary>
        /// 添加缓存；类型已有缓存时保留已有的。
        /// </summary>
        /// <param name="cache">缓存。</param>
        public void AddTypeCache(TypeMemberCache cache)
        {
            lock (m_Caches)
            {
                // A cache built for a type already present is left empty by TypeMemberCache.Build,
                // and a cache that registered itself while building is handed in a second time, so
                // the first one stays.
                if (!m_Caches.ContainsKey(cache.Type))
                    m_Caches.Add(cache.Type, cache);
            }
        }

        /// <summary>
        /// 为类型建立并添加缓存。
        /// </summary>
        /// <param name="type">类型。</param>
        public void RegisterType(Type type)
        {
            // A type without fields is not added by its own build, so it is added here.
            AddTypeCache(new TypeMemberCache(type));
        }
    }
}
