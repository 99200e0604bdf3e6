/*
 * Adapts a ConnectivityQ device to the IDevice interface. Every call goes straight to the wrapped
 * device. Objects the device returns are wrapped in this assembly's adapters (FileDeployerObject,
 * RemoteAgentObject, RemoteApplicationObject, SystemInfoObject), so callers only see the
 * Connect.Interface types. The device must be supplied through the constructor before any member
 * is used.
 */
namespace ConnectCoreQ
{
    using Microsoft.SmartDevice.ConnectivityQ;
    using System;
    using System.Collections.ObjectModel;
    using Connect.Interface;
    using System.Runtime.InteropServices;

    public class DeviceObject : IDevice
    {
        private Microsoft.SmartDevice.ConnectivityQ.Device innerDevice;
        /// <summary>
        /// Set only by the constructor and read by IsPrimaryTargetVersion; no other member changes
        /// it.
        /// </summary>
        private bool primaryTargetVersion = false;

        public void Activate()
        {
            innerDevice.Activate();
        }

        public bool IsPrimaryTargetVersion
        {
            get
            {
                return primaryTargetVersion;
            }
        }
        /// <summary>
        /// Always reports 7. The setter discards the assigned value, so writing to this property
        /// has no effect.
        /// </summary>
        public int TargetPhoneVersion {
            get 
            {
                return 7;
            }
            set
            {
            }
        }

        public void Connect()
        {
            innerDevice.Connect();
        }

        public DeviceObject(Microsoft.SmartDevice.ConnectivityQ.Device device, bool isPrimaryTargetVersion)
        {
            innerDevice = device;
            primaryTargetVersion = isPrimaryTargetVersion;
        }

        public void Disconnect()
        {
            innerDevice.Disconnect();
        }

        public IFileDeployer GetFileDeployer()
        {
            return new FileDeployerObject(innerDevice.GetFileDeployer());
        }

        /// <summary>
        /// The package id string is turned into an ObjectId before the call, and the agent that
        /// comes back is wrapped in a RemoteAgentObject.
        /// </summary>
        public IRemoteAgent GetRemoteAgent(string packageId)
        {
            return new RemoteAgentObject(innerDevice.GetRemoteAgent(new ObjectId(packageId)));
        }
        /// <summary>
        /// Builds a new collection on each call by wrapping every application the device reports,
        /// in the order reported. If the device reports none, the result is an empty collection
        /// rather than null.
        /// </summary>
        public Collection<IRemoteApplication> GetInstalledApplications()
        {
            Collection<IRemoteApplication>  applications = new Collection<IRemoteApplication>();
            Collection<Microsoft.SmartDevice.ConnectivityQ.RemoteApplication> innerApplications = innerDevice.GetInstalledApplications();
            foreach (var item in innerApplications)
            {
                applications.Add(new RemoteApplicationObject(item));
            }
            return applications;
        }

        public bool IsApplicationInstalled(Guid productId)
        {
            return innerDevice.IsApplicationInstalled(productId);
        }

        public IRemoteApplication GetApplication(Guid productId)
        {
            return new RemoteApplicationObject(innerDevice.GetApplication(productId));
        }

        /// <summary>
        /// All five arguments are passed through unchanged, and the installed application is
        /// returned wrapped in a RemoteApplicationObject.
        /// </summary>
        public IRemoteApplication InstallApplication(Guid productId, Guid instanceId, string applicationGenre, string iconPath, string xapPackage)
        {
            return new RemoteApplicationObject(innerDevice.InstallApplication(productId, instanceId, applicationGenre, iconPath, xapPackage));
        }

        public bool IsConnected()
        {
            return innerDevice.IsConnected();
        }

        public ISystemInfo GetSystemInfo()
        {
            return new SystemInfoObject(innerDevice.GetSystemInfo());
        }

        /// <summary>
        /// Always throws NotSupportedException and never assigns the out parameters, so endpoint
        /// lookup is not available through this type.
        /// </summary>
        public void GetEndPoints(int servicePort, out string pSourceIp, out string pDestinationIp, out int destinationPort)
        {            
            throw new NotSupportedException();
        }
    }
}
