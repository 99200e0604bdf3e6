namespace Solbedex.Serialization.Document
{
    /// <summary>
    /// 表示解析得到的文档格式。
    /// </summary>
    public enum DocumentFormat
    {
        /// <summary>
        /// 空文档。
        /// </summary>
        None,
        /// <summary>
        /// 根为 JSON 对象。
        /// </summary>
        Json,
        /// <summary>
        /// 根为数组。
        /// </summary>
        Array,
    }
}
