/*
 * Reads values from HKEY_LOCAL_MACHINE with help from a WMI query. getCalrezaPath picks a path
 * prefix from GetOSBit and checks with IsRegeditExit that a named subkey exists. It then reads one
 * string value through GetRegVal and returns null when the subkey is absent. OpenSubKey separately
 * tests whether a subkey can be opened with a chosen access mask and registry view. It calls
 * native RegOpenKeyEx on a handle that GetRegistryKeyHandle pulls out of a RegistryKey by
 * reflection.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Management;

namespace BLLCommon
{
    public class RegFunction
    {
        /// <summary>
        /// Access rights that can be requested when opening a registry key.
        /// </summary>
        [Flags]
        public enum eRegistryRights
        {
            /// <summary>
            /// These are the Win32 KEY_READ (0x20019) and KEY_WRITE (0x20006) masks. The Flags
            /// attribute lets them be ORed with eRegWow64Options into samDesired.
            /// </summary>
            ReadKey = 131097, //131097 = ReadKey
            WriteKey = 131078, //131078 = WriteKey
        };

        /// <summary>
        /// Specifies whether a 64-bit application should access the 64-bit area or the 32-bit area of the registry.
        /// On a 32-bit machine these constants will be silently ignored.
        /// </summary>
        [Flags]
        public enum eRegWow64Options
        {
            None = 0x0000,

            /// <summary>
            /// Indicates that an application on 64-bit Windows should operate on the 64-bit registry view.
            /// </summary>
            KEY_WOW64_64KEY = 0x0100,

            /// <summary>
            /// Indicates that an application on 64-bit Windows should operate on the 32-bit registry view.
            /// </summary>
            KEY_WOW64_32KEY = 0x0200
        };

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegOpenKeyEx(IntPtr hKey, string subKey, uint ulOptions, int samDesired, out IntPtr hkResult);

        [DllImport("advapi32.dll")]
        private static extern int RegCloseKey(IntPtr hKey);

        /// <summary>
        /// Only reports whether the key can be opened; the handle returned by RegOpenKeyEx is
        /// closed, not handed back. Throws when the parent key has no handle.
        /// </summary>
        public static bool OpenSubKey(RegistryKey pParentKey, string pSubKeyName, bool pWriteable, eRegWow64Options pOptions)
        {
            if (pParentKey == null || GetRegistryKeyHandle(pParentKey).Equals(IntPtr.Zero))
                throw new Exception(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1710));

            eRegistryRights samDesired = (eRegistryRights.ReadKey);
            // Writable requests KEY_WRITE alone, not read plus write, so a true result says
            // nothing about read access.
            if (pWriteable) samDesired = (eRegistryRights.WriteKey);
            IntPtr hkResult;
            // The view flag is ORed into the mask, e.g. WriteKey with KEY_WOW64_64KEY gives 131078
            // | 256 = 131334. Any nonzero Win32 status returns false.
            int lResult = RegOpenKeyEx(GetRegistryKeyHandle(pParentKey), pSubKeyName, 0, (int)samDesired | (int)pOptions, out hkResult);
            if (lResult != 0)
                return false;
            RegCloseKey(hkResult);
            return true;
        }

        private static IntPtr GetRegistryKeyHandle(RegistryKey pRegistryKey)
        {
            // Loads the type named by lookup 1782 and reads its non-public instance field from
            // lookup 1840 off the given key. The raw handle stays owned by that RegistryKey and is
            // only valid while the key is open. A null type or field makes this throw.
            Type cRegKeyType = Type.GetType(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1782));
            FieldInfo cRegHandleField = cRegKeyType.GetField(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1840), BindingFlags.NonPublic | BindingFlags.Instance);
            SafeHandle cRegKeyHandle = (SafeHandle)cRegHandleField.GetValue(pRegistryKey);
            return cRegKeyHandle.DangerousGetHandle();
        }

        public string getCalrezaPath()
        {
            string path = null;
            string regpath = null;
            // With any result other than 64, regpath is still null here, and += on a null string
            // yields just the appended text.
            if (64 == GetOSBit())
            {
                regpath = eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1852);
            }
            regpath += eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1878);
            if (this.IsRegeditExit(regpath, eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1968)))
            {
                // regpath is extended only after the check, so IsRegeditExit sees the shorter path
                // and GetRegVal the longer one.
                regpath += eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1982);
                path = GetRegVal(regpath, eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1998), null);
            }
            return path;
        }
        public bool IsRegeditExit(string regpath, string name)
        {
            bool exit = false;
            string[] sub;
            //判断前要先获得权限            
            RegistryKey reg = Registry.LocalMachine;
            // Both keys are opened writable, so missing write rights throw a SecurityException
            // instead of returning false. A missing fixed key leaves aimdir null, and the next
            // call throws.
            RegistryKey aimdir = reg.OpenSubKey(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(2010), true);
            RegistryKey couldAssetKey = aimdir.OpenSubKey(regpath, true);
            aimdir.Close();
            if (couldAssetKey == null)
                return exit;

            sub = couldAssetKey.GetSubKeyNames();
            couldAssetKey.Close();
            // Matches name case-sensitively against direct subkey names only; a missing regpath
            // returned false above.
            foreach (string keyName in sub)
            {
                if (keyName == name)
                {
                    exit = true;
                    return exit;
                }
            }
            return exit;
        }
        public string GetRegVal(string keypath, string keyname, string def)
        {
            //判断前要先获得权限
            RegistryKey reg = Registry.LocalMachine;
            // This open sits outside the try, so failures opening the fixed parent propagate.
            // Inside the try, a missing keypath (null rkey) or missing value (null from GetValue)
            // returns def.
            RegistryKey aimdir = reg.OpenSubKey(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(2030), true);
            try
            {
                RegistryKey rkey = aimdir.OpenSubKey(keypath);
                return rkey.GetValue(keyname).ToString();
            }
            catch
            {
                return def;
            }

        }
        public int GetOSBit()//获取系统位数
        {
            // Parses the property from lookup 2160 of the last object the WMI query returns. When
            // nothing is returned or parsing fails, the catch yields 32, so getCalrezaPath then
            // uses the non-64-bit path.
            int result = 0;
            try
            {
                string address = string.Empty;
                ConnectionOptions oConn = new ConnectionOptions();
                ManagementScope theScope = new ManagementScope(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(2050), oConn);
                ObjectQuery theQuery = new ObjectQuery(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(2076));
                ManagementObjectSearcher theSearcher = new ManagementObjectSearcher(theScope, theQuery);
                ManagementObjectCollection theReturns = theSearcher.Get();
                foreach (ManagementObject mgt in theReturns)
                {
                    address = mgt[eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(2160)].ToString();
                }
                result = int.Parse(address);
            }
            catch (Exception)
            {
                result = 32;
            }
            return result;
        }
    }
}
