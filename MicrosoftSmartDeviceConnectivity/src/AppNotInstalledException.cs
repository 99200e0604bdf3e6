using System;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// Thrown when an application is asked for that is not installed on the device.
    /// </summary>
    public class AppNotInstalledException : Exception
    {
        public AppNotInstalledException(string message)
            : base(message)
        {
        }
    }
}
