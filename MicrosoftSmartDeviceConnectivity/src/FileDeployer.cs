using Microsoft.VisualStudio.DeviceConnectivity.Interop;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// Sends files to the device, receives them from it, and downloads packages to it. Device
    /// paths are absolute.
    /// </summary>
    public class FileDeployer
    {
        ConManServer mConmanServer;
        RemoteFile mRemoteFile;

        internal FileDeployer(ConManServer conmanServer)
        {
            mConmanServer = conmanServer;
            mRemoteFile = new RemoteFile(conmanServer);
        }

        private static uint Disposition(bool overwrite)
        {
            return (uint)(overwrite ? FileCreationDispositionFlags.CONMAN_CREATE_ALWAYS : FileCreationDispositionFlags.CONMAN_CREATE_NEW);
        }

        /// <summary>
        /// Sends a desktop file to the device, refusing to overwrite a device file.
        /// </summary>
        public void SendFile(string sourceDesktopFileName, string destinationDeviceFileName)
        {
            SendFile(sourceDesktopFileName, destinationDeviceFileName, false, false);
        }

        /// <summary>
        /// Sends a desktop file to the device; overwrite replaces an existing device file, and
        /// register has the device register the file once it is there.
        /// </summary>
        public void SendFile(string sourceDesktopFileName, string destinationDeviceFileName, bool overwrite, bool register)
        {
            tagFileCustomAction action = register ? tagFileCustomAction.CONMAN_ACTION_REGISTER : tagFileCustomAction.CONMAN_ACTION_NONE;
            Device.Call(() => mRemoteFile.SendFile(sourceDesktopFileName, destinationDeviceFileName, Disposition(overwrite), action));
        }

        /// <summary>
        /// Receives a device file, refusing to overwrite a desktop file.
        /// </summary>
        public void ReceiveFile(string sourceDeviceFileName, string destinationDesktopFileName)
        {
            ReceiveFile(sourceDeviceFileName, destinationDesktopFileName, false);
        }

        /// <summary>
        /// Receives a device file; overwrite replaces an existing desktop file.
        /// </summary>
        public void ReceiveFile(string sourceDeviceFileName, string destinationDesktopFileName, bool overwrite)
        {
            Device.Call(() => mRemoteFile.ReceiveFile(sourceDeviceFileName, destinationDesktopFileName, Disposition(overwrite)));
        }

        /// <summary>
        /// Copies the files of a package of the datastore to the device.
        /// </summary>
        public void DownloadPackage(ObjectId packageId)
        {
            Device.Call(() => mConmanServer.DownloadPackage(packageId.ToString()));
        }
    }
}
