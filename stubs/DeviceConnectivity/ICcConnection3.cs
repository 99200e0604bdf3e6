// Stand-in for the interop's ICcConnection3: the applications of the connected device.
// ConManServer implements it; product ids are Guid strings, with or without braces.
namespace Microsoft.VisualStudio.DeviceConnectivity.Interop
{
    /// <summary>
    /// Installs, updates, starts and ends applications on the device.
    /// </summary>
    public interface ICcConnection3
    {
        /// <summary>
        /// Whether the application is installed.
        /// </summary>
        bool IsApplicationInstalled(string productId);

        /// <summary>
        /// Installs the application from its xap package.
        /// </summary>
        void InstallApplication(string productId, string instanceId, string applicationGenre, string iconPath, string xapPath);

        /// <summary>
        /// Replaces the installed application by a new xap package, keeping its data.
        /// </summary>
        void UpdateApplication(string productId, string applicationGenre, string iconPath, string xapPath);

        /// <summary>
        /// Removes the application and its data.
        /// </summary>
        void UninstallApplication(string productId);

        /// <summary>
        /// Starts the application.
        /// </summary>
        void LaunchApplication(string productId, string arguments);

        /// <summary>
        /// Whether the application runs.
        /// </summary>
        bool IsApplicationRunning(string productId);

        /// <summary>
        /// Ends every running instance of the application.
        /// </summary>
        void TerminateApplication(string productId);
    }
}
