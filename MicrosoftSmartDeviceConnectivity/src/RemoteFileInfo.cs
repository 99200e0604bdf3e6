using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio.DeviceConnectivity.Interop;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// File information on a device.
    /// </summary>
    public class RemoteFileInfo
    {
        /// <summary>
        /// Holds the path exactly as it was passed to the query, not a name taken from the device.
        /// </summary>
        string mFullName;
        FileAttributes mFileAttribute;
        long mLength;
        DateTime mCreationTime;
        DateTime mLastAccessTime;
        DateTime mLastWriteTime;
        /// <summary>
        /// Null unless a recursive listing filled it in.
        /// </summary>
        List<RemoteFileInfo> mChildren;

        /// <summary>
        /// The full path of the directory or file. 
        /// </summary>
        public string Name { get { return mFullName; } }
        
        /// <summary>
        /// Gets or sets the attributes of the file or directory.
        /// </summary>
        public FileAttributes  FileAttribute { get { return mFileAttribute; }  set { mFileAttribute = value;} }
        
        /// <summary>
        /// Gets or sets the size, in bytes, of the current file.
        /// </summary>
        public long Length { get { return mLength; } set { mLength = value; } }

        /// <summary>
        /// Gets or sets the creation time of the current file or directory.
        /// </summary>
        public DateTime CreationTime{ get { return mCreationTime; } set { mCreationTime = value; } }

        /// <summary>
        /// Gets or sets the time the current file or directory was last accessed.
        /// </summary>
        public DateTime LastAccessTime{ get { return mLastAccessTime; } set { mLastAccessTime = value; } }

        /// <summary>
        /// Gets or sets the time when the current file or directory was last written to.
        /// </summary>
        public DateTime LastWriteTime{get{return mLastWriteTime;} set{mLastWriteTime = value;}}

        /// <summary>
        /// Gets or sets the file information of the entries in the particular directory.
        /// </summary>
        internal List<RemoteFileInfo> Children
        {
            get { return mChildren; }
            set { mChildren = value; }
        }

        /// <summary>
        /// Determines whether a file is a directory. 
        /// </summary>
        /// <returns>
        /// bool value. True indicates that file is a directory.
        /// </returns>
        public bool IsDirectory()
        {
            // Tests only the Directory bit, so extra attribute bits such as Hidden or ReadOnly do
            // not change the result.
            return ((FileAttribute & FileAttributes.Directory) == FileAttributes.Directory);
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal RemoteFileInfo(string fullName, tagFileInfo fileinfo)
        {
            mFullName = fullName;
            // The size is taken from the raw struct field with a plain cast.
            mLength = (long)fileinfo.m_FileSize;
            long ltime;
            // The high half is cast to long before the shift, so its bits are not lost; the low
            // half is then added as an unsigned value. Example: high 1 and low 5 give 4294967301.
            ltime = ((long)fileinfo.m_CreationTime.dwHighDateTime) << 32;
            ltime += fileinfo.m_CreationTime.dwLowDateTime;
            // FromFileTime reads the value as UTC and converts it to local time, so the properties
            // hold local times.
            mCreationTime = DateTime.FromFileTime(ltime);
            ltime = ((long)fileinfo.m_LastAccessTime.dwHighDateTime) << 32;
            ltime += fileinfo.m_LastAccessTime.dwLowDateTime;
            mLastAccessTime = DateTime.FromFileTime(ltime);
            ltime = ((long)fileinfo.m_LastWriteTime.dwHighDateTime) << 32;
            ltime += fileinfo.m_LastWriteTime.dwLowDateTime;
            mLastWriteTime = DateTime.FromFileTime(ltime);
            // The raw attribute bits are cast straight to FileAttributes, so bits unknown to the
            // enum are kept.
            mFileAttribute = (FileAttributes)fileinfo.m_FileAttributes;
            mChildren = null;
        }
    }
}
