/*
 * Adapts a ConnectivityQ remote application to IRemoteApplication. Launch, update, terminate and
 * uninstall calls are forwarded unchanged to the wrapped application. Isolated storage is handed
 * back wrapped in a RemoteIsolatedStorageFileObject. Instances are created only inside this
 * assembly, by DeviceObject, from the applications that the device returns.
 */
namespace ConnectCoreQ
{
    using System;
    using Microsoft.SmartDevice.ConnectivityQ;
    using Connect.Interface;
    using System.Runtime.InteropServices;

    public class RemoteApplicationObject : IRemoteApplication
    {
        private Microsoft.SmartDevice.ConnectivityQ.RemoteApplication innerApplication;
        public Guid InstanceID
        {
            get
            {
                return innerApplication.InstanceID;
            }
        }

        public void TerminateRunningInstances()
        {
            innerApplication.TerminateRunningInstances();
        }

        public void UpdateApplication(string applicationGenre, string iconPath, string xapPackage)
        {
            innerApplication.UpdateApplication(applicationGenre, iconPath, xapPackage);
        }

        public void Launch()
        {
            innerApplication.Launch();
        }

        public void Launch(string serviceInfo)
        {
            innerApplication.Launch(serviceInfo);
        }

        public bool IsRunning()
        {
            return innerApplication.IsRunning();
        }

        /// <summary>
        /// Wraps the inner store anew on each call, so repeated calls give distinct wrapper
        /// objects.
        /// </summary>
        public IRemoteIsolatedStorageFile GetIsolatedStore()
        {
            return new RemoteIsolatedStorageFileObject(innerApplication.GetIsolatedStore());
        }

        /// <summary>
        /// Returns the inner call's boolean unchanged; no check is added here.
        /// </summary>
        public bool UpdateInstalledFile(string fileNameRelPath, string srcFilePath)
        {
            return innerApplication.UpdateInstalledFile(fileNameRelPath, srcFilePath);
        }

        /// <summary>
        /// The two arrays are passed as given, and the inner integer result is returned unchanged.
        /// </summary>
        public int UpdateInstalledFiles(string[] fileList, string[] xapDeviceRelativePaths)
        {
            return innerApplication.UpdateInstalledFiles(fileList, xapDeviceRelativePaths);
        }

        /// <summary>
        /// Same arguments as UpdateInstalledFiles, but the inner call returns nothing.
        /// </summary>
        public void UpdateInstalledFilesInfo(string[] fileList, string[] xapDeviceRelativePaths)
        {
            innerApplication.UpdateInstalledFilesInfo(fileList, xapDeviceRelativePaths);
        }

        public void Uninstall()
        {
            innerApplication.Uninstall();
        }

        public Guid ProductID
        {
            get
            {
                return innerApplication.ProductID;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as DeviceObject, can wrap an application.
        /// </summary>
        internal RemoteApplicationObject(Microsoft.SmartDevice.ConnectivityQ.RemoteApplication remoteApplication)
        {
            innerApplication = remoteApplication;
        }
    }
}
