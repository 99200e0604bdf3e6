/*
 * Answers yes-or-no questions about this machine: whether Zune, .NET Framework 4 or 4.5, the
 * Windows Phone 7.1 and 8 SDKs and the Windows 8 SDK are present, and which Windows release is
 * running. Most install checks build a path under HKEY_LOCAL_MACHINE, add Wow6432Node on a 64-bit
 * system, open it, and test for the key, a value, or a file that a value names. The Zune check
 * instead passes a registry-view option to the inherited RegFunction.OpenSubKey helper. The OS
 * properties compare the major and minor numbers of Environment.OSVersion. The members share no
 * state and can be called in any order.
 */
using System;
using Microsoft.Win32;
using System.IO;


namespace BLLCommon
{    
    /// <summary>
    /// 环境检测
    /// </summary>
    public class EnvironmentalMonitor:RegFunction
    {
        /// <summary>
        /// 检查是否安装Zune
        /// </summary>
        /// <returns></returns>
        public static bool CheckZune()
        {
            #region 检查注册表是否安装Zune
            // Stays false unless the registry key or the fallback executable is found; an
            // exception from the registry step is traced and leaves it false.
            bool blRet = false;
            string KeyPath = "SOFTWARE\\Classes\\ZuneMobilePlaylistFile.Document.1";
            try
            {
                // A 64-bit system asks for the 64-bit registry view and any other system for the
                // 32-bit view, so the None start value is always replaced.
                eRegWow64Options regWow6432Key = eRegWow64Options.None;
                if (Environment.Is64BitOperatingSystem)
                    regWow6432Key = eRegWow64Options.KEY_WOW64_64KEY;
                else
                    regWow6432Key = eRegWow64Options.KEY_WOW64_32KEY;

                // RegFunction.OpenSubKey opens the key on the LocalMachine hive and reports
                // success as a bool; the file check below runs only when it returns false.
                blRet=RegFunction.OpenSubKey(Microsoft.Win32.Registry.LocalMachine, KeyPath, false, regWow6432Key);
                if (!blRet)
                {
                    // Fallback when the registry key is not found: a fixed path under C:\Program
                    // Files, tested only for existence.
                    string strZunePath = @"C:\Program Files\Zune\Zune.exe";
                    if (File.Exists(strZunePath))
                        blRet = true;
                }
            }
            catch (Exception ex)
            {
                // The exception is written to Trace with the current time in front, and the method
                // returns normally.
                System.Diagnostics.Trace.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString(), ex.ToString()));
            }
            return blRet;
            #endregion

        }

        /// <summary>
        /// 检查电脑是否安装了.NET Framework 4.0
        /// </summary>
        /// <returns></returns>
        public static bool CheckNetFramwork4()
        {
            #region 检查注册表是否安装DotNet4
            // On a 64-bit system the first path tried is SOFTWARE\Wow6432Node\Microsoft\NET
            // Framework Setup\NDP\v4.0.30319\Full, so the 32-bit view is written into the path
            // itself.
            string tempStr = @"SOFTWARE\";
            if (Environment.Is64BitOperatingSystem)
            {
                tempStr = tempStr + @"Wow6432Node\";
            }
            tempStr = tempStr + @"Microsoft\NET Framework Setup\NDP\v4.0.30319";
            string key = tempStr;
            key += @"\Full";
            // The Full key is tried first and the Client key only when Full is absent, so a
            // machine with just the Client profile can still pass.
            RegistryKey check_NET = Registry.LocalMachine.OpenSubKey(key);
            if (check_NET == null)
            {
                key = tempStr;
                key += @"\Client";
                check_NET = Registry.LocalMachine.OpenSubKey(key);
            }
            if (check_NET != null)
            {
                object obj = check_NET.GetValue("InstallPath");
                // The key is closed right after the value is read, so every return below leaves it
                // closed.
                check_NET.Close();
                if (obj == null)
                    return false;
                string strPath = Convert.ToString(obj);
                // True only when File.Exists holds for the InstallPath text; a missing value, or a
                // path with no file at it, gives false.
                if (File.Exists(strPath))
                    return true;
            }
            return false;
            #endregion
        }

        /// <summary>
        /// 检查电脑是否安装了.NET Framework 4.5
        /// </summary>
        /// <returns></returns>
        public static bool CheckNetFramwork45()
        {
            #region 检查注册表是否安装DotNet4
            string tempStr = @"SOFTWARE\";
            if (Environment.Is64BitOperatingSystem)
            {
                tempStr = tempStr + @"Wow6432Node\";
            }
            // Uses the same Full-then-Client lookup as CheckNetFramwork4, but under the v4 key,
            // and judges the result by its Version value instead of a path.
            tempStr = tempStr + @"Microsoft\NET Framework Setup\NDP\v4";
            string key = tempStr;
            key += @"\Full";
            RegistryKey check_NET = Registry.LocalMachine.OpenSubKey(key);
            if (check_NET == null)
            {
                key = tempStr;
                key += @"\Client";
                check_NET = Registry.LocalMachine.OpenSubKey(key);
            }
            if (check_NET != null)
            {
                // Version is a dotted string whose second part must be 5 or more, so "4.5.50709"
                // and the 4.6 to 4.8 that replace 4.5 pass, and "4.0.30319" does not.
                object obj = check_NET.GetValue("Version");
                check_NET.Close();
                if (obj == null)
                    return false;
                string version = Convert.ToString(obj);
                string[] versionstr = version.Split('.');
                // No try block surrounds this method, so an exception from versionstr[1] or
                // Convert.ToInt32 reaches the caller. This happens when Version has no dot or its
                // second part is not a number.
                if (Convert.ToInt32(versionstr[1]) >= 5)
                {
                    return true;
                }
            }
            return false;
            #endregion
        }

        /// <summary>
        /// 检查电脑是否安装了Windows Phone 8 SDK
        /// </summary>
        /// <returns></returns>
        public static bool CheckWp8Sdk()
        {
            string tempStr = @"SOFTWARE\";
            if (Environment.Is64BitOperatingSystem)
            {
                tempStr = tempStr + @"Wow6432Node\";
            }
            tempStr = tempStr + @"Microsoft\Microsoft SDKs\Windows Phone\v8.0\";
            tempStr = tempStr + @"Base Assemblies\Microsoft.Phone";

            // Only the presence of the Base Assemblies\Microsoft.Phone key is tested; none of its
            // values are read.
            RegistryKey check_NET = Registry.LocalMachine.OpenSubKey(tempStr);
            if (check_NET != null)
            {
                check_NET.Close();
                return true;
            }
            return false;

        }

        /// <summary>
        /// 检查电脑是否安装了Windows Phone 8 SDK Image
        /// </summary>
        /// <returns></returns>
        public static bool CheckWp8SdkImage()
        {
            string tempStr = @"SOFTWARE\";
            if (Environment.Is64BitOperatingSystem)
            {
                tempStr = tempStr + @"Wow6432Node\";
            }
            tempStr = tempStr + @"Microsoft\Microsoft SDKs\Windows Phone\v8.0\";
            tempStr = tempStr + @"Base Assemblies\Microsoft.Phone";

            // True exactly when the key exists; the handle is closed before returning.
            RegistryKey check_NET = Registry.LocalMachine.OpenSubKey(tempStr);
            if (check_NET != null)
            {
                check_NET.Close();
                return true;
            }
            return false;

        }
        /// <summary>
        /// 检查电脑是否安装了Windows Phone OS 7.1 SDK
        /// </summary>
        /// <returns></returns>
        public static bool CheckWp7Sdk()
        {
            string tempStr = @"SOFTWARE\";
            if (Environment.Is64BitOperatingSystem)
            {
                tempStr = tempStr + @"Wow6432Node\";
            }
            // The phone SDK's key, as in CheckWp8Sdk; the three names below are values of it, and
            // any one of them present is enough.
            tempStr = tempStr + @"Microsoft\Microsoft SDKs\Windows Phone\v7.1\";

            string CPP_x86 = @"InstallationFolder";
            string CSharp_x86 = @"SDK Package File";
            string Cpp_x64 = @"SDK Package File (x64)";

            // OpenSubKey gives null when the key is missing. using accepts null, and the null test
            // comes before any GetValue call, so no call is made on a null key.
            using (RegistryKey check_NET = Registry.LocalMachine.OpenSubKey(tempStr))
            {
                // GetValue returns null for an absent value, so the || chain stops at the first
                // name that exists.
                if (check_NET != null && (check_NET.GetValue(CPP_x86) != null || check_NET.GetValue(CSharp_x86) != null || check_NET.GetValue(Cpp_x64) != null))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 检查电脑是否安装了Windows SDK
        /// </summary>
        /// <returns></returns>
        public static bool CheckFullSdk()
        {
            string tempStr = @"SOFTWARE\";
            if (Environment.Is64BitOperatingSystem)
            {
                tempStr = tempStr + @"Wow6432Node\";
            }
            tempStr = tempStr + @"Microsoft\Microsoft SDKs\Windows\v8.0\";

            // Both names are values of the v8.0 key; either one present is enough.
            string CPP_C = @"InstallationFolder";
            string CSharp_C = @"ProductVersion";

            using (RegistryKey check_NET = Registry.LocalMachine.OpenSubKey(tempStr))
            {
                // Follows the same rule as CheckWp7Sdk, on the Windows v8.0 SDK key: the key must
                // exist and hold at least one of the two values.
                if (check_NET != null && (check_NET.GetValue(CPP_C) != null || check_NET.GetValue(CSharp_C) != null))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断当前系统是不是XP系统
        /// </summary>
        public static bool IsWindowsXP
        {
            get
            {
                // Win32NT version 5.1 passes; 5.0, 5.2 and any non-NT platform fail.
                return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 1;
            }
        }

        /// <summary>
        /// 判断当前系统是不是Vista系统
        /// </summary>
        public static bool IsWindowsVista
        {
            get
            {
                // Only 6.0 passes; 6.1 and later belong to the properties below.
                return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0;
            }
        }

        /// <summary>
        /// 判断当前系统是不是Windows 7系统
        /// </summary>
        public static bool IsWindows7
        {
            get
            {
                // Only 6.1 passes.
                return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1;
            }
        }

        /// <summary>
        /// 判断当前系统是不是Windows 8系统
        /// </summary>
        public static bool IsWindows8
        {
            get
            {
                // Only 6.2 passes.
                return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 2;
            }
        }

        /// <summary>
        /// 判断当前系统是不是Windows 8.1系统
        /// </summary>
        public static bool IsWindows81
        {
            get
            {
                // Only 6.3 passes; each OS property tests a different major.minor pair, so at most
                // one of them is true.
                return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 3;
            }
        }
    }
}
