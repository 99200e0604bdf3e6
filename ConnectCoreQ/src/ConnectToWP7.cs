namespace ConnectCoreQ
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using Microsoft.SmartDevice.ConnectivityQ;
    using Connect.Interface;

    /// <summary>
    /// Locates a physically connected phone, first running the connectivity runtime installer if
    /// needed, and wraps the connection in an IDevice.
    /// </summary>
    public class ConnectToWP7
    {
        /// <summary>
        /// Static, so once an installer run succeeds, every instance in the process skips it; a
        /// failed run stores false, and a skipped run keeps what it was.
        /// </summary>
        private static bool coreReady = false;
        public ManualResetEvent ManualReset;

        public ConnectToWP7()
        {
            // Starts unsignalled; the installer thread sets it when the child process exits.
            ManualReset = new ManualResetEvent(false);
        }

        /// <summary>
        /// Returns true when the installer file exists, runs, and exits with code 0, or when an
        /// earlier run already did. Throws if the installer has not exited within 30 seconds.
        /// </summary>
        internal bool RunCoreInstaller()
        {
            string appFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            string installerName = "";
            bool result = false;
            // The installer file name depends on the OS: one choice for 64-bit, another for 32-bit
            // with a major version below 6, a third for other 32-bit systems.
            if (Environment.Is64BitOperatingSystem)
            {
				installerName = StringTable.xWT6VLdKH(0);
            }
            else if (Environment.OSVersion.Version.Major < 6)
            {
				installerName = StringTable.xWT6VLdKH(30);
            }
            else
            {
				installerName = StringTable.xWT6VLdKH(64);
            }
			// The installer is looked up next to the entry assembly, not in the working directory.
			string installerPath = appFolder + StringTable.xWT6VLdKH(98) + installerName;
            // When the file is missing or the runtime is already marked ready, nothing is run and
            // coreReady keeps its value.
            if (File.Exists(installerPath) && !coreReady)
            {
                // Cleared before the thread starts so that a signal from an earlier run cannot end
                // this wait early.
                ManualReset.Reset();
                ThreadStart start = delegate
                {
                    Process process = new Process
                    {
                        StartInfo = { FileName = installerPath, UseShellExecute = false, CreateNoWindow = true }
                    };
                    process.Start();
                    process.WaitForExit();
                    int exitCode = process.ExitCode;
                    process.Dispose();
                    if (exitCode == 0)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    ManualReset.Set();
                };
                Thread thread = new Thread(start);
                thread.Start();
                // On timeout the worker thread and the child process keep running, and result is
                // not stored.
                if (!ManualReset.WaitOne(TimeSpan.FromSeconds(30.0), false))
                {
                    throw new Exception();
                }
            }
            else
            {
                result = coreReady;
            }
            // A later call runs the installer again whenever this is false.
            coreReady = result;
            return result;
        }

        //返回值为null device，则设备检测失败
        public Tuple<IDevice, int> CreatDevice()
        {
            // A null device with errCode 0 means no matching non-emulator device was found on the
            // named platform.
            IDevice connectedDevice = null;
            int errCode = 0;
            try
            {
                RunCoreInstaller();
            }
            catch (Exception)
            {
                // Error code 5 reports an installer timeout; other installer failures do not stop
                // detection.
                return new Tuple<IDevice, int>(null, 5);
            }

            DatastoreManager datastoreManager = new DatastoreManager(CultureInfo.CurrentUICulture.LCID);
            Collection<Platform> platforms = datastoreManager.GetPlatforms();
            foreach (Platform platform in platforms)
            {
                if (platform.Name == StringTable.xWT6VLdKH(106))
                {
                    Collection<Microsoft.SmartDevice.ConnectivityQ.Device> devices = platform.GetDevices();
                    foreach (Microsoft.SmartDevice.ConnectivityQ.Device device in devices)
                    {
                        if (!device.IsEmulator())
                        {
                            try
                            {
                                // Only the first non-emulator device is tried. The break leaves
                                // the device loop whether or not the connection succeeds.
                                device.Connect();
                                connectedDevice = new DeviceObject(device, false);
                                break;
                            }
                            catch (Exception e)
                            {
                                if (e is Microsoft.SmartDevice.ConnectivityQ.SmartDeviceException)
                                {
                                    // Only a SmartDeviceException supplies an error code; any
                                    // other exception leaves errCode at 0 and connectedDevice null.
                                    errCode = (e as Microsoft.SmartDevice.ConnectivityQ.SmartDeviceException).ErrorCode;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            return new Tuple<IDevice, int>(connectedDevice, errCode);
        }
    }
}
