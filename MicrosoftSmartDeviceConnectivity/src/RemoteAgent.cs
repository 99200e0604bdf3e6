using System;
using Microsoft.VisualStudio.DeviceConnectivity.Interop;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// The agent of a package, a process on the device that serves packet streams.
    /// </summary>
    public class RemoteAgent
    {
        ConManServer mConmanServer;
        ObjectId mPackageId;
        /// <summary>
        /// Null until Start.
        /// </summary>
        RemoteProcess mProcess;

        internal RemoteAgent(ConManServer conmanServer, ObjectId packageId)
        {
            mConmanServer = conmanServer;
            mPackageId = packageId;
        }

        /// <summary>
        /// Downloads the package to the device and starts its agent with the arguments.
        /// </summary>
        public void Start(string arguments)
        {
            new FileDeployer(mConmanServer).DownloadPackage(mPackageId);
            uint processId = 0;
            Device.Call(() => mConmanServer.LaunchPackage(mPackageId.ToString(), arguments, out processId));
            mProcess = new RemoteProcess(mConmanServer, processId);
        }

        /// <summary>
        /// Opens a packet stream to a service of the started agent.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// The agent is not started.
        /// </exception>
        public DevicePacketStream CreatePacketStream(ObjectId serviceId)
        {
            if (mProcess == null)
            {
                throw new InvalidOperationException(CoreconUI.ErrorProcessNotStarted);
            }
            object stream = Device.Call(() => mConmanServer.ConnectToService((uint)mProcess.GetId(), serviceId.ToString()));
            return new DevicePacketStream((ICcManagedTransportStream)stream);
        }
    }
}
