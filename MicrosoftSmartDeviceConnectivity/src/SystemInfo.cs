using System;
using Microsoft.VisualStudio.DeviceConnectivity.Interop;	

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// System information of a device.
    /// </summary>
    public class SystemInfo
    {
        int mOsMajor;
        int mOsMinor;
        int mOsBuildNo;
        ProcessorArchitectureType mProcessorArchitecture;
        InstructionSetType mInstructionSet;
        int mNumberOfProcessors;
        /// <summary>
        /// Each memory field is cast from its raw struct field to int, so values above int.MaxValue
        /// come out negative.
        /// </summary>
        int mTotalPhys;
        int mAvailPhys;
        int mTotalPageFile;
        int mAvailPageFile;
        int mTotalVirtual;
        int mAvailVirtual;
        int mPageSize;
        int mSystemDefaultLCID;
        DateTime mCurrentTime;
        int mBatteryLifetime;
        int mBatteryFullLifetime;
        int mBackupBatteryLifetime;
        int mBackupBatteryFullLifetime;
        byte mBatteryFlag;
        byte mBatteryLifePercent;
        byte mBackupBatteryFlag;
        byte mBackupBatteryLifePercent;
        byte mAcLineStatus;

        /// <summary>
        /// Gets or sets the major version of the operating system.
        /// </summary>
        public int OSMajor { get { return mOsMajor; } set { mOsMajor = value; } }

        /// <summary>
        /// Gets or sets the minor version of the operating system.
        /// </summary>
        public int OSMinor { get { return mOsMinor; } set { mOsMinor = value; } }

        /// <summary>
        /// Gets or sets the build number of the operating system.
        /// </summary>
        public int OSBuildNo { get { return mOsBuildNo; } set { mOsBuildNo = value; } }

        /// <summary>
        /// Gets or sets the processor architecture.
        /// </summary>
        public ProcessorArchitectureType ProcessorArchitecture { get { return mProcessorArchitecture; } set { mProcessorArchitecture = value; } }

        /// <summary>
        /// Gets or sets the instruction set.
        /// </summary>
        public InstructionSetType InstructionSet { get { return mInstructionSet; } set { mInstructionSet = value; } }

        /// <summary>
        /// Gets or sets the number of processors.
        /// </summary>
        public int NumberOfProcessors { get { return mNumberOfProcessors; } set { mNumberOfProcessors = value; } }

        /// <summary>
        /// Gets or sets the total physical memory.
        /// </summary>
        public int TotalPhys { get { return mTotalPhys; } set { mTotalPhys = value; } }

        /// <summary>
        /// Gets or sets the available physical memory.
        /// </summary>
        public int AvailPhys { get { return mAvailPhys; } set { mAvailPhys = value; } }

        /// <summary>
        /// Gets or sets the total size of the page file.
        /// </summary>
        public int TotalPageFile { get { return mTotalPageFile; } set { mTotalPageFile = value; } }

        /// <summary>
        /// Gets or sets the available size of the page file.
        /// </summary>
        public int AvailPageFile { get { return mAvailPageFile; } set { mAvailPageFile = value; } }

        /// <summary>
        /// Gets or sets the total virtual memory.
        /// </summary>
        public int TotalVirtual { get { return mTotalVirtual; } set { mTotalVirtual = value; } }

        /// <summary>
        /// Gets or sets the available virtual memory.
        /// </summary>
        public int AvailVirtual { get { return mAvailVirtual; } set { mAvailVirtual = value; } }

        /// <summary>
        /// Gets or sets the page size.
        /// </summary>
        public int PageSize { get { return mPageSize; } set { mPageSize = value; } }

        /// <summary>
        /// Gets or sets the system default locale id.
        /// </summary>
        public int SystemDefaultLocaleId { get { return mSystemDefaultLCID; } set { mSystemDefaultLCID = value; } }

        /// <summary>
        /// Gets or sets the current time of the device.
        /// </summary>
        public DateTime CurrentTime { get { return mCurrentTime; } set { mCurrentTime = value; } }

        /// <summary>
        /// Gets or sets the remaining battery lifetime.
        /// </summary>
        public int BatteryLifetime { get { return mBatteryLifetime; } set { mBatteryLifetime = value; } }

        /// <summary>
        /// Gets or sets the full battery lifetime.
        /// </summary>
        public int BatteryFullLifetime { get { return mBatteryFullLifetime; } set { mBatteryFullLifetime = value; } }

        /// <summary>
        /// Gets or sets the remaining backup battery lifetime.
        /// </summary>
        public int BackupBatteryLifetime { get { return mBackupBatteryLifetime; } set { mBackupBatteryLifetime = value; } }

        /// <summary>
        /// Gets or sets the full backup battery lifetime.
        /// </summary>
        public int BackupBatteryFullLifetime { get { return mBackupBatteryFullLifetime; } set { mBackupBatteryFullLifetime = value; } }

        /// <summary>
        /// Gets or sets the battery flag.
        /// </summary>
        public byte BatteryFlag { get { return mBatteryFlag; } set { mBatteryFlag = value; } }

        /// <summary>
        /// Gets or sets the remaining battery life in percent.
        /// </summary>
        public byte BatteryLifePercent { get { return mBatteryLifePercent; } set { mBatteryLifePercent = value; } }

        /// <summary>
        /// Gets or sets the backup battery flag.
        /// </summary>
        public byte BackupBatteryFlag { get { return mBackupBatteryFlag; } set { mBackupBatteryFlag = value; } }

        /// <summary>
        /// Gets or sets the remaining backup battery life in percent.
        /// </summary>
        public byte BackupBatteryLifePercent { get { return mBackupBatteryLifePercent; } set { mBackupBatteryLifePercent = value; } }

        /// <summary>
        /// Gets or sets the AC power status.
        /// </summary>
        public byte ACLineStatus { get { return mAcLineStatus; } set { mAcLineStatus = value; } }

        /// <summary>
        /// Maps a raw instruction set value to a known instruction set.
        /// </summary>
        private static InstructionSetType MapInstructionSet(uint instSet)
        {
            // Any raw value not listed falls back to Unknown, so the enum never holds an
            // unrecognized number.
            InstructionSetType instructionSet = InstructionSetType.Unknown;
            switch (instSet)
            {
                case (uint)InstructionSetType.X86:
                case (uint)InstructionSetType.MipsII:
                case (uint)InstructionSetType.MipsIIfp:
                case (uint)InstructionSetType.MipsIV:
                case (uint)InstructionSetType.MipsIVfp:
                case (uint)InstructionSetType.Sh4:
                case (uint)InstructionSetType.Armv4:
                case (uint)InstructionSetType.Armv4fp:
                case (uint)InstructionSetType.Armv4i:
                case (uint)InstructionSetType.Armv4ifp:
                case (uint)InstructionSetType.Armv4t:
                case (uint)InstructionSetType.Armv4tfp:
                    instructionSet = (InstructionSetType)instSet;
                    break;
            }
            return instructionSet;
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal SystemInfo(tagSystemInfoEx tagsysinfo)
        {
            mOsMajor = (int)tagsysinfo.m_OSMajor;
            mOsMinor = (int)tagsysinfo.m_OSMinor;
            mOsBuildNo = (int)tagsysinfo.m_BuildNo;
            mProcessorArchitecture = (ProcessorArchitectureType)tagsysinfo.m_ProcessorArchitecture;
            mInstructionSet = MapInstructionSet(tagsysinfo.m_InstructionSet);
            mNumberOfProcessors = (int)tagsysinfo.m_NumberOfProcessors;
            mTotalPhys = (int)tagsysinfo.m_TotalPhys;
            mAvailPhys = (int)tagsysinfo.m_AvailPhys;
            mTotalPageFile = (int)tagsysinfo.m_TotalPageFile;
            mAvailPageFile = (int)tagsysinfo.m_AvailPageFile;
            mTotalVirtual = (int)tagsysinfo.m_TotalVirtual;
            mAvailVirtual = (int)tagsysinfo.m_AvailVirtual;
            mPageSize = (int)tagsysinfo.m_PageSize;
            mSystemDefaultLCID = (int)tagsysinfo.m_SystemDefaultLCID;
            // The device time is taken field by field with no time zone, so Kind is Unspecified;
            // an out of range field, such as a zero month, makes the constructor throw.
            mCurrentTime = new DateTime(
                tagsysinfo.m_CurrentTime.wYear,
                tagsysinfo.m_CurrentTime.wMonth,
                tagsysinfo.m_CurrentTime.wDay,
                tagsysinfo.m_CurrentTime.wHour,
                tagsysinfo.m_CurrentTime.wMinute,
                tagsysinfo.m_CurrentTime.wSecond,
                tagsysinfo.m_CurrentTime.wMilliseconds);
            mBatteryLifetime = (int)tagsysinfo.m_BatteryLifeTime;
            mBatteryFullLifetime = (int)tagsysinfo.m_BatteryFullLifeTime;
            mBackupBatteryLifetime = (int)tagsysinfo.m_BackupBatteryLifeTime;
            mBackupBatteryFullLifetime = (int)tagsysinfo.m_BackupBatteryFullLifeTime;
            // The battery flags and percentages are copied raw with no range check.
            mBatteryFlag = tagsysinfo.m_BatteryFlag;
            mBatteryLifePercent = tagsysinfo.m_BatteryLifePercent;
            mBackupBatteryFlag = tagsysinfo.m_BackupBatteryFlag;
            mBackupBatteryLifePercent = tagsysinfo.m_BackupBatteryLifePercent;
            mAcLineStatus = tagsysinfo.m_ACLineStatus;
        }
    }

	///<summary>
	///  This enum defines the type of a data value.
	/// </summary>
	public enum DataType
	{
		///<summary>
		///The data type is invalid.
		///</summary>
		InvalidType 				= 0,

		///<summary>
		///A byte value.
		///</summary>
		ByteType				= 1, 
        ///<summary>
        ///A 32-bit integer value.
        ///</summary>
        Int32Type = 2,
        ///<summary>
        ///A character value.
        ///</summary>
        CharType = 3,
        ///<summary>
        ///A boolean value.
        ///</summary>
        BoolType = 4,
        ///<summary>
        ///A byte array value.
        ///</summary>
        ByteArrayType = 5,
        ///<summary>
        ///A string value.
        ///</summary>
        StringType = 6,
	}
}
