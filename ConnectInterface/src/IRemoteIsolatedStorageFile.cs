namespace Connect.Interface
{
    using System.Collections.Generic;

    /// <summary>
    ///   Exposes methods for performing file and directory operations in the isolated storage of an application running on a remote device.
    /// </summary>
    public interface IRemoteIsolatedStorageFile
    {
        /// <summary>
        ///   Returns a list of files and first-level subdirectories, as specified by the pattern in the parameter.
        /// </summary>
        /// <param name="searchPattern">
        ///   A string that contains the search pattern.
        /// </param>
        /// <returns>
        ///   An IRemoteFileInfo array of the files and subdirectories.
        /// </returns>
        List<IRemoteFileInfo> GetDirectoryListing(string searchPattern);

        /// <summary>
        ///   Writes a file to the device.
        /// </summary>
        /// <param name="sourceDesktopFilePath">
        ///   The path and name of the desktop file being sent.
        /// </param>
        /// <param name="targetDeviceFilePath">
        ///   The path and name of the file on the device.
        /// </param>
        /// <param name="createNew">
        ///   Causes an exception if the file already exists.
        /// </param>
        void SendFile(string sourceDesktopFilePath, string targetDeviceFilePath, bool createNew);

        /// <summary>
        ///   Copies a file from the device to the desktop.
        /// </summary>
        /// <param name="sourceDeviceFilePath">
        ///   The path and name of the file being copied from the device.
        /// </param>
        /// <param name="targetDesktopFilePath">
        ///   The path and name of the desktop copy of the file.
        /// </param>
        /// <param name="createNew">
        ///   Causes an exception if the file already exists.
        /// </param>
        void ReceiveFile(string sourceDeviceFilePath, string targetDesktopFilePath, bool createNew);

        /// <summary>
        ///   Creates a new directory.
        /// </summary>
        /// <param name="targetDeviceDirPath">
        ///   The path and name of the new folder.
        /// </param>
        void CreateDirectory(string targetDeviceDirPath);

        /// <summary>
        ///   Deletes a directory.
        /// </summary>
        /// <param name="targetDeviceDirPath">
        ///   The path and name of the folder to be deleted.
        /// </param>
        void DeleteDirectory(string targetDeviceDirPath);

        /// <summary>
        ///   Deletes a file.
        /// </summary>
        /// <param name="targetDeviceFilePath">
        ///   The path and name of the file to be deleted.
        /// </param>
        void DeleteFile(string targetDeviceFilePath);

        /// <summary>
        ///   Determines whether the specified folder exists.
        /// </summary>
        /// <param name="targetDeviceDirPath">
        ///   The path and name of the folder.
        /// </param>
        bool DirectoryExists(string targetDeviceDirPath);

        /// <summary>
        ///   Determines whether the specified file exists.
        /// </summary>
        /// <param name="targetDeviceFilePath">
        ///   The path and name of the file.
        /// </param>
        /// <returns>
        ///   True if the file exists; otherwise false.
        /// </returns>
        bool FileExists(string targetDeviceFilePath);
    }
}
