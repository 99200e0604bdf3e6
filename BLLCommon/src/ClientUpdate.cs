/*
 * Reads one value from a fixed HKEY_LOCAL_MACHINE key and reports whether it converts to the
 * integer 1.
 */
using System;
using Microsoft.Win32;

namespace BLLCommon
{
    public class ClientUpdate
    {
        /// <summary>
        /// 更新XAP.xap包优先于XapUpgrade.exe
        /// </summary>
        public static bool CheckXapUpdate()
        {
            RegistryKey keyClient = Registry.LocalMachine.OpenSubKey(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1078));
            // A missing key or a missing value gives false. A value Convert.ToInt32 cannot
            // convert, such as non-numeric text, throws instead.
            if (null == keyClient) return false;

            object valueUpdate = keyClient.GetValue(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1110));
            if (null == valueUpdate)
            {
                return false;
            }
            return Convert.ToInt32(valueUpdate) == 1 ? true : false;
        }
    }
}
