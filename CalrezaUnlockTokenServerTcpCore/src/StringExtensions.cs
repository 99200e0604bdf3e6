using System.Text;

namespace Calreza.UnlockTokenServer.TcpCore
{
    /// <summary>
    /// 字符串编码设置
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// 未指定编码时读写字符串所用的编码
        /// </summary>
        public static Encoding DefaultEncoding
        {
            // Encoding.UTF8 adds no byte-order mark through GetBytes, so only the text's bytes are
            // written.
            get { return Encoding.UTF8; }
        }
    }
}
