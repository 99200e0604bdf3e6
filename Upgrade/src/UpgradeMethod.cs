/*
 * Helpers for the upgrader: killing client processes, stopping a named service, copying directory
 * trees, and finding the install path. The install path is read from the uninstall registry entry
 * under HKLM\SOFTWARE, which sits under Wow6432Node when WMI reports a 64-bit address width.
 */
using System;
using System.Management;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.ServiceProcess;

namespace Upgrade
{
    public class UpgradeMethod
    {
        /// <summary>
        /// Static, so every instance sees the hive chosen by the most recent string constructor.
        /// </summary>
        public static RegistryKey rootkey;

        public UpgradeMethod()
        {
        }
        public UpgradeMethod(string RootKey)
        {
            // The match ignores case, so "local_machine" selects LocalMachine, while an unlisted
            // name such as "HKLM" falls to CurrentUser.
            switch (RootKey.ToUpper())
            {
                case "CLASSES_ROOT":
                    UpgradeMethod.rootkey = Microsoft.Win32.Registry.ClassesRoot;
                    break;
                case "CURRENT_USER":
                    UpgradeMethod.rootkey = Microsoft.Win32.Registry.CurrentUser;
                    break;
                case "LOCAL_MACHINE":
                    UpgradeMethod.rootkey = Microsoft.Win32.Registry.LocalMachine;
                    break;
                case "USERS":
                    UpgradeMethod.rootkey = Microsoft.Win32.Registry.Users;
                    break;
                case "CURRENT_CONFIG":
                    UpgradeMethod.rootkey = Microsoft.Win32.Registry.CurrentConfig;
                    break;
                case "DYN_DATA":
                    UpgradeMethod.rootkey = Microsoft.Win32.Registry.DynData;
                    break;
                case "PERFORMANCE_DATA":
                    UpgradeMethod.rootkey = Microsoft.Win32.Registry.PerformanceData;
                    break;
                default:
                    UpgradeMethod.rootkey = Microsoft.Win32.Registry.CurrentUser;
                    break;
            }
        }

        /// <summary>
        /// Kills every process named CalrezaClient without waiting for it to exit. Returns true if
        /// at least one was killed.
        /// </summary>
        public bool checkCalreza()
        {
            bool killCalreza = false;
            Process[] myProcess = Process.GetProcessesByName("CalrezaClient");
            foreach (Process p in myProcess)
            {
                // If Kill throws, for example because the process has already exited, the
                // exception reaches the caller and the remaining processes are not killed.
                p.Kill();
                p.Dispose();
                killCalreza = true;
            }
            return killCalreza;
        }

        public bool stopService(string svcName)
        {
            ServiceController[] services =  ServiceController.GetServices();
            foreach (ServiceController item in services)
            {
                if (svcName == item.ServiceName)
                {
                    // Returning early matters because calling Stop on a stopped service throws.
                    if (item.Status == ServiceControllerStatus.Stopped)
                        return true;
                    item.Stop();
                    // No timeout is given, so this waits for as long as the service takes to stop.
                    item.WaitForStatus(ServiceControllerStatus.Stopped);
                    return true;
                }
            }
            // False only when no installed service has exactly this name.
            return false;
        }

        public void CopyDirectory(string srcdir, string desdir)
        {
            string folderName = Path.GetFileName(srcdir);

            string desfolderdir = desdir;
            // With a trailing backslash the copy goes into a new subfolder named after the source:
            // ("C:\a\src", "D:\out\") gives D:\out\src\…, but "D:\out" copies the contents
            // straight into D:\out.
            if (desdir.LastIndexOf("\\") == (desdir.Length - 1))
            {
                desfolderdir = desdir + folderName;
            }
            string[] filenames = Directory.GetFileSystemEntries(srcdir);
            foreach (string file in filenames)
            {

                if (Directory.Exists(file))
                {
                    string currentdir = desfolderdir + "\\" + Path.GetFileName(file);
                    if (!Directory.Exists(currentdir))
                    {
                        Directory.CreateDirectory(currentdir);
                    }

                    // currentdir has no trailing backslash, so the subfolder's contents land
                    // directly in it rather than one level deeper.
                    CopyDirectory(file, currentdir);
                }

                else
                {
                    string srcfileName = Path.GetFileName(file);

                    srcfileName = desfolderdir + "\\" + srcfileName;


                    if (!Directory.Exists(desfolderdir))
                    {
                        Directory.CreateDirectory(desfolderdir);
                    }

                    // Existing files at the destination are overwritten.
                    File.Copy(file, srcfileName, true);
                }
            }
        }

        public string getCalrezaPath()
        {
            string path = null;
            string ret = null;
            // On a 64-bit OS the 32-bit uninstall entries sit under SOFTWARE\Wow6432Node.
            if (64 == UpgradeMethod.GetOSBit())
            {
                path = "Wow6432Node\\";
            }
            // The path is relative to HKLM\SOFTWARE, which IsRegeditExit and GetRegVal open
            // themselves.
            path += "Microsoft\\Windows\\CurrentVersion\\Uninstall";
            if (this.IsRegeditExit(path, "calreza"))
            {
                path += "\\calreza";
                ret = GetRegVal(path, "Path", null);
            }
            // Null when no calreza uninstall key exists or its Path value cannot be read.
            return ret;
        }

        public static int GetOSBit()
        {
            try
            {
                string MyOSBit = String.Empty;
                ConnectionOptions oConn = new ConnectionOptions();
                ManagementScope oMs = new ManagementScope(@"\\localhost", oConn);
                ObjectQuery oQuery = new ObjectQuery("select AddressWidth from Win32_Processor");
                ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
                ManagementObjectCollection oReturnCollection = oSearcher.Get();
                // With several processors, the last one's value is kept.
                foreach (ManagementObject oReturn in oReturnCollection)
                {
                    MyOSBit = oReturn["AddressWidth"].ToString();
                }
                // If no processor was returned, the empty string fails to parse and the catch
                // reports 32.
                return int.Parse(MyOSBit);
            }
            catch (Exception)
            {
                return 32;
            }
        }

        public bool IsRegeditExit(string regpath, string name)
        {
            bool _exit = false;
            RegistryKey LM = Registry.LocalMachine;
            // The key is opened for writing, although this method only reads subkey names.
            RegistryKey _parentKEY = LM.OpenSubKey("SOFTWARE", true);
            RegistryKey _currentKEY = _parentKEY.OpenSubKey(regpath, true);
            _parentKEY.Close();
            string[] _subkeyname = _currentKEY.GetSubKeyNames();
            _currentKEY.Close();
            foreach (string key in _subkeyname)
            {
                // An ordinal, case-sensitive comparison, so a key named "Calreza" does not match
                // "calreza".
                if (key == name)
                {
                    _exit = true;
                    return _exit;
                }
            }
            return _exit;
        }

        public string GetRegVal(string keypath, string keyname, string def)
        {
            RegistryKey LM = Registry.LocalMachine;
            RegistryKey _parentKEY = LM.OpenSubKey("SOFTWARE", true);
            try
            {
                RegistryKey _currentKEY = _parentKEY.OpenSubKey(keypath);
                // A missing key or value makes this throw, which the catch turns into def.
                return _currentKEY.GetValue(keyname).ToString();
            }
            catch
            {
                return def;
            }
        }
    }
}
