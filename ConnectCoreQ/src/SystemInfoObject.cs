/*
 * Adapts a device SystemInfo object from the ConnectivityQ library to the ISystemInfo interface so
 * callers depend on the interface rather than the library type. Every property getter forwards to
 * the wrapped instance on each read, and this class caches nothing of its own. Most values pass
 * through with their library types unchanged; only the processor architecture and instruction set
 * are turned into strings. The only state is the single wrapped reference set at construction.
 */
using System;
using Microsoft.SmartDevice.ConnectivityQ;
using Connect.Interface;

namespace ConnectCoreQ
{
    public class SystemInfoObject : ISystemInfo
    {
        /// <summary>
        /// The sole state, assigned once in the constructor and dereferenced by every getter, so
        /// nothing here can be read meaningfully until it holds an instance.
        /// </summary>
        private SystemInfo innerSystemInfo;
        public int OSMajor
        {
            get
            {
                return innerSystemInfo.OSMajor;
            }
        }
        public int OSMinor
        {
            get
            {
                return innerSystemInfo.OSMinor;
            }
        }
        public int OSBuildNo
        {
            get
            {
                return innerSystemInfo.OSBuildNo;
            }
        }
        /// <summary>
        /// ToString on the library value yields its text form, so the interface exposes a string
        /// and callers need no reference to the library's own type.
        /// </summary>
        public string ProcessorArchitecture
        {
            get
            {
                return innerSystemInfo.ProcessorArchitecture.ToString();
            }
        }
        /// <summary>
        /// Converted to a string in the same way as ProcessorArchitecture, for the same reason.
        /// </summary>
        public string InstructionSet
        {
            get
            {
                return innerSystemInfo.InstructionSet.ToString();
            }
        }
        public int NumberOfProcessors
        {
            get
            {
                return innerSystemInfo.NumberOfProcessors;
            }
        }
            public int TotalPhys
        {
            get
            {
                return innerSystemInfo.TotalPhys;
            }
        }
        public int AvailPhys
        {
            get
            {
                return innerSystemInfo.AvailPhys;
            }
        }
        public int TotalVirtual
        {
            get
            {
                return innerSystemInfo.TotalVirtual;
            }
        }
        public int AvailVirtual
        {
            get
            {
                return innerSystemInfo.AvailVirtual;
            }
        }
         public byte ACLineStatus
        {
            get
            {
                return innerSystemInfo.ACLineStatus;
            }
        }
        public int AvailPageFile
        {
            get
            {
                return innerSystemInfo.AvailPageFile;
            }
        }
        public byte BackupBatteryFlag
        {
            get
            {
                return innerSystemInfo.BackupBatteryFlag;
            }
        }
        public int BackupBatteryFullLifetime
        {
            get
            {
                return innerSystemInfo.BackupBatteryFullLifetime;
            }
        }
        public byte BackupBatteryLifePercent
        {
            get
            {
                return innerSystemInfo.BackupBatteryLifePercent;
            }
        }
        public byte BatteryFlag
        {
            get
            {
                return innerSystemInfo.BatteryFlag;
            }
        }
        public int BackupBatteryLifetime
        {
            get
            {
                return innerSystemInfo.BackupBatteryLifetime;
            }
        }
        public int PageSize
        {
            get
            {
                return innerSystemInfo.PageSize;
            }
        }
        /// <summary>
        /// Passed through as the wrapped object reports it, with no time zone conversion applied
        /// here.
        /// </summary>
        public DateTime CurrentTime
        {
            get
            {
                return innerSystemInfo.CurrentTime;
            }
        }
        public int TotalPageFile
        {
            get
            {
                return innerSystemInfo.TotalPageFile;
            }
        }
        public byte BatteryLifePercent
        {
            get
            {
                return innerSystemInfo.BatteryLifePercent;
            }
        }

        /// <summary>
        /// Keeps the given reference rather than copying values out of it, so later reads reflect
        /// whatever the wrapped instance returns at that time.
        /// </summary>
        public SystemInfoObject(SystemInfo systemInfo)
        {
            innerSystemInfo = systemInfo;
        }
    }
}
