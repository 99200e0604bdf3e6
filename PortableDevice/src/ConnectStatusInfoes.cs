/*
 * Holds the display text for each status code as string constants whose names match those in
 * ConnectStatusCodes. A code and its message are paired only through that shared name in
 * ConnectStatusTranslator.
 */
namespace PortableDevice
{
    /// <summary>
    /// 连接状态所对应的信息表
    /// </summary>
    public class ConnectStatusInfoes
    {
        public const string Ox00000000 = "没有找到设备。";

        public const string Ox00000001 = "已经连接(无需重新连接)";

        public const string Ox00000002 = "直接连接成功";

        public const string Ox00000003 = "启动WPConnect后,连接成功";

        /// <summary>
        /// Neither this class nor ConnectStatusCodes has an entry for 4, so that value gets the
        /// translator's unknown-code text.
        /// </summary>
        public const string Ox00000005 = "执行WPConnectXX.exe文件出错。";

        public const string Ox00000006 = "执行了DisConnect()";

        public const string Ox00000007 = "不支持的版本";

        public const string Ox8973180E = "没有安装Zune应用软件";

        public const string Ox8973180F = "Zune的版本不正确";

        public const string Ox89731810 = "错误的设备配置。";

        public const string Ox89731811 = "请先启动zune工具成功连接您的手机后，再点击下方按钮重新连接到爱应用PC版";

        public const string Ox89731812 = "您的手机在连接过程中开了小差，请关闭Zune程序后点击重新连接按钮重试";

        public const string Ox89731813 = "无法启动应用程序。请确定此手机已经注册并解锁。";

        public const string Ox89740005 = "手机没有注册或解锁";

        public const string Ox89740006 = "请点亮您手机屏幕，并打开屏保后重试";

    }
}
