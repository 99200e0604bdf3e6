using System;
using System.IO;
using Microsoft.VisualStudio.DeviceConnectivity.Interop;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// An application installed on the device.
    /// </summary>
    public class RemoteApplication
    {
        /// <summary>
        /// {0} is the product Guid; the installed files of the xap lie under this folder.
        /// </summary>
        private static string InstallPathFormat = @"\Applications\Install\{0}\Install\";

        ConManServer mConmanServer;
        RemoteFile mRemoteFile;
        Guid mProductId;
        Guid mInstanceId;

        internal RemoteApplication(ConManServer conmanServer, Guid productId, Guid instanceId)
        {
            mConmanServer = conmanServer;
            mRemoteFile = new RemoteFile(conmanServer);
            mProductId = productId;
            mInstanceId = instanceId;
        }

        private ICcConnection3 Connection { get { return mConmanServer as ICcConnection3; } }

        /// <summary>
        /// The product id of the application.
        /// </summary>
        public Guid ProductID { get { return mProductId; } }

        /// <summary>
        /// The instance id the application was installed with.
        /// </summary>
        public Guid InstanceID { get { return mInstanceId; } }

        /// <summary>
        /// Starts the application.
        /// </summary>
        public void Launch()
        {
            Launch(null);
        }

        /// <summary>
        /// Starts the application with the given service information as its arguments.
        /// </summary>
        public void Launch(string serviceInfo)
        {
            Device.Call(() => Connection.LaunchApplication(mProductId.ToString(), serviceInfo));
        }

        /// <summary>
        /// Whether the application runs.
        /// </summary>
        public bool IsRunning()
        {
            return Device.Call(() => Connection.IsApplicationRunning(mProductId.ToString()));
        }

        /// <summary>
        /// Ends every running instance of the application.
        /// </summary>
        public void TerminateRunningInstances()
        {
            Device.Call(() => Connection.TerminateApplication(mProductId.ToString()));
        }

        /// <summary>
        /// Replaces the installed application by a new xap package.
        /// </summary>
        public void UpdateApplication(string applicationGenre, string iconPath, string xapPackage)
        {
            Device.Call(() => Connection.UpdateApplication(mProductId.ToString(), applicationGenre, iconPath, xapPackage));
        }

        /// <summary>
        /// Removes the application from the device.
        /// </summary>
        public void Uninstall()
        {
            Device.Call(() => Connection.UninstallApplication(mProductId.ToString()));
        }

        /// <summary>
        /// The application's isolated store; only a debug application's can be reached.
        /// </summary>
        public RemoteIsolatedStorageFile GetIsolatedStore()
        {
            return new RemoteIsolatedStorageFile(mProductId, mConmanServer);
        }

        /// <summary>
        /// Replaces one installed file by a desktop file. Only a file that the installed xap
        /// holds is replaced; false when there is none at that path.
        /// </summary>
        public bool UpdateInstalledFile(string fileNameRelPath, string srcFilePath)
        {
            string deviceFile = string.Format(InstallPathFormat, mProductId) + fileNameRelPath;
            if (!mRemoteFile.FileExists(deviceFile))
            {
                return false;
            }
            Device.Call(() => mRemoteFile.SendFile(srcFilePath, deviceFile,
                (uint)FileCreationDispositionFlags.CONMAN_CREATE_ALWAYS, tagFileCustomAction.CONMAN_ACTION_NONE));
            return true;
        }

        /// <summary>
        /// Replaces each installed file at xapDeviceRelativePaths[i] by the desktop file
        /// fileList[i]; gives how many were replaced.
        /// </summary>
        public int UpdateInstalledFiles(string[] fileList, string[] xapDeviceRelativePaths)
        {
            int updated = 0;
            for (int i = 0; i < fileList.Length; ++i)
            {
                if (UpdateInstalledFile(xapDeviceRelativePaths[i], fileList[i]))
                {
                    ++updated;
                }
            }
            return updated;
        }

        /// <summary>
        /// Gives each installed file at xapDeviceRelativePaths[i] the last write time of the
        /// desktop file fileList[i].
        /// </summary>
        public void UpdateInstalledFilesInfo(string[] fileList, string[] xapDeviceRelativePaths)
        {
            for (int i = 0; i < fileList.Length; ++i)
            {
                mRemoteFile.SetLastWriterTime(string.Format(InstallPathFormat, mProductId) + xapDeviceRelativePaths[i],
                    File.GetLastWriteTime(fileList[i]));
            }
        }
    }
}
