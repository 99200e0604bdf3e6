/*
 * Exposes a ConnectivityQ remote file entry as IRemoteFileInfo. Every property reads from, or
 * writes to, the wrapped entry.
 */
namespace ConnectCoreQ
{
    using Microsoft.SmartDevice.ConnectivityQ;
    using System.IO;
    using Connect.Interface;

    public class RemoteFileInfoObject : IRemoteFileInfo
    {
        private Microsoft.SmartDevice.ConnectivityQ.RemoteFileInfo innerFileInfo;
        public string Name
        {
            get
            {
                return innerFileInfo.Name;
            }
        }

        public bool IsDirectory()
        {
            return innerFileInfo.IsDirectory();
        }

        public long Length
        {
            get
            {
                return innerFileInfo.Length;
            }
        }

        /// <summary>
        /// Public, so callers outside this assembly can wrap entries too;
        /// RemoteIsolatedStorageFileObject uses it for directory listings.
        /// </summary>
        public RemoteFileInfoObject(Microsoft.SmartDevice.ConnectivityQ.RemoteFileInfo remoteFileInfo)
        {
            innerFileInfo = remoteFileInfo;
        }

        /// <summary>
        /// Both accessors pass straight through to the wrapped entry, so this wrapper keeps no copy
        /// of the attributes.
        /// </summary>
        public FileAttributes FileAttribute
        {
            get
            {
                return innerFileInfo.FileAttribute;
            }
            set
            {
                innerFileInfo.FileAttribute = value;
            }
        }
    }
}
