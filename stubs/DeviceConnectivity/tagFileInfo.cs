// Stand-in for the interop's file information struct, as ConManServer.GetFileInfo and SetFileInfo
// pass it.
namespace Microsoft.VisualStudio.DeviceConnectivity.Interop
{
    /// <summary>
    /// Size, attributes and times of a file or folder on the device.
    /// </summary>
    public struct tagFileInfo
    {
        public long m_FileSize;
        public int m_FileAttributes;
        public _FILETIME m_CreationTime;
        public _FILETIME m_LastAccessTime;
        public _FILETIME m_LastWriteTime;
    }
}
