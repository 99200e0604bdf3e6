/*
 * Adapts a ConnectivityQ file deployer to IFileDeployer by forwarding each call to the wrapped
 * deployer. Only package ids are converted; the file paths and flags pass through unchanged.
 */
namespace ConnectCoreQ
{
    using Microsoft.SmartDevice.ConnectivityQ;
    using Connect.Interface;

    public class FileDeployerObject : IFileDeployer
    {
        private Microsoft.SmartDevice.ConnectivityQ.FileDeployer innerDeployer;
        /// <summary>
        /// The string id is converted to an ObjectId before the download is requested.
        /// </summary>
        public void DownloadPackage(string packageId)
        {
            innerDeployer.DownloadPackage(new ObjectId(packageId));
        }

        internal FileDeployerObject(Microsoft.SmartDevice.ConnectivityQ.FileDeployer fileDeployer)
        {
            innerDeployer = fileDeployer;
        }

        public void ReceiveFile(string sourceDeviceFileName, string destinationDesktopFileName, bool overwrite)
        {
            innerDeployer.ReceiveFile(sourceDeviceFileName, destinationDesktopFileName, overwrite);
        }

        /// <summary>
        /// The overwrite choice is left to the inner deployer's two-argument overload rather than
        /// being set here.
        /// </summary>
        public void ReceiveFile(string sourceDeviceFileName, string destinationDesktopFileName)
        {
            innerDeployer.ReceiveFile(sourceDeviceFileName, destinationDesktopFileName);
        }

        public void SendFile(string sourceDesktopFileName, string destinationDeviceFileName, bool overwrite, bool register)
        {
            innerDeployer.SendFile(sourceDesktopFileName, destinationDeviceFileName, overwrite, register);
        }

        /// <summary>
        /// Overwrite and registration behaviour come from the inner deployer's two-argument
        /// overload; neither flag is passed from this side.
        /// </summary>
        public void SendFile(string sourceDesktopFileName, string destinationDeviceFileName)
        {
            innerDeployer.SendFile(sourceDesktopFileName, destinationDeviceFileName);
        }
    }
}
