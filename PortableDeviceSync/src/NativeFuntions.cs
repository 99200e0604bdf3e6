/*
 * Declares stateless static P/Invoke bindings to native device-sync exports. They cover setup and
 * teardown, device listing and connection, file and folder listing, name and info queries, and
 * sending, receiving, reading and deleting files. Strings cross as UTF-16 through LPWStr. Results
 * come back as int codes, as caller-sized buffers, or as raw IntPtr values that the caller must
 * read.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PortableDeviceSync
{
    public class NativeFuntions
    {
        [DllImport("PortableSync.dll")]
        public static extern int Init(IntPtr handle, uint flags, uint options);

        [DllImport("PortableSync.dll")]
        public static extern void Uninit();

        /// <summary>
        /// Returns an unmanaged pointer and reports an entry count through count; reading what it
        /// points to is left to the caller.
        /// </summary>
        [DllImport("PortableSync.dll")]
        public static extern IntPtr GetPortablePortableSyncList(ref int count);

        [DllImport("PortableSync.dll")]
        public static extern void FreeList(IntPtr list);

        [DllImport("PortableSync.dll")]
        public static extern void Free(IntPtr pointer);

        [DllImport("PortableSyn.dll")]
        public static extern IntPtr GetPortableDevice([MarshalAs(UnmanagedType.LPWStr)] string deviceID);

        /// <summary>
        /// The StringBuilder is a caller-allocated UTF-16 buffer whose capacity is passed as
        /// bufferLength.
        /// </summary>
        [DllImport("PortableSyn.dll")]
        public static extern int ConnectDevice([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer, int bufferLength);

        [DllImport("PortableSyn.dll")]
        public static extern void UnconnectDevice([MarshalAs(UnmanagedType.LPWStr)] string deviceID);

        [DllImport("PortableSyn.dll")]
        public static extern int IsConnected([MarshalAs(UnmanagedType.LPWStr)] string deviceID);

        /// <summary>
        /// Both ref ints are written by the native side, alongside the returned unmanaged pointer.
        /// </summary>
        [DllImport("PortableSyn.dll")]
        public static extern IntPtr GetFiles([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] string parentID, ref int count, ref int result);

        [DllImport("PortableSyn.dll")]
        public static extern int GetFileName([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] string fileId, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder fileName, int fileNameLength);

        [DllImport("PortableSyn.dll")]
        public static extern IntPtr GetFolders([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] string parentID, ref int count, ref int result);

        [DllImport("PortableSyn.dll")]
        public static extern int SendFile([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] string srcFilePath, [MarshalAs(UnmanagedType.LPWStr)] string parentID, [MarshalAs(UnmanagedType.LPWStr)] string fileName, int type, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder newFileIDSB, int fileIDLength);

        [DllImport("PortableSyn.dll")]
        public static extern int DeleteFileFromDevice([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] string fileId);

        /// <summary>
        /// Fills the given FileStruct in place. Its fixed 256-byte array and numeric fields are
        /// copied back through ref.
        /// </summary>
        [DllImport("PortableSyn.dll")]
        public static extern int GetFileInfo([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] string fileId, ref FileStruct fileStruct);

        [DllImport("PortableSyn.dll")]
        public static extern int RecvFile([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] string fileId, [MarshalAs(UnmanagedType.LPWStr)] string targetPath);

        /// <summary>
        /// Reads into buffer at uOffset for up to uCount bytes, and reports through readSize how
        /// many arrived.
        /// </summary>
        [DllImport("PortableSyn.dll")]
        public static extern int ReadFileFromDevice([MarshalAs(UnmanagedType.LPWStr)] string deviceID,  [MarshalAs(UnmanagedType.LPWStr)] string fileId, UInt64 uOffset, UInt32 uCount, byte[] buffer, ref UInt32 readSize);
    }
}
