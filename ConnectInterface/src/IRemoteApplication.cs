namespace Connect.Interface
{
    using System;

    /// <summary>
    ///   Exposes methods for launching, updating, and gathering information
    ///   about an application on a device.
    /// </summary>
    public interface IRemoteApplication
    {
        /// <summary>
        ///   Gets the instance ID of this application.
        /// </summary>
        Guid InstanceID { get; }

        /// <summary>
        ///   Gets the product ID of this application.
        /// </summary>
        Guid ProductID { get; }

        /// <summary>
        ///   Updates the specified application.
        /// </summary>
        /// <param name="applicationGenre">
        ///   The application type.
        /// </param>
        /// <param name="iconPath">
        ///   The full path to an icon to be displayed on Device.
        /// </param>
        /// <param name="xapPackage">
        ///   The file path of xap package.
        /// </param>
        void UpdateApplication(string applicationGenre, string iconPath, string xapPackage);

        /// <summary>
        ///   Updates the specified file for an installed app.
        /// </summary>
        /// <param name="fileNameRelPath">
        ///   The relative path of the file inside the XAP.
        /// </param>
        /// <param name="srcFilePath">
        ///   The full path of the file on the desktop.
        /// </param>
        bool UpdateInstalledFile(string fileNameRelPath, string srcFilePath);

        /// <summary>
        ///   Updates the specified files for an installed app.
        /// </summary>
        /// <param name="fileList">
        ///   The list of the file path of the source.
        /// </param>
        /// <param name="xapDeviceRelativePaths">
        ///   The string array that contains xap device relative paths string.
        /// </param>
        int UpdateInstalledFiles(string[] fileList, string[] xapDeviceRelativePaths);

        /// <summary>
        ///   Updates the specified files for an installed app.
        /// </summary>
        /// <param name="fileList">
        ///   The list of the file path of the source.
        /// </param>
        /// <param name="xapDeviceRelativePaths">
        ///   The string array that contains xap device relative paths string.
        /// </param>
        void UpdateInstalledFilesInfo(string[] fileList, string[] xapDeviceRelativePaths);

        /// <summary>
        ///   Uninstalls this application.
        /// </summary>
        void Uninstall();

        /// <summary>
        ///   Checks to see if the specified application is running.
        /// </summary>
        bool IsRunning();

        /// <summary>
        ///   Terminates if the specified application is already running.
        /// </summary>
        void TerminateRunningInstances();

        /// <summary>
        ///   Launches this application with no arguments.
        /// </summary>
        void Launch();

        /// <summary>
        ///   Launches this application with the specified arguments.
        /// </summary>
        /// <param name="serviceInfo">
        ///   The argument or arguments to pass to this application.
        /// </param>
        void Launch(string serviceInfo);

        /// <summary>
        ///   Returns an IRemoteIsolatedStorageFile for this application.
        /// </summary>
        /// <returns>
        ///   An IRemoteIsolatedStorageFile for this application.
        /// </returns>
        IRemoteIsolatedStorageFile GetIsolatedStore();
    }
}
