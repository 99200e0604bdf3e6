/*
 * Lists plug-and-play devices through the WMI class Win32_PnPEntity and copies each into a
 * PnPEntityInfo record. WhoPnPEntity queries every entity, fills the record's text fields and
 * class GUID, and parses the vendor and product numbers out of the device id. It then keeps only
 * the records that match the caller's filter. AllPnPEntities makes the same call with every filter
 * open. Each call runs a fresh query, and nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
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
        /// <summary>
        /// The text fields copy the WMI properties of the same names. VendorID and ProductID are
        /// parsed from PNPDeviceID and stay 0 when it has no VID_/PID_ pair.
        /// </summary>
        public string PNPDeviceID;
        public string Name;
        public string Description;
        public string Service;
        public string Status;
        public UInt16 VendorID;
        public UInt16 ProductID;
        public Guid ClassGuid;
        public string Manufacturer;
    }

    /// <summary>
    /// 通过WMI的Win32_PnPEntity查询即插即用设备
    /// </summary>
    public static class USB
    {
        /// <summary>
        /// 所有即插即用设备
        /// </summary>
        public static PnPEntityInfo[] AllPnPEntities
        {
            get { return WhoPnPEntity(0, 0, Guid.Empty); }
        }

        /// <summary>
        /// Keeps the entities of this vendor, product and class; 0 and Guid.Empty match any. The
        /// vendor and product come from the VID_ and PID_ parts of the device id, 0 when absent.
        /// </summary>
        public static PnPEntityInfo[] WhoPnPEntity(UInt16 VendorID, UInt16 ProductID, Guid ClassGuid)
        {
            List<PnPEntityInfo> PnPEntities = new List<PnPEntityInfo>();
            // Every entity is fetched and the filtering is done in memory; the searcher is
            // disposed when the loop ends.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity"))
            {
                foreach (ManagementObject Entity in searcher.Get())
                {
                    PnPEntityInfo Element = new PnPEntityInfo();
                    // as string yields null for a property that is null or not a string, so any of
                    // these text fields can be null.
                    Element.PNPDeviceID = Entity["PNPDeviceID"] as string;
                    Element.Name = Entity["Name"] as string;
                    Element.Description = Entity["Description"] as string;
                    Element.Service = Entity["Service"] as string;
                    Element.Status = Entity["Status"] as string;
                    Element.Manufacturer = Entity["Manufacturer"] as string;
                    string classGuid = Entity["ClassGuid"] as string;
                    // A missing ClassGuid becomes Guid.Empty; a present but malformed one makes
                    // new Guid throw, and this method does not catch it.
                    Element.ClassGuid = string.IsNullOrEmpty(classGuid) ? Guid.Empty : new Guid(classGuid);
                    // Example: USB\VID_1A2B&PID_3C4D\7&1 gives VendorID 0x1A2B and ProductID
                    // 0x3C4D. The lazy .*? takes the first PID_ after VID_, and a null id is
                    // matched as empty text and fails.
                    Match match = Regex.Match(Element.PNPDeviceID ?? string.Empty, @"VID_([0-9A-F]{4}).*?PID_([0-9A-F]{4})", RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        // Four hex digits are at most 0xFFFF, so the base-16 parse always fits a
                        // UInt16.
                        Element.VendorID = Convert.ToUInt16(match.Groups[1].Value, 16);
                        Element.ProductID = Convert.ToUInt16(match.Groups[2].Value, 16);
                    }
                    // A zero filter value or Guid.Empty accepts anything. A nonzero VendorID or
                    // ProductID filter therefore rejects records whose id had no VID_/PID_ part.
                    if ((VendorID == 0 || VendorID == Element.VendorID)
                        && (ProductID == 0 || ProductID == Element.ProductID)
                        && (ClassGuid == Guid.Empty || ClassGuid == Element.ClassGuid))
                        PnPEntities.Add(Element);
                }
            }
            return PnPEntities.ToArray();
        }
    }
    
   
    #endregion
   
}
