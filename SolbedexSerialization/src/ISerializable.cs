namespace Solbedex.Serialization
{
    /// <summary>
    /// 表示可序列化的对象（<see cref="Objects.Json"/> 与 <see cref="Objects.Varray"/>）。
    /// </summary>
    public interface ISerializable
    {
    }
}
