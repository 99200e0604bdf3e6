/*
 * Finds the name of a connected phone. It asks USB.WhoPnPEntity for plug-and-play devices with one
 * fixed vendor number and one fixed product number, then keeps those served by the WUDFRd service.
 * The Name of the first such device is returned, and null means none was found or the query
 * failed. Each call also creates a DevicesListener with HandleEvent attached to its
 * DeviceConnected event.
 */
using System;
using System.Collections.Generic;
using System.Management;


namespace BLLCommon
{
    /// <summary>
    /// 获取手机信息
    /// </summary>
    public class GetPhoneInfo
    {
        /// <summary>
        /// 获取电脑已连接的Windows phone名称
        /// </summary>
        /// <returns>并不保证手机已经连接成功，一般来说此值不为NULL则表示连接起来了</returns>
        public static string GetWp7PhoneName()
        {
            string phoneName = null;
            ushort vendorID = 0x045E;
            ushort productID = 0x04EC;
            PnPEntityInfo[] PnPEntityList = null;
            try
            {
                // Guid.Empty lets every device class through, so only the two numbers filter.
                PnPEntityList = USB.WhoPnPEntity(vendorID, productID, Guid.Empty);
                DevicesListener listener = new DevicesListener();
                listener.DeviceConnected += new EventArrivedEventHandler(HandleEvent);
            }
            catch (Exception ex)
            {
                // After an exception PnPEntityList stays null, and the check below returns null.
                System.Diagnostics.Trace.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString(), ex.ToString()));
            }
            if (PnPEntityList == null)
                return phoneName;
            List<PnPEntityInfo> pnpList = new List<PnPEntityInfo>();

            foreach (PnPEntityInfo pnp in PnPEntityList)
            {
                if (pnp.Service == "WUDFRd")
                {
                    pnpList.Add(pnp);
                }
            }
            if (pnpList.Count > 0)
            {
                // When several devices match, the first in the order WMI returned them wins.
                phoneName = pnpList[0].Name;
            }
            return phoneName;
        }


        private static void HandleEvent(object sender, EventArrivedEventArgs e)
        {
            ManagementNamedValueCollection context = e.Context as ManagementNamedValueCollection;
               
                foreach (var key in context.Keys)
                {
                }

           
        }

    }
}
