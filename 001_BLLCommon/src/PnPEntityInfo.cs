using System;
using System.Runtime.InteropServices;
using System.Management;


namespace BLLCommon
{

    #region USB
    /// <summary>
    /// USB设备信息
    /// </summary>
    public class PnPEntityInfo
    {
        public string PNPDeviceID;
        public string Name;
        public string Description;
        public string Service;
        public string Status;
        /// <summary>
        /// Filled from the device's USB IDs, as matched by WhoPnPEntity.
        /// </summary>
        public UInt16 VendorID;
        public UInt16 ProductID;
        public Guid ClassGuid;
        public string Manufacturer;
    }
    
   
    #endregion
   
}
