// Stand-in for the interop's ICcConnection4: folder listing and what the device knows of its
// installed applications. ConManServer implements it.
using System;

namespace Microsoft.VisualStudio.DeviceConnectivity.Interop
{
    /// <summary>
    /// Listing and application queries of the connected device.
    /// </summary>
    public interface ICcConnection4
    {
        /// <summary>
        /// The full device paths of the entries of a device folder; the last part of the path
        /// may be a wildcard pattern.
        /// </summary>
        Array GetDirectoryListing(string devicePath);

        /// <summary>
        /// The application's type; 3 is a debug application.
        /// </summary>
        uint GetApplicationType(string productId);

        /// <summary>
        /// The product ids of the installed applications.
        /// </summary>
        string[] GetInstalledApplicationIDs();

        /// <summary>
        /// The instance id the application was installed with.
        /// </summary>
        string GetApplicationInstanceID(string productId);
    }
}
