namespace ConnectCoreQ
{
    using Microsoft.SmartDevice.ConnectivityQ;
    using System.IO;
    using System.Runtime.CompilerServices;
    using Connect.Interface;

    /// <summary>
    /// Wraps file metadata from an isolated store listing.
    /// </summary>
    public class RemoteFileInfoObject : IRemoteFileInfo
    {
        private Microsoft.SmartDevice.ConnectivityQ.RemoteFileInfo innerFileInfo;
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return innerFileInfo.Name;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDirectory()
        {
            return innerFileInfo.IsDirectory();
        }

        public long Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return innerFileInfo.Length;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RemoteFileInfoObject(Microsoft.SmartDevice.ConnectivityQ.RemoteFileInfo remoteFileInfo)
        {
            innerFileInfo = remoteFileInfo;
        }

        public FileAttributes FileAttribute
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return innerFileInfo.FileAttribute;
            }
            // The new value is written to the wrapped info object; this wrapper keeps no copy of
            // its own.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                innerFileInfo.FileAttribute = value;
            }
        }
    }
}
