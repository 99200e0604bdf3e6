namespace Connect.Interface
{
    using System;

    /// <summary>
    ///   Provides read-only access to the system information of a Windows Mobile
    ///   device.This is the counterpart of the System.Management.ManagementClass
    ///   class in the .NET Framework.
    /// </summary>
    public interface ISystemInfo
    {
        /// <summary>
        ///   Gets the major version number of the operating system.
        /// </summary>
        int OSMajor { get; }
        
        /// <summary>
        ///   Gets the minor version number of the operating system.
        /// </summary>
        int OSMinor { get; }

        /// <summary>
        ///   Gets the version number of the build. This is the version number
        ///   that appears in the About dialog box for system settings.
        /// </summary>
        int OSBuildNo { get; }

        /// <summary>
        ///   Gets a string that indicates the architecture of the operating
        ///   system.
        /// </summary>
        string ProcessorArchitecture { get; }

        /// <summary>
        ///   Gets a string that indicates the instruction set of the operating
        ///   system.
        /// </summary>
        string InstructionSet { get; }

        /// <summary>
        ///   Gets the number of processors.  If a device has quad cores, and
        ///   each one of them has 2 hardware threads, this property should
        ///   return 4.
        /// </summary>
        int NumberOfProcessors { get; }

        /// <summary>
        ///   Gets the total physical memory of the system.
        /// </summary>
        int TotalPhys { get; }

        /// <summary>
        ///   Gets the available physical memory of the system.
        /// </summary>
        int AvailPhys { get; }

        /// <summary>
        ///   Gets the total virtual memory.
        /// </summary>
        int TotalVirtual { get; }

        /// <summary>
        ///   Gets the amount of unused virtual memory.
        /// </summary>
        int AvailVirtual { get; }

        /// <summary>
        ///   Gets a value that indicates the status of AC Power.
        /// </summary>
        byte ACLineStatus { get; }

        /// <summary>
        ///   Gets the amount of unused memory space in the paging file.
        /// </summary>
        int AvailPageFile { get; }

        /// <summary>
        ///   Gets the charging state of the auxiliary battery.
        /// </summary>
        byte BackupBatteryFlag { get; }

        /// <summary>
        ///   Gets the full lifetime of the auxiliary battery in units of 60 seconds.
        /// </summary>
        int BackupBatteryFullLifetime { get; }

        /// <summary>
        ///   Gets the percentage of full charge remaining in the auxiliary battery.
        /// </summary>
        byte BackupBatteryLifePercent { get; }

        /// <summary>
        ///   Gets a value that indicates the charging state of the main battery.
        /// </summary>
        byte BatteryFlag { get; }

        /// <summary>
        ///   Gets the current remaining lifetime of the auxiliary battery in
        ///   units of 60 seconds.
        /// </summary>
        int BackupBatteryLifetime { get; }

        /// <summary>
        ///   Gets the size, in bytes, of a memory page.
        /// </summary>
        int PageSize { get; }

        /// <summary>
        ///   Gets the current date and time of the device.
        /// </summary>
        DateTime CurrentTime { get; }
        
        /// <summary>
        ///   Gets the percentage of full charge remaining for the main battery.
        /// </summary>
        byte BatteryLifePercent { get; }

        /// <summary>
        ///   Gets the size, in bytes, of the paging file.
        /// </summary>
        int TotalPageFile { get; }
    }
}
