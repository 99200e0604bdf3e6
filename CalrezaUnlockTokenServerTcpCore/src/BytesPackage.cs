namespace Calreza.UnlockTokenServer.TcpCore
{
    /// <summary>
    /// 数据包：调用方自己的消息，由派生类编码为字节数组
    /// </summary>
    public abstract class BytesPackage
    {
        /// <summary>
        /// 把数据包编码为字节数组
        /// </summary>
        /// <returns>数据包的全部字节</returns>
        public abstract byte[] Encode();
    }
}
