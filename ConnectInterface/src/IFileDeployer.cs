namespace Connect.Interface
{
    /// <summary>
    ///   Provides methods for copying files to and from a device.
    /// </summary>
    public interface IFileDeployer
    {
        /// <summary>
        /// Each method takes a desktop path and a device path, and the shorter overloads omit
        /// overwrite and register.
        /// </summary>
        void SendFile(string sourceDesktopFileName, string destinationDeviceFileName, bool overwrite, bool register);
        void SendFile(string sourceDesktopFileName, string destinationDeviceFileName);
        void ReceiveFile(string sourceDeviceFileName, string destinationDesktopFileName, bool overwrite);
        void ReceiveFile(string sourceDeviceFileName, string destinationDesktopFileName);
        void DownloadPackage(string packageId);
    }
}
