namespace Connect.Interface
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    ///   Summarizes functionality common to all Windows devices.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        ///   Gets a System.Boolean value that indicates whether the remote
        ///   device is using the primary release of the platform for which it
        ///   was designed.
        /// </summary>
        bool IsPrimaryTargetVersion { get; }

        /// <summary>
        ///   Gets or sets the target of the connected device.
        /// </summary>
        int TargetPhoneVersion { get; set; }

        /// <summary>
        ///   Activates the device.
        /// </summary>
        void Activate();

        /// <summary>
        ///   Establishes a connection to a device.
        /// </summary>
        void Connect();

        /// <summary>
        ///   Terminates a connection to a device.
        /// </summary>
        void Disconnect();

        /// <summary>
        ///   Returns a value that indicates whether the device is connected.
        /// </summary>
        /// <returns>
        ///   true if a device is connected; otherwise false.
        /// </returns>
        bool IsConnected();

        /// <summary>
        ///   Gets an instance of the ISystemInfo interface.
        /// </summary>
        /// <returns>
        ///   An object that implements the ISystemInfo interface.
        /// </returns>
        ISystemInfo GetSystemInfo();

        /// <summary>
        ///   Gets an instance of the IFileDeployer interface.
        /// </summary>
        /// <returns>
        ///   An object that implements the IFileDeployer interface.
        /// </returns>
        IFileDeployer GetFileDeployer();

        /// <summary>
        ///   Gets an instance of the IRemoteAgent interface.
        /// </summary>
        /// <returns>
        ///   An object that implements the IRemoteAgent interface.
        /// </returns>
        /// <param name="packageId">
        ///   private installation directory on the device
        /// </param>
        IRemoteAgent GetRemoteAgent(string packageId);

        /// <summary>
        ///   Gets an Array of packages that have been added to the device.
        /// </summary>
        /// <returns>
        ///   An Array of objects that exposes the IRemoteApplication interface
        ///   for the installed packages.
        /// </returns>
        Collection<IRemoteApplication> GetInstalledApplications();

        /// <summary>
        ///   Determines whether the specified thirdparty Product Id is
        ///   installed on the device.
        /// </summary>
        /// <param name="productId">
        ///   The Product Id of the application to be checked.
        /// </param>
        /// <returns>
        ///   A value that indicates whether the application has been
        ///   installed.
        /// </returns>
        bool IsApplicationInstalled(Guid productId);

        /// <summary>
        ///   Gets the installed application specified.
        /// </summary>
        /// <param name="productId">
        ///   The Product Id of the application.
        /// </param>
        /// <returns>
        ///   An IRemoteApplication if it is found, otherwise null.
        /// </returns>
        IRemoteApplication GetApplication(Guid productId);

        /// <summary>
        ///   Installs the specified application on the device.
        /// </summary>
        /// <param name="productId">
        ///   The Product Id of the application to be installed.
        /// </param>
        /// <param name="instanceId">
        ///   The Instance Id of the application to be installed.
        /// </param>
        /// <param name="applicationGenre">
        ///   The application type.
        /// </param>
        /// <param name="iconPath">
        ///   The full path to an icon to be displayed on Device.
        /// </param>
        /// <param name="xapPackage">
        ///   The file path of xap package.
        /// </param>
        /// <returns>
        ///   An IRemoteApplication representing the installed application.
        /// </returns>
        IRemoteApplication InstallApplication(Guid productId, Guid instanceId, string applicationGenre, string iconPath, string xapPackage);

        /// <summary>
        ///   Get the network information of the device.
        /// </summary>
        /// <param name="servicePort">
        /// The port of service.
        /// </param>
        /// <param name="pSourceIp">
        /// Source ip address.
        /// </param>
        /// <param name="pDestinationIp">
        /// Destination ip address.
        /// </param>
        /// <param name="destinationPort">
        /// destination port.
        /// </param>
        void GetEndPoints(int servicePort, out string pSourceIp, out string pDestinationIp, out int destinationPort);
    }
}
