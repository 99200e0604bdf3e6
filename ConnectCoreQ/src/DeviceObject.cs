namespace ConnectCoreQ
{
    using Microsoft.SmartDevice.ConnectivityQ;
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.CompilerServices;
    using Connect.Interface;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Adapts a connectivity Device to IDevice. Every call goes straight to the wrapped device, so
    /// its exceptions reach the caller.
    /// </summary>
    public class DeviceObject : IDevice
    {
        private Microsoft.SmartDevice.ConnectivityQ.Device innerDevice;
        private bool primaryTargetVersion = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate()
        {
            innerDevice.Activate();
        }

        public bool IsPrimaryTargetVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return primaryTargetVersion;
            }
        }
        /// <summary>
        /// Always reports 7; assignments are ignored.
        /// </summary>
        public int TargetPhoneVersion {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return 7;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect()
        {
            innerDevice.Connect();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeviceObject(Microsoft.SmartDevice.ConnectivityQ.Device device, bool isPrimaryTargetVersion)
        {
            innerDevice = device;
            // Set once here and never changed afterwards.
            primaryTargetVersion = isPrimaryTargetVersion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Disconnect()
        {
            innerDevice.Disconnect();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IFileDeployer GetFileDeployer()
        {
            return new FileDeployerObject(innerDevice.GetFileDeployer());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRemoteAgent GetRemoteAgent(string packageId)
        {
            // The package id string is turned into an ObjectId on every call.
            return new RemoteAgentObject(innerDevice.GetRemoteAgent(new ObjectId(packageId)));
        }
        /// <summary>
        /// Builds a new collection of wrappers on each call, so edits to it do not change the
        /// device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Collection<IRemoteApplication> GetInstalledApplications()
        {
            Collection<IRemoteApplication>  rap = new Collection<IRemoteApplication>();
            Collection<Microsoft.SmartDevice.ConnectivityQ.RemoteApplication> netRaps = innerDevice.GetInstalledApplications();
            foreach (var item in netRaps)
            {
                rap.Add(new RemoteApplicationObject(item));
            }
            return rap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsApplicationInstalled(Guid productId)
        {
            return innerDevice.IsApplicationInstalled(productId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRemoteApplication GetApplication(Guid productId)
        {
            // A new wrapper is created per call, so two calls give distinct objects for the same
            // application.
            return new RemoteApplicationObject(innerDevice.GetApplication(productId));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRemoteApplication InstallApplication(Guid productId, Guid instanceId, string applicationGenre, string iconPath, string xapPackage)
        {
            return new RemoteApplicationObject(innerDevice.InstallApplication(productId, instanceId, applicationGenre, iconPath, xapPackage));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsConnected()
        {
            return innerDevice.IsConnected();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ISystemInfo GetSystemInfo()
        {
            return new SystemInfoObject(innerDevice.GetSystemInfo());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetEndPoints(int servicePort, out string pSourceIp, out string pDestinationIp, out int destinationPort)
        {            
            // Not available for this device type; callers must not depend on it.
            throw new NotSupportedException();
        }
    }
}
