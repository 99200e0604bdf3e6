namespace ConnectCoreQ
{
    using System;
    using Microsoft.SmartDevice.ConnectivityQ;
    using System.Runtime.CompilerServices;
    using Connect.Interface;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Wraps an installed application. Each call goes straight to the device, so its exceptions
    /// reach the caller.
    /// </summary>
    public class RemoteApplicationObject : IRemoteApplication
    {
        private Microsoft.SmartDevice.ConnectivityQ.RemoteApplication innerApplication;
        public Guid InstanceID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return innerApplication.InstanceID;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TerminateRunningInstances()
        {
            innerApplication.TerminateRunningInstances();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateApplication(string applicationGenre, string iconPath, string xapPackage)
        {
            innerApplication.UpdateApplication(applicationGenre, iconPath, xapPackage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Launch()
        {
            innerApplication.Launch();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Launch(string serviceInfo)
        {
            innerApplication.Launch(serviceInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsRunning()
        {
            return innerApplication.IsRunning();
        }

        /// <summary>
        /// A new storage wrapper is created on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRemoteIsolatedStorageFile GetIsolatedStore()
        {
            return new RemoteIsolatedStorageFileObject(innerApplication.GetIsolatedStore());
        }

        /// <summary>
        /// Returns the library's result as it is, without checking it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateInstalledFile(string fileNameRelPath, string srcFilePath)
        {
            return innerApplication.UpdateInstalledFile(fileNameRelPath, srcFilePath);
        }

        /// <summary>
        /// The two arrays are forwarded as they are; their lengths are not compared here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int UpdateInstalledFiles(string[] fileList, string[] xapDeviceRelativePaths)
        {
            return innerApplication.UpdateInstalledFiles(fileList, xapDeviceRelativePaths);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateInstalledFilesInfo(string[] fileList, string[] xapDeviceRelativePaths)
        {
            innerApplication.UpdateInstalledFilesInfo(fileList, xapDeviceRelativePaths);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Uninstall()
        {
            innerApplication.Uninstall();
        }

        public Guid ProductID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return innerApplication.ProductID;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal RemoteApplicationObject(Microsoft.SmartDevice.ConnectivityQ.RemoteApplication remoteApplication)
        {
            innerApplication = remoteApplication;
        }
    }
}
