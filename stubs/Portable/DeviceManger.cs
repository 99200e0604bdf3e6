// Stand-in for the device manager of the portable-device layer. No device is attached here: the
// devices are the sub-folders of the folder named by the environment variable
// CALREZA_PORTABLE_DEVICES, each device's ID the full path of its sub-folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Portable
{
    /// <summary>
    /// Lists, connects and opens the devices found in the devices folder.
    /// </summary>
    public class DeviceManger
    {
        /// <summary>
        /// The environment variable naming the folder whose sub-folders are the devices.
        /// </summary>
        public const string DevicesFolderVariable = "CALREZA_PORTABLE_DEVICES";

        private static DeviceManger s_instance;

        /// <summary>
        /// The manager made by InitInstance.
        /// </summary>
        public static DeviceManger Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Makes the one manager, once; options are ignored, as the folders need none.
        /// </summary>
        public static void InitInstance(int options)
        {
            if (null == s_instance)
            {
                s_instance = new DeviceManger();
            }
        }

        /// <summary>
        /// The real layer hears device arrival through this window; the folders are listed afresh
        /// instead, so the window is not used.
        /// </summary>
        public void Init(Form owner)
        {
        }

        /// <summary>
        /// The sub-folders of the devices folder, in name order; none when the variable is unset or
        /// names no folder.
        /// </summary>
        public List<PortableDevice> GetPortableDeviceList()
        {
            var devices = new List<PortableDevice>();
            var folder = Environment.GetEnvironmentVariable(DevicesFolderVariable);
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
            {
                var paths = Directory.GetDirectories(folder);
                Array.Sort(paths, StringComparer.Ordinal);
                foreach (var path in paths)
                {
                    devices.Add(new PortableDevice { deviceId = path });
                }
            }
            return devices;
        }

        /// <summary>
        /// Throws DirectoryNotFoundException when the device is gone.
        /// </summary>
        public void Connect(string deviceId)
        {
            if (!Directory.Exists(deviceId))
            {
                throw new DirectoryNotFoundException("No device " + deviceId);
            }
        }

        /// <summary>
        /// The storage of the device: its folder's files and sub-folders.
        /// </summary>
        public Storage GetStorage(string deviceId)
        {
            return new Storage(deviceId);
        }
    }
}
