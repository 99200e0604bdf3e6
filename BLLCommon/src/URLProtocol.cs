using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace BLLCommon
{
    /// <summary>
    /// Xapcn协议
    /// </summary>
    public class URLProtocol
    {
        /// <summary>
        /// 创建Xapcn协议处理器
        /// </summary>
        public static void CreatHandleWeb()
        {
            string xapcnurl = @"CalrezaDistributer";
            try
            {
                using (RegistryKey TopKey = Registry.ClassesRoot.CreateSubKey(xapcnurl))
                {
                    TopKey.CreateSubKey("DefaultIcon");
                    // The empty "URL Protocol" value is what marks this class key as a link
                    // protocol handler for the shell.
                    TopKey.SetValue(@"URL Protocol", "");
                    RegistryKey ShellKey = TopKey.CreateSubKey(@"shell");
                    RegistryKey OpenKey = ShellKey.CreateSubKey(@"open");
                    RegistryKey CommandKey = OpenKey.CreateSubKey(@"command");
                    // The client in the program's own folder, not in the user-writable temp folder,
                    // where any program could put a file of that name.
                    string retpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "calrezaClient.exe");
                    // Command line is "<folder>\calrezaClient.exe" "%1"; the quotes keep paths and
                    // links with spaces as single arguments.
                    CommandKey.SetValue("", @"""" + retpath + @""" ""%1""");
                }
            }
            catch
            {
            }
        }

        private static string DecodeBase64(System.Text.Encoding Encoding, string encodedShareText)
        {
            string sResult = "";
            try
            {
                byte[] btResult = Convert.FromBase64String(encodedShareText);
                sResult = Encoding.GetString(btResult);
            }
            catch
            {
                // Input that is not valid Base64 is returned unchanged instead of failing.
                sResult = encodedShareText;
            }
            return sResult;
        }

        /// <summary>
        /// Xapcn协议判断，并返回分享目录
        /// </summary>
        /// <param name="weburl">Xapcn地址</param>
        /// <returns></returns>
        public static string DecodeWebUrl(string weburl)
        {
            string retstr = null;
            weburl = weburl.Trim();
            int sl = weburl.IndexOf(@"xapcndist{", 0);
            if (-1 != sl)
            {
                weburl = weburl.Substring(sl);
                int sj = weburl.IndexOf('}');
                if (sj != -1)
                {
                    // Skips the 10 characters "xapcndist{", so only the text inside the braces is
                    // decoded.
                    retstr = weburl.Substring(10, sj - 10);
                    retstr = DecodeBase64(System.Text.Encoding.UTF8, retstr);
                }
            }
            return retstr;
        }
    }
}
