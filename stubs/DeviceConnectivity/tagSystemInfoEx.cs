// Stand-in for the interop's system information struct. ConManServer.GetSystemInfo fills each
// m_Name field from the line "Name=value" of the device's device.txt.
namespace Microsoft.VisualStudio.DeviceConnectivity.Interop
{
    /// <summary>
    /// System information of a device.
    /// </summary>
    public struct tagSystemInfoEx
    {
        public uint m_OSMajor;
        public uint m_OSMinor;
        public uint m_BuildNo;
        public uint m_ProcessorArchitecture;
        public uint m_InstructionSet;
        public uint m_NumberOfProcessors;
        public uint m_TotalPhys;
        public uint m_AvailPhys;
        public uint m_TotalPageFile;
        public uint m_AvailPageFile;
        public uint m_TotalVirtual;
        public uint m_AvailVirtual;
        public uint m_PageSize;
        public uint m_SystemDefaultLCID;
        public _SYSTEMTIME m_CurrentTime;
        public uint m_BatteryLifeTime;
        public uint m_BatteryFullLifeTime;
        public uint m_BackupBatteryLifeTime;
        public uint m_BackupBatteryFullLifeTime;
        public byte m_BatteryFlag;
        public byte m_BatteryLifePercent;
        public byte m_BackupBatteryFlag;
        public byte m_BackupBatteryLifePercent;
        public byte m_ACLineStatus;
    }
}
