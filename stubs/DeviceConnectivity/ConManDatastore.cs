// Stand-in for the device datastore of the connectivity interop. Its platforms and devices are
// folders: each sub-folder of the folder named by the environment variable CALREZA_DEVICE_STORE is
// a platform, and each of its sub-folders that holds a device.txt is a device, holding that
// phone's files. A platform's Packages\<package id> folders are the packages the datastore can
// download to its devices.
using System;
using System.IO;
using System.Linq;

namespace Microsoft.VisualStudio.DeviceConnectivity.Interop
{
    /// <summary>
    /// Lists the platforms and devices of the datastore.
    /// </summary>
    public static class ConManDatastore
    {
        /// <summary>
        /// The environment variable that names the datastore's folder.
        /// </summary>
        public const string StoreVariable = "CALREZA_DEVICE_STORE";

        /// <summary>
        /// The file in a device folder that describes the device.
        /// </summary>
        internal const string DeviceFile = "device.txt";

        /// <summary>
        /// The names of the platforms, sorted; none when the variable names no folder.
        /// </summary>
        public static string[] GetPlatforms()
        {
            return SubFolders(Environment.GetEnvironmentVariable(StoreVariable));
        }

        /// <summary>
        /// The names of the platform's devices, sorted.
        /// </summary>
        public static string[] GetDevices(string platformName)
        {
            return SubFolders(PlatformFolder(platformName))
                .Where(device => File.Exists(Path.Combine(PlatformFolder(platformName), device, DeviceFile))).ToArray();
        }

        internal static string PlatformFolder(string platformName)
        {
            return Path.Combine(Environment.GetEnvironmentVariable(StoreVariable), platformName);
        }

        private static string[] SubFolders(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return new string[0];
            }
            return Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
        }
    }
}
