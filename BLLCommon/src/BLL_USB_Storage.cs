/*
 * Reads and writes registry values on a set of HKEY_LOCAL_MACHINE keys that GetUsbStorageKeys
 * collects by walking a fixed path four levels deep. Lock and Unlock each write five values to
 * every collected key and one value to each of two optional subkeys. In each position Lock writes
 * 0 where Unlock writes 1, and the reverse. IsLocked reads one value from the same keys. Every
 * public member collects the keys again on each call, so no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Linq;

namespace BLLCommon
{
    /// <summary>
    /// 设置USB Storage的可读可写
    /// </summary>
    public class BLL_USB_Storage
    {
        public static bool IsLocked
        {
            get
            {
                // True when at least one collected key holds zero in the value from lookup 1052,
                // and false when no keys are collected. The int cast throws when that value is
                // missing (null) or is not a DWORD on any key it checks.
                List<RegistryKey> registryKeyStorList = GetUsbStorageKeys();
                return registryKeyStorList.Any(keystor => (int)keystor.GetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1052)) == 0);
            }
        }

        public static void Lock()
        {
            // The numbers written per key are 0, 0, 1, 0, 0 and then 1 in each subkey. This works
            // because GetUsbStorageKeys opens the keys writable, which SetValue needs.
            List<RegistryKey> registryKeyStorList = GetUsbStorageKeys();
            foreach (RegistryKey keystor in registryKeyStorList)
            {
                keystor.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(248), 0);
                keystor.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(290), 0);
                keystor.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(350), 1);
                keystor.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(432), 0);
                keystor.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(518), 0);
                // A subkey that is not there comes back null and is skipped, so such a key gets
                // only its five top-level values.
                RegistryKey keystorCurVer = keystor.OpenSubKey(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(544), true);
                if (keystorCurVer != null)
                    keystorCurVer.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(568), 1);
                RegistryKey keystorVer = keystor.OpenSubKey(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(616), true);
                if (keystorVer != null)
                    keystorVer.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(628), 1);
            }
        }

        public static void Unlock()
        {
            // Mirrors Lock value for value: 1, 1, 0, 1, 1 on the key, then 0 in each subkey that
            // exists.
            List<RegistryKey> registryKeyStorList = GetUsbStorageKeys();
            foreach (RegistryKey keystor in registryKeyStorList)
            {
                keystor.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(650), 1);
                keystor.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(692), 1);
                keystor.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(752), 0);
                keystor.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(834), 1);
                keystor.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(920), 1);
                RegistryKey keystorCurVer = keystor.OpenSubKey(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(946), true);
                if (keystorCurVer != null)
                    keystorCurVer.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(970), 0);
                RegistryKey keystorVer = keystor.OpenSubKey(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1018), true);
                if (keystorVer != null)
                    keystorVer.SetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1030), 0);
            }
        }

        private static List<RegistryKey> GetUsbStorageKeys()
        {
            // Walks the path from lookup 0 downward. It keeps first-level names whose upper-case
            // form starts with lookup 70 and takes every second-level name. It keeps third-level
            // names equal in lower case to lookup 152. That third-level key, opened writable, is
            // added when it has a child whose lower-case name equals lookup 224.
            List<RegistryKey> registryKeyStorList = new List<RegistryKey>();

            string path = eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(0);
            // The root is opened read-only. If it is absent, key is null and GetSubKeyNames
            // throws. Deeper paths are built by string.Format from the names found so far.
            var key = Registry.LocalMachine.OpenSubKey(path, false);
            foreach (string name in key.GetSubKeyNames())
            {
                if (name.ToUpper().StartsWith(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(70)))
                {
                    foreach (string name2 in Registry.LocalMachine.OpenSubKey(string.Format(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(108), path, name), false).GetSubKeyNames())
                    {
                        foreach (string name3 in Registry.LocalMachine.OpenSubKey(string.Format(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(126), path, name, name2), false).GetSubKeyNames())
                        {
                            if (name3.ToLower() == eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(152))
                            {
                                var tempKey = Registry.LocalMachine.OpenSubKey(string.Format(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(190), path, name, name2, name3), true);
                                foreach (string logName in tempKey.GetSubKeyNames())
                                {
                                    if (logName.ToLower() == eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(224))
                                    {
                                        registryKeyStorList.Add(tempKey);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return registryKeyStorList;
        }
    }
}
