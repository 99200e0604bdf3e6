using System.Diagnostics;

namespace BLLCommon
{
    /// <summary>
    /// 进程操作
    /// </summary>
    public class ProcessFunction
    {
        /// <summary>
        /// 获取客户端进程
        /// </summary>
        /// <returns></returns>
        public static System.Diagnostics.Process GetXapClient()
        {
            Process retPro = null;
            // Kept so the running instance is excluded from the match below.
            System.Diagnostics.Process Self = System.Diagnostics.Process.GetCurrentProcess();

            string clientName = "CalrezaClientner";
            string InternalName = "Calreza.exe";
            System.Diagnostics.Process[] mproc = System.Diagnostics.Process.GetProcessesByName(clientName);
            System.Diagnostics.FileVersionInfo ver;
            foreach (System.Diagnostics.Process p in mproc)
            {
                // MainModule throws for processes of another bitness or under access limits; such
                // a process is skipped.
                try
                {
                    ver = p.MainModule.FileVersionInfo;
                }
                catch
                {
                    continue;
                }
                // A same-named process counts only if its description, product name and internal
                // name all match too.
                if (ver.FileDescription == clientName && ver.ProductName == clientName && ver.InternalName == InternalName && p.Id != Self.Id)
                {
                    retPro = p;
                    break;
                }

            }
            return retPro;
        }

        /// <summary>
        /// 关闭ZuneLauncher进程
        /// </summary>
        /// <returns>关闭失败返回失败信息</returns>
        public static string Kill_ZuneLauncher()
        {
            // Always returned as null; a failed Kill throws instead of being reported here.
            string retstr = null;
            //关闭运行中的Zunelauncher
            Process[] processes = Process.GetProcessesByName("Zunelauncher");
            foreach (Process process in processes)
            {
                process.Kill();
            }
            return retstr;
        }

        /// <summary>
        /// 关闭Zune进程
        /// </summary>
        /// <returns>返回：true代表Zune在运行中，false代表Zune没有运行</returns>
        public static bool Kill_Zune()
        {
            bool retstate = false;
            Process[] processes = Process.GetProcessesByName("Zune");

            foreach (Process process in processes)
            {
                // True as soon as any Zune process exists, whether or not closing it succeeded.
                retstate = true;
                try
                {
                    // A graceful close is tried first; Kill runs when CloseMainWindow throws or
                    // finds no main window to close.
                    if (!process.CloseMainWindow())
                        process.Kill();
                }
                catch 
                {
                    process.Kill();
                }
            }
            return retstate;
        }
    }
}
