using System;
using Microsoft.SmartDevice.ConnectivityQ;
using Connect.Interface;

namespace ConnectCoreQ
{
    /// <summary>
    /// Adapts a connectivity-library SystemInfo to ISystemInfo. Nothing is copied or cached here,
    /// so every property read goes straight to the wrapped object.
    /// </summary>
    public class SystemInfoObject : ISystemInfo
    {
        /// <summary>
        /// Assigned only in the constructor. Every getter dereferences it, so it must be non-null
        /// before any property is read.
        /// </summary>
        private SystemInfo st;
        public int OSMajor
        {
            get
            {
                return st.OSMajor;
            }
        }
        public int OSMinor
        {
            get
            {
                return st.OSMinor;
            }
        }
        public int OSBuildNo
        {
            get
            {
                return st.OSBuildNo;
            }
        }
        public string ProcessorArchitecture
        {
            get
            {
                // Returned as text so that callers of ISystemInfo need not reference the
                // connectivity library's type for this value.
                return st.ProcessorArchitecture.ToString();
            }
        }
        public string InstructionSet
        {
            get
            {
                // Converted to text for the same reason as ProcessorArchitecture.
                return st.InstructionSet.ToString();
            }
        }
        public int NumberOfProcessors
        {
            get
            {
                return st.NumberOfProcessors;
            }
        }
            public int TotalPhys
        {
            get
            {
                return st.TotalPhys;
            }
        }
        public int AvailPhys
        {
            get
            {
                return st.AvailPhys;
            }
        }
        public int TotalVirtual
        {
            get
            {
                return st.TotalVirtual;
            }
        }
        public int AvailVirtual
        {
            get
            {
                return st.AvailVirtual;
            }
        }
         public byte ACLineStatus
        {
            get
            {
                return st.ACLineStatus;
            }
        }
        public int AvailPageFile
        {
            get
            {
                return st.AvailPageFile;
            }
        }
        public byte BackupBatteryFlag
        {
            get
            {
                return st.BackupBatteryFlag;
            }
        }
        public int BackupBatteryFullLifetime
        {
            get
            {
                return st.BackupBatteryFullLifetime;
            }
        }
        public byte BackupBatteryLifePercent
        {
            get
            {
                return st.BackupBatteryLifePercent;
            }
        }
        public byte BatteryFlag
        {
            get
            {
                return st.BatteryFlag;
            }
        }
        public int BackupBatteryLifetime
        {
            get
            {
                return st.BackupBatteryLifetime;
            }
        }
        public int PageSize
        {
            get
            {
                return st.PageSize;
            }
        }
        /// <summary>
        /// Passed through unchanged from the wrapped object. No time-zone or kind conversion is
        /// applied here.
        /// </summary>
        public DateTime CurrentTime
        {
            get
            {
                return st.CurrentTime;
            }
        }
        public int TotalPageFile
        {
            get
            {
                return st.TotalPageFile;
            }
        }
        public byte BatteryLifePercent
        {
            get
            {
                return st.BatteryLifePercent;
            }
        }

        /// <summary>
        /// systemInfo must not be null. It is stored by reference, so the object's lifetime and
        /// contents are shared with the caller.
        /// </summary>
        public SystemInfoObject(SystemInfo systemInfo)
        {
            st = systemInfo;
        }
    }
}
