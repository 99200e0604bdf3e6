using Microsoft.VisualStudio.DeviceConnectivity.Interop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Linq;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// Thrown when the device is not connected or a resolved path falls outside the app's isolated
    /// store.
    /// </summary>
    public class RemoteIsolatedStorageException : Exception
    {
         public RemoteIsolatedStorageException()
            : base()
        {
        }

        public RemoteIsolatedStorageException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Accesses the isolated storage of an application installed on the device.
    /// </summary>
    public class RemoteIsolatedStorageFile
    {
        /// <summary>
        /// {0} is filled with the product Guid in its default hyphenated form without braces; every
        /// store path must start with the result.
        /// </summary>
        private static string IsolatedStorePathFormat =  @"\Applications\Data\{0}\Data\IsolatedStore\";    
        private static string FILE_SEPARATOR = @"\";
        /// <summary>
        /// The application type value that counts as a debug app in the check below.
        /// </summary>
        private static int PAIT_DEBUG = 3;

        ConManServer mConmanServer;
        Guid mProductId;
        RemoteFile mRemoteFile;
        string mAppStoreRootPath = null;

        /// <summary>
        /// Create a RemoteIsolatedStorageFile instance bound with ConManServer (CONMANCLNTLib)
        /// for the application with the given product id.
        /// </summary>
        internal RemoteIsolatedStorageFile(Guid productId, ConManServer conManServer)
        {
            mProductId     = productId;
            mConmanServer  = conManServer;
            // Fields are assigned before the null check, so with a null server the RemoteFile is
            // still built and the ArgumentNullException comes from the check below.
            mRemoteFile    = new RemoteFile(mConmanServer);

            // The root ends with a separator, so the prefix test in CheckStorePathSecurity cannot
            // match a sibling folder whose name only starts the same way.
            mAppStoreRootPath = String.Format(IsolatedStorePathFormat, productId);

            if (conManServer == null)
            {
                throw new ArgumentNullException("conManServer");
            }

            if (!conManServer.IsConnected())
            {
                throw new RemoteIsolatedStorageException("Device not connected");
            }

            // The install and debug checks run once, at construction; later calls do not repeat
            // them.
            CheckStoreAccessRules();
        }

        /// <summary>
        /// Check if the application is installed and 
        /// is a debug signed application.
        /// </summary>
        private void CheckStoreAccessRules()
        {
            if (!this.IsApplicationInstalled())
            {
                throw new AppNotInstalledException(CoreconUI.ErrorApplicationNotInstalled);
            }

            if (!this.IsDebugApplication(mProductId))
            {
                throw new SecureStoreException(CoreconUI.ErrorNonDebugAppStoreAccess);
            }
        }

        /// <summary>
        /// Check if the application is installed.
        /// </summary>
        private bool IsApplicationInstalled()
        {
            // The install query wants the Guid wrapped in braces, unlike the type query below.
            String AppInstanceID = "{" + mProductId.ToString() + "}";
            return (this.mConmanServer as ICcConnection3).IsApplicationInstalled(AppInstanceID);
        }

        /// <summary>
        /// check if the application is a debug application.
        /// </summary>
        private bool IsDebugApplication(Guid productId)
        {
            ICcConnection4 connection4 = mConmanServer as ICcConnection4;
            // The type query takes the Guid without braces.
            uint type = connection4.GetApplicationType(productId.ToString());
            return (PAIT_DEBUG == type) ? true : false;
        }

        /// <summary>
        /// Only null is rejected, always with the parameter name "fileInfo"; errMsg is not used,
        /// and empty names are left to the absolute path mapping.
        /// </summary>
        private void ValidateRemoteFile(string deviceFileName, string errMsg)
        {
            if (deviceFileName == null)
            {
                throw new ArgumentException(CoreconUI.ErrorFileNameEmpty, "fileInfo");
            }
        }

        /// <summary>
        /// Check device path to see if it is within user's application store
        /// </summary>
        /// <param name="devicePath"></param>
        private void CheckStorePathSecurity(String devicePath)
        {
            // GetFullPath is the desktop's resolver: it folds ".." segments and adds a drive
            // prefix to a rooted path.
            string devPath = Path.GetFullPath(devicePath);
            // Drops the two character drive prefix, such as "C:", so the result can be compared to
            // the drive-less store root.
            devPath = devPath.Substring(2);
            // A trailing separator is added so the store root itself, given without one, still
            // passes the prefix test.
            devPath += FILE_SEPARATOR;
            // StartsWith here is culture-sensitive and case-sensitive.
            if (!devPath.StartsWith(mAppStoreRootPath))
            {
                throw new RemoteIsolatedStorageException(devicePath);
            }
        }

        /// <summary>
        /// Returns list of files and directories within a device directory.
        /// </summary>
        /// <param name="searchPattern">
        /// Directory pathname relative to the isolated store. Pathname can include wildcards.
        /// </param>
        /// <returns>
        /// RemoteFileInfo array.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// The file list could not be obtained.
        /// </exception>
        public List<RemoteFileInfo> GetDirectoryListing(string searchPattern)
        {
            // The listing is never recursive, and the pattern is resolved under the store root and
            // checked to stay inside it.
            return mRemoteFile.GetDirectoryListing(ToISAbsolutePath(searchPattern),false);
        }

        /// <summary>
        /// Sends a file from a desktop to a device.
        /// </summary>
        /// <param name="sourceDesktopFilePath">
        /// Source file name on a desktop.
        /// </param>
        /// <param name="targetDeviceFilePath">
        /// Target file on a device.  
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The <i>sourceDesktopFilePath</i> is null. 
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The <i>targetDeviceFilePath</i> is null or the <i>fileName</i> is of Zero length.
        /// </exception>
        /// <exception cref="RemoteIsolatedStorageException">
        /// The <i>targetDeviceFilePath</i> is not in the app isolatedstore folder.  
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// The file is not found.
        /// </exception>
        public void SendFile(string sourceDesktopFilePath, 
            string targetDeviceFilePath, bool createNew = false)
        {
            // Arg Check
            if (sourceDesktopFilePath == null)
            {
                throw new ArgumentNullException("sourceDesktopFilePath");
            }

            ValidateRemoteFile(targetDeviceFilePath, "targetDeviceFilePath");
            string absoluteISPath = ToISAbsolutePath(targetDeviceFilePath);
            // Unless createNew is set, the target must already exist; the send itself always uses
            // CREATE_ALWAYS.
            if (!createNew && !mRemoteFile.FileExists(absoluteISPath))
            {
                throw new FileNotFoundException(targetDeviceFilePath);
            }
            
            mRemoteFile.SendFile(
                sourceDesktopFilePath,
                absoluteISPath, 
                (uint)FileCreationDispositionFlags.CONMAN_CREATE_ALWAYS,
                tagFileCustomAction.CONMAN_ACTION_NONE
                );
        }

        /// <summary>
        /// Receives a file from a device to a desktop.
        /// </summary>
        /// <param name="sourceDeviceFilePath">
        /// Source file name on a device.
        /// </param>
        /// <param name="targetDesktopFilePath">
        /// Target file on a desktop.  
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The <i>targetDesktopFilePath</i> is null. 
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The <i>sourceDeviceFilePath</i> is null or the <i>fileName</i> is of Zero length.
        /// </exception>
        /// <exception cref="RemoteIsolatedStorageException">
        /// The <i>sourceDeviceFilePath</i> is not in the app isolatedstore folder.  
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// The file is not found.
        /// </exception>
        public void ReceiveFile(string sourceDeviceFilePath,
            string targetDesktopFilePath, bool createNew = false)
        {
            // Arg Check
            if (targetDesktopFilePath == null)
            {
                throw new ArgumentNullException("targetDesktopFilePath");
            }

            ValidateRemoteFile(sourceDeviceFilePath, "sourceDeviceFilePath");
            string absoluteISPath = ToISAbsolutePath(sourceDeviceFilePath);
            // Checks the device side source; createNew leaves this check to the receive call.
            if (!createNew && !mRemoteFile.FileExists(absoluteISPath))
            {
                throw new FileNotFoundException(sourceDeviceFilePath);
            }
            // The desktop target is created or overwritten through CREATE_ALWAYS.
            mRemoteFile.ReceiveFile(
                absoluteISPath, 
                targetDesktopFilePath,
                (uint)FileCreationDispositionFlags.CONMAN_CREATE_ALWAYS
                );
        }

        /// <summary>
        /// Deletes the specified device file.
        /// </summary>
        /// <param name="targetDeviceFilePath">
        /// Name of the device file to delete.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>fileName</i>.
        /// </exception>
        /// <exception cref="RemoteIsolatedStorageException">
        /// The <i>targetDeviceFilePath</i> is not in the app isolatedstore folder.  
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
        public void DeleteFile(string targetDeviceFilePath)
        {
            ValidateRemoteFile(targetDeviceFilePath, "targetDeviceFilePath");
            mRemoteFile.RemoveFile(ToISAbsolutePath(targetDeviceFilePath));
        }

        /// <summary>
        /// Makes a directory on the device. 
        /// </summary>
        /// <param name="targetDeviceDirPath">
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
        /// <exception cref="RemoteIsolatedStorageException">
        /// The <i>targetDeviceDirPath</i> is not in the app isolatedstore folder.  
        /// </exception>
        public void CreateDirectory(string targetDeviceDirPath)
        {
            ValidateRemoteFile(targetDeviceDirPath, "targetDeviceDirPath");
            mRemoteFile.MakeDirectory(ToISAbsolutePath(targetDeviceDirPath));
        }

        /// <summary>
        /// Deletes a directory on the device.
        /// </summary>
        /// <param name="targetDeviceDirPath">
        /// Name of the device directory to delete.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A <code>null</code> reference is specified for the <i>deviceDirPath</i>.
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// The file specified by <i>deviceDirPath</i> parameter is not found.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The file name is invalid.
        /// </exception>
        /// <exception cref="CoreConException">
        /// Unexpected error.
        /// </exception>
        /// <exception cref="RemoteIsolatedStorageException">
        /// The <i>targetDeviceDirPath</i> is not in the app isolatedstore folder.  
        /// </exception>
        public void DeleteDirectory(string targetDeviceDirPath)
        {
            ValidateRemoteFile(targetDeviceDirPath, "targetDeviceDirPath");
            // Deletion is always recursive, so a directory that still has contents is removed with
            // them.
            mRemoteFile.RemoveDirectory(ToISAbsolutePath(targetDeviceDirPath),true);
        }

        /// <summary>
        /// Determines whether a device directory exists.
        /// </summary>
        /// <param name="targetDeviceDirPath">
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
        /// <exception cref="RemoteIsolatedStorageException">
        /// The <i>targetDeviceDirPath</i> is not in the app isolatedstore folder.  
        /// </exception>
        public bool DirectoryExists(string targetDeviceDirPath)
        {
            ValidateRemoteFile(targetDeviceDirPath, "targetDeviceDirPath");
            return mRemoteFile.DirectoryExists(ToISAbsolutePath(targetDeviceDirPath));
        }

        /// <summary>
        /// Determines whether a file exists on a device.
        /// </summary>
        /// <param name="targetDeviceFilePath">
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
        /// <exception cref="RemoteIsolatedStorageException">
        /// The <i>targetDeviceFilePath</i> is not in the app isolatedstore folder.  
        /// </exception>
        public bool FileExists(string targetDeviceFilePath)
        {
            ValidateRemoteFile(targetDeviceFilePath, "targetDeviceFilePath");
            return mRemoteFile.FileExists(ToISAbsolutePath(targetDeviceFilePath));   
        }

        /// <summary>
        /// Returns string representing the absolute path in IS.
        /// </summary>
        /// <param name="relativePath"></param>
        /// <exception cref="RemoteIsolatedStorageException">
        /// The file is out of application isolatedStorage folder.
        /// </exception>
        /// <returns></returns>
        private string ToISAbsolutePath(string relativePath)
        {
            // Plain concatenation: an empty relativePath resolves to the store root itself, and a
            // rooted path is appended under it rather than replacing it.
            string strAbsolutePath = mAppStoreRootPath + relativePath;
            this.CheckStorePathSecurity(strAbsolutePath);
            return strAbsolutePath;
        }
    }
}
