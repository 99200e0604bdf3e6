using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.DeviceConnectivity.Interop;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// A device of a platform, reached through its connection (ConManServer).
    /// </summary>
    public class Device
    {
        /// <summary>
        /// HRESULT_FROM_WIN32(ERROR_NOT_FOUND), the connection's answer for an application that is
        /// not installed.
        /// </summary>
        const int E_APPLICATION_NOT_FOUND = unchecked((int)0x80070490);

        ConManServer mConmanServer;

        internal Device(ConManServer conmanServer)
        {
            mConmanServer = conmanServer;
        }

        /// <summary>
        /// Turns a COMException from the connection into the library's exception and throws it:
        /// AppNotInstalledException for an application that is not installed, else a
        /// SmartDeviceException holding the HRESULT.
        /// </summary>
        internal static void TranslateException(COMException ex)
        {
            if (ex.ErrorCode == E_APPLICATION_NOT_FOUND)
            {
                throw new AppNotInstalledException(CoreconUI.ErrorApplicationNotInstalled);
            }
            throw new SmartDeviceException(ex.Message, ex.ErrorCode);
        }

        /// <summary>
        /// Makes a call on the connection, its COMException translated.
        /// </summary>
        internal static void Call(Action call)
        {
            try
            {
                call();
            }
            catch (COMException ex)
            {
                TranslateException(ex);
            }
        }

        /// <summary>
        /// Makes a call on the connection and gives its result, its COMException translated.
        /// </summary>
        internal static T Call<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (COMException ex)
            {
                TranslateException(ex);
                throw;
            }
        }

        /// <summary>
        /// Connects to the device.
        /// </summary>
        public void Connect()
        {
            Call(() => mConmanServer.ConnectDevice());
        }

        /// <summary>
        /// Ends the connection.
        /// </summary>
        public void Disconnect()
        {
            Call(() => mConmanServer.DisconnectDevice());
        }

        /// <summary>
        /// Whether the device is connected.
        /// </summary>
        public bool IsConnected()
        {
            return mConmanServer.IsConnected();
        }

        /// <summary>
        /// Whether the device is an emulator; known before connecting.
        /// </summary>
        public bool IsEmulator()
        {
            return mConmanServer.IsEmulator();
        }

        /// <summary>
        /// Wakes the connected device.
        /// </summary>
        public void Activate()
        {
            Call(() => mConmanServer.ActivateDevice());
        }

        /// <summary>
        /// The system information of the connected device.
        /// </summary>
        public SystemInfo GetSystemInfo()
        {
            tagSystemInfoEx systemInfo = new tagSystemInfoEx();
            Call(() => mConmanServer.GetSystemInfo(out systemInfo));
            return new SystemInfo(systemInfo);
        }

        /// <summary>
        /// Sends files to the device and receives them from it.
        /// </summary>
        public FileDeployer GetFileDeployer()
        {
            return new FileDeployer(mConmanServer);
        }

        /// <summary>
        /// The agent of a package, not yet started.
        /// </summary>
        public RemoteAgent GetRemoteAgent(ObjectId packageId)
        {
            return new RemoteAgent(mConmanServer, packageId);
        }

        /// <summary>
        /// The applications installed on the device.
        /// </summary>
        public Collection<RemoteApplication> GetInstalledApplications()
        {
            Collection<RemoteApplication> applications = new Collection<RemoteApplication>();
            foreach (string productId in Call(() => (mConmanServer as ICcConnection4).GetInstalledApplicationIDs()))
            {
                applications.Add(GetApplication(new Guid(productId)));
            }
            return applications;
        }

        /// <summary>
        /// Whether the application is installed.
        /// </summary>
        public bool IsApplicationInstalled(Guid productId)
        {
            // The install query wants the Guid wrapped in braces, as RemoteIsolatedStorageFile asks it.
            return Call(() => (mConmanServer as ICcConnection3).IsApplicationInstalled("{" + productId + "}"));
        }

        /// <summary>
        /// An installed application; AppNotInstalledException when it is not installed.
        /// </summary>
        public RemoteApplication GetApplication(Guid productId)
        {
            string instanceId = Call(() => (mConmanServer as ICcConnection4).GetApplicationInstanceID(productId.ToString()));
            return new RemoteApplication(mConmanServer, productId, new Guid(instanceId));
        }

        /// <summary>
        /// Installs an application from its xap package.
        /// </summary>
        public RemoteApplication InstallApplication(Guid productId, Guid instanceId, string applicationGenre, string iconPath, string xapPackage)
        {
            Call(() => (mConmanServer as ICcConnection3).InstallApplication(productId.ToString(), instanceId.ToString(),
                applicationGenre, iconPath, xapPackage));
            return new RemoteApplication(mConmanServer, productId, instanceId);
        }
    }
}
