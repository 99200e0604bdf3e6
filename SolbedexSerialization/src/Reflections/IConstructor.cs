namespace Solbedex.Serialization.Reflections
{
    /// <summary>
    /// 表示一个无参构造函数的调用器。
    /// </summary>
    public interface IConstructor
    {
        /// <summary>
        /// 创建类型的新实例。
        /// </summary>
        /// <returns>新实例。</returns>
        object New();
    }
}
