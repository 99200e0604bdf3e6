using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio.DeviceConnectivity.Interop;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// Basic file operations on the device.
    /// </summary>
    /// <remarks>
    /// The path of device file must be an absolute path.
    /// </remarks>
	internal class RemoteFile
	{
		/// <summary>
		/// Shared connection through which every device call in this class is made; the constructor
		/// stores it without a null check.
		/// </summary>
		ConManServer m_conmanserver = null;

		internal RemoteFile(ConManServer conmanserver)
		{
			this.m_conmanserver = conmanserver;
		}

		/// <summary>
		/// Null and empty names are rejected before any device round trip; errMsg is passed as the
		/// parameter name of the exception, not as its message.
		/// </summary>
		private static void ValidateFileName(string fileName, string errMsg)
		{
			if ( fileName == null )  
			{
				throw new ArgumentNullException( errMsg );
			}
			else if ( fileName.Length == 0 )
			{
				throw new ArgumentException( CoreconUI.ErrorFileNameEmpty, errMsg);
			}
		}
        /// <summary>
        /// Deletes the specified device file.
        /// </summary>
        /// <param name="deviceFilePath">
        /// Name of the device file to delete.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>fileName</i>.
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// The file specified by <i>fileName</i> parameter is not found.
        /// </exception>
        ///  <exception cref="ArgumentException">
        /// The file name is invalid.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpected error.
        /// </exception>
        public void RemoveFile(string deviceFilePath)
		{
			// Only null and empty are checked here; any other malformed path is left for the
			// device to reject.
			ValidateFileName(deviceFilePath, "deviceFilePath");
			try
			{
				// A COM failure is turned into a library exception by Device.TranslateException,
				// while a FileNotFoundException from the interop layer is rethrown below with the
				// device path attached so callers can read FileName.
				this.m_conmanserver.RemoveFile( deviceFilePath );
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				Device.TranslateException( ex );
			}
			catch (System.IO.FileNotFoundException ex)
			{
				//Re throw with file name as argument for exception constructor could be used 
				//when user tries to delete remote file
				throw new System.IO.FileNotFoundException(ex.Message, deviceFilePath);
			}
		}
        /// <summary>
        /// Makes a directory on the device. 
        /// </summary>
        /// <param name="deviceDirPath">
        /// Directory to create.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>deviceDirPath</i>.
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// The file specified by <i>deviceDirPath</i> parameter is not found.
        /// </exception>
        ///  <exception cref="ArgumentException">
        /// The file name is invalid.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpected error.
        /// </exception>
        public void MakeDirectory(string deviceDirPath)
		{
			ValidateFileName(deviceDirPath, "deviceDirPath");
			string strDirName = null;
			try
			{
				// Only the last path segment is checked for illegal characters, since the
				// separators in the rest of the path would always match the invalid set.
				strDirName = Path.GetFileName(deviceDirPath);
			}
			catch (ArgumentException ex)
			{
				// Path.GetFileName throws on characters illegal in a desktop path; the exception
				// is rethrown against the caller's parameter name.
				throw  new ArgumentException(ex.Message, "deviceDirPath");
			}
			// IndexOfAny returns -1 when no invalid file name character is present, so any other
			// value means at least one was found.
			if ( -1 != strDirName.IndexOfAny(Path.GetInvalidFileNameChars()) )
			{
				throw  new ArgumentException(CoreconUI.ErrorIllegalCharInFilename, "deviceDirPath");
			}
			try
			{
				this.m_conmanserver.MakeDirectory(deviceDirPath);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				Device.TranslateException(ex);
			}
			catch (System.IO.FileNotFoundException ex)
			{
				//Re throw with file name as argument for exception constructor could be used 
				//when user tries to move remote file
				throw new System.IO.FileNotFoundException(ex.Message, deviceDirPath);
			}
		}

        /// <summary>
        /// Returns file information on a file or directory.
        /// </summary>
        /// <param name="deviceFilePath">
        /// Filename (including path) to retrieve information for.
        /// </param>
        /// <returns>
        /// RemoteFileInfo object. 
        /// </returns>
        public RemoteFileInfo GetFileInfo(string deviceFilePath)
		{
			ValidateFileName(deviceFilePath, "deviceFilePath");
			// Starts zeroed so the out call below has a value to overwrite.
			tagFileInfo fileinfo = new tagFileInfo();
			try
			{
				this.m_conmanserver.GetFileInfo(deviceFilePath, out fileinfo);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				Device.TranslateException(ex);
			}
			catch (System.IO.FileNotFoundException ex)
			{
				//Re throw with file name as argument for exception constructor could be used 
				//when user tries to get file info of a remote file
				throw new System.IO.FileNotFoundException(ex.Message, deviceFilePath);
			}
			// If TranslateException returns instead of throwing, this builds the result from
			// whatever the out call left in fileinfo.
			return new RemoteFileInfo(deviceFilePath,fileinfo);
		}

        /// <summary>
        /// Deletes a directory on the device.
        /// </summary>
        /// <param name="deviceDirPath">
        /// Name of the device directory to delete.
        /// </param>
        /// <param name="recursiveDelete">
        /// Boolean value that specifies that all files and subfolders need to be
        /// deleted recursively.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>deviceDirPath</i>.
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// The file specified by <i>deviceDirPath</i> parameter is not found.
        /// </exception>
        ///  <exception cref="ArgumentException">
        /// The file name is invalid.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpected error.
        /// </exception>
        public void RemoveDirectory(string deviceDirPath, bool recursiveDelete)
		{
			ValidateFileName(deviceDirPath, "deviceDirPath");
			try
			{
				this.m_conmanserver.DeleteDirectory(deviceDirPath, recursiveDelete);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				Device.TranslateException(ex);
			}
			catch (System.IO.FileNotFoundException ex)
			{
				//Re throw with file name as argument for exception constructor could be used 
				//when user tries to remove a remote directory
				throw new System.IO.FileNotFoundException(ex.Message, deviceDirPath);
			}
		}

        /// <summary>
        /// Returns list of files and directories within a device directory.
        /// </summary>
        /// <param name="deviceDirPath">
        /// Root directory pathname. Pathname can include wildcards.
        /// </param>
        /// <param name="recursive">
        /// Indicates whether or not all sub directories should also be listed.
        /// </param>
        /// <returns>
        /// RemoteFileInfo array.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// The file list could not be obtained.
        /// </exception>
        public List<RemoteFileInfo> GetDirectoryListing(string deviceDirPath,
                                                          bool recursive)
        {
            ValidateFileName(deviceDirPath, "deviceDirPath");
            try
            {
                // Listing needs the ICcConnection4 interface; the plain as cast gives null when
                // the server lacks it, and the call below then throws NullReferenceException
                // rather than a COMException.
                ICcConnection4 icc4 = m_conmanserver as ICcConnection4;
                // Each element is read below as a full device path and passed to GetFileInfo, so
                // this costs one extra round trip per entry.
                Array objListing = icc4.GetDirectoryListing(deviceDirPath);
                if (null != objListing)
                {
                    int len = objListing.Length;
                    List<RemoteFileInfo> fileInfoArr = new List<RemoteFileInfo>(len);
                    for (int j = 0; j < len;++j)
                    {
                        RemoteFileInfo fileInfo =
                            GetFileInfo((String)objListing.GetValue(j));
                        fileInfoArr.Add(fileInfo);
                        // Recursion uses the child's full Name as the new root; a listing with no
                        // entries, or a null array, gives an empty list rather than null.
                        if (recursive && fileInfo.IsDirectory())
                        {
                            // Children is only filled when recursive is true, so it stays null for
                            // entries of a flat listing.
                            fileInfo.Children = GetDirectoryListing(fileInfo.Name, recursive);
                        }
                    }
                    return fileInfoArr;
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Device.TranslateException(ex);
            }
            // Reached on a null listing, or after a COM error if TranslateException returns, so
            // the caller always gets a list, never null.
            return new List<RemoteFileInfo>();
        }

        /// <summary>
        /// Receives a file from a device. 
        /// </summary>
        /// <param name="deviceFile">
        /// Source file name on device.
        /// </param>
        /// <param name="desktopFile">
        /// Target file on desktop.
        /// </param>
        /// <param name="creationDisposition">
        /// Flag that controls to overwrite or append to existing file or otherwise.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>fileName</i>.
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// The file specified by <i>deviceFile</i> parameter is not found.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The file name is invalid.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpected error.
        /// </exception>
        public void ReceiveFile(string deviceFile, string desktopFile, uint creationDisposition)
		{
			ValidateFileName(deviceFile, "deviceFile");
			ValidateFileName(desktopFile, "desktopFile");
			// Unlike the other operations, COM and not-found exceptions are not caught or
			// translated here and reach the caller unchanged.
			this.m_conmanserver.ReceiveFile(deviceFile, desktopFile, creationDisposition);
		}

        /// <summary>
        /// Sends a file from desktop to a device.
        /// </summary>
        /// <param name="desktopFile">
        /// Source file name on desktop.
        /// </param>
        /// <param name="deviceFile">
        /// Target file on device.
        /// </param>
        /// <param name="creationDisposition">
        /// Integer that controls behavior on overwrite or append to the existing file 
        /// or otherwise.
        /// </param>
        /// <param name="fileCustomAction">
        /// Custom file action.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>fileName</i>.
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// The file specified by <i>deviceFile</i> parameter is not found.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The file name is invalid.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpected error.
        /// </exception>
        public void SendFile(string desktopFile, string deviceFile, uint creationDisposition,
                               tagFileCustomAction fileCustomAction)
		{
			ValidateFileName(desktopFile, "desktopFile");
			ValidateFileName(deviceFile, "deviceFile");
			// As with ReceiveFile, exceptions from the transfer are not translated here.
			this.m_conmanserver.SendFile(desktopFile, deviceFile, creationDisposition, fileCustomAction);
		}

        /// <summary>
        /// Determines whether a device directory exists.
        /// </summary>
        /// <param name="devicePath">
        /// Directory pathname to check for validation.
        /// </param>
        /// <returns>
        /// bool value. True indicates that directory exists.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>fileName</i>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The file name is invalid.
        /// </exception>
        public bool DirectoryExists(string devicePath)
        {
            ValidateFileName(devicePath, "devicePath");
            bool result = false;
            try
            {
                // A missing path is reported as false rather than thrown; a path that exists but
                // is a file also gives false.
                RemoteFileInfo remoteFileInfo = GetFileInfo(devicePath);
                result = remoteFileInfo.IsDirectory();
            }
            catch (System.IO.FileNotFoundException)
            {
                result = false;
            }
            return result;
        }
       
        /// <summary>
        /// Determines whether a file exists on a device.
        /// </summary>
        /// <param name="devicePath">
        /// File pathname to check for validation.
        /// </param>
        /// <returns>
        /// bool value. True indicates that the file exists.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>fileName</i>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The file name is invalid.
        /// </exception>
        public bool FileExists(string devicePath)
        {
            ValidateFileName(devicePath, "devicePath");
            bool result = false;
            try
            {
                RemoteFileInfo remoteFileInfo = GetFileInfo(devicePath);
                // Any entry without the Directory attribute counts as a file.
                result = !(remoteFileInfo.IsDirectory());
            }
            catch (System.IO.FileNotFoundException)
            {
                result = false;
            }
            return result;            
        }

        #region FileInfo property

        /// <summary>
        /// Sets file information.
        /// </summary>
        /// <param name="deviceFilePath">
        /// Filename (including path) to retrieve information for. 
        /// </param>
        /// <param name="fileInfo">
        /// RemoteFileInfo object that contains new information to be set. 
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the fileName.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpcted error.
        /// </exception>
        public void SetFileInfo(string deviceFilePath, RemoteFileInfo fileInfo)
        {
            ValidateFileName(deviceFilePath, "deviceFilePath");         
            if (fileInfo == null)
            {
                throw new ArgumentNullException("fileInfo");
            }
            // Every field of the struct is set below before use, which lets the definite
            // assignment rules accept it without new.
            tagFileInfo fileinfo;
            fileinfo.m_CreationTime = GetFileTime(fileInfo.CreationTime);
            fileinfo.m_LastAccessTime = GetFileTime(fileInfo.LastAccessTime);
            fileinfo.m_LastWriteTime = GetFileTime(fileInfo.LastWriteTime);
            // The size is sent back along with the times and attributes, so the whole record is
            // written in one call.
            fileinfo.m_FileSize = fileInfo.Length;
            fileinfo.m_FileAttributes = (int)fileInfo.FileAttribute;
            try
            {
                this.m_conmanserver.SetFileInfo(deviceFilePath, ref fileinfo);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Device.TranslateException(ex);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                // Re throw with file name as argument for exception constructor could be used
                // when user tries to set file info of a remote file.
                throw new System.IO.FileNotFoundException(ex.Message, deviceFilePath);
            }
        }

        /// <summary>
        /// Splits the 64-bit Windows file time into two 32-bit halves, low then high. Example:
        /// 0x01D0000012345678 becomes low 0x12345678 and high 0x01D00000.
        /// </summary>
        private static _FILETIME GetFileTime(DateTime dateTime)
        {
            _FILETIME time;
            // ToFileTime converts local time to UTC and throws ArgumentOutOfRangeException for
            // dates before 1601.
            long ldatetime = dateTime.ToFileTime();
            time.dwLowDateTime = (uint)(ldatetime & 0xFFFFFFFF);
            // The mask after the shift keeps only the low 32 bits; the uint cast keeps the same
            // bits even when the top bit is set.
            time.dwHighDateTime = (uint)((ldatetime >> 32) & 0xFFFFFFFF);
            return time;
        }

        /// <summary>
        /// Obtains a file's file attributes.
        /// </summary>
        /// <param name="deviceFile">
        /// File name to retrieve information for.
        /// </param>
        /// <returns>
        /// FileAttributes object.
        /// </returns>
        public FileAttributes GetAttributes(string deviceFile)
        {
            return GetFileInfo(deviceFile).FileAttribute;
        }

        /// <summary>
        /// Sets the file attributes for a specified file.
        /// </summary>
        /// <param name="deviceFilePath">
        ///  Filename (including path) to specify attributes for.
        /// </param>
        /// <param name="fileAttr">
        /// FileAttributes object.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>deviceFilePath</i>.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpcted error.
        /// </exception>
        public void SetAttributes(string deviceFilePath, FileAttributes fileAttr)
        {
            // Read-modify-write: the current record is fetched first so the fields not being
            // changed are written back as they were.
            RemoteFileInfo remoteFileInfo = GetFileInfo(deviceFilePath);
            remoteFileInfo.FileAttribute = fileAttr;
            SetFileInfo(deviceFilePath, remoteFileInfo);
        }

        /// <summary>
        /// Gets the file size.
        /// </summary>
        /// <param name="deviceFilePath">
        /// Filename (including path) to retrieve information for. 
        /// </param>
        /// <returns>
        /// File size in bytes. 
        /// </returns>
        public long GetFileSize(string deviceFilePath)
        {
            return GetFileInfo(deviceFilePath).Length;
        }

        /// <summary>
        /// Retrieves the date and time a file was created.
        /// </summary>
        /// <param name="deviceFilePath">
        /// Filename (including path) to retrieve information for.
        /// </param>
        /// <returns>
        /// DateTime object -- the creation time.
        /// </returns>
        public DateTime GetCreationTime(string deviceFilePath)
        {
            return GetFileInfo(deviceFilePath).CreationTime;
        }

        /// <summary>
        /// Sets the date and time a file with the specified path was created.
        /// </summary>
        /// <param name="deviceFilePath">
        /// Filename (including path) to retrieve information for. 
        /// </param>
        /// <param name="creationTime">
        /// DateTime object -- the creation time to set.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>deviceFilePath</i>.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpcted error.
        /// </exception>
        public void SetCreationTime(string deviceFilePath, DateTime creationTime)
        {
            // Same read-modify-write pattern; the other two times pass through a local-to-UTC
            // round trip on the way back.
            RemoteFileInfo remoteFileInfo = GetFileInfo(deviceFilePath);
            remoteFileInfo.CreationTime = creationTime;
            SetFileInfo(deviceFilePath, remoteFileInfo);
        }

        /// <summary>
        /// Determines the date and time the specified file was last accessed.
        /// </summary>
        /// <param name="deviceFilePath">
        /// Filename (including path) to retrieve information for. 
        /// </param>
        /// <returns>
        /// Last access time in local time format.
        /// </returns>
        public DateTime GetLastAccessTime(string deviceFilePath)
        {
            return GetFileInfo(deviceFilePath).LastAccessTime;
        }

        /// <summary>
        /// Sets the date and time the specified file was last accessed.
        /// </summary>
        /// <param name="deviceFilePath">
        /// Filename (including path) to retrieve information for. 
        /// </param>
        /// <param name="accessTime">
        /// Last access time to set -- in local time.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>deviceFilePath</i>.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpcted error.
        /// </exception>
        public void SetLastAccessTime(string deviceFilePath, DateTime accessTime)
        {
            RemoteFileInfo remoteFileInfo = GetFileInfo(deviceFilePath);
            remoteFileInfo.LastAccessTime = accessTime;
            SetFileInfo(deviceFilePath, remoteFileInfo);
        }

        /// <summary>
        /// Retrieves the date and time that the specified file or directory was last
        /// written to.
        /// </summary>
        /// <param name="deviceFilePath">
        /// Filename (including path) to retrieve information for. 
        /// </param>
        /// <returns>
        /// The last write time in local time.
        /// </returns>
        public DateTime GetLastWriteTime(string deviceFilePath)
        {
            return GetFileInfo(deviceFilePath).LastWriteTime;
        }

        /// <summary>
        /// Sets the date and time that the specified file or directory was last written 
        /// to.
        /// </summary>
        /// <param name="deviceFilePath">
        /// Filename (including path) to retrieve information for.
        /// </param>
        /// <param name="writeTime">
        /// Last write time to set -- in local time.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>deviceFilePath</i>.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpcted error.
        /// </exception>
        public void SetLastWriterTime(string deviceFilePath, DateTime writeTime)
        {
            // Same read-modify-write pattern as the other setters; SetFileInfo must stay after the
            // field change so the new value is sent.
            RemoteFileInfo remoteFileInfo = GetFileInfo(deviceFilePath);
            remoteFileInfo.LastWriteTime = writeTime;
            SetFileInfo(deviceFilePath, remoteFileInfo);
        }

        #endregion
	}
}
