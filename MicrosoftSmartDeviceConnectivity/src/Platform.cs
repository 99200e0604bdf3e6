using System.Collections.ObjectModel;
using Microsoft.VisualStudio.DeviceConnectivity.Interop;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// A platform of the datastore and its devices.
    /// </summary>
    public class Platform
    {
        string mName;

        internal Platform(string name)
        {
            mName = name;
        }

        /// <summary>
        /// The platform's name.
        /// </summary>
        public string Name { get { return mName; } }

        /// <summary>
        /// The devices of the platform, emulators included, none of them connected.
        /// </summary>
        public Collection<Device> GetDevices()
        {
            Collection<Device> devices = new Collection<Device>();
            foreach (string name in ConManDatastore.GetDevices(mName))
            {
                devices.Add(new Device(new ConManServer(mName, name)));
            }
            return devices;
        }
    }
}
