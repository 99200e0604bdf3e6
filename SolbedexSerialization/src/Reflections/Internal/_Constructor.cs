/*
 * Wraps a ConstructorInfo so that New creates an instance by calling it with no arguments. On
 * failure it rethrows the innermost exception, so the constructor's own exception surfaces instead
 * of the reflection wrapper around it.
 */
using System;
using System.Reflection;

namespace Solbedex.Serialization.Reflections.Internal
{
    /// <summary>
    /// 定义构造函数的新实例化。
    /// </summary>
    internal class _Constructor : IConstructor
    {
        //构造函数。
        private ConstructorInfo m_Constructor;

        /// <summary>
        /// 使用指定的构造函数初始化 <see cref="_Constructor"/> 类的新实例。
        /// </summary>
        /// <param name="ctor">构造函数。</param>
        public _Constructor(ConstructorInfo ctor)
        {
            m_Constructor = ctor;
        }

        public object New()
        {
            try
            {
                return m_Constructor.Invoke(new object[0]);
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                throw ex;
            }
        }
    }
}
