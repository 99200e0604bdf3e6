using System.Collections.ObjectModel;
using Microsoft.VisualStudio.DeviceConnectivity.Interop;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// The datastore of the platforms and devices that can be connected to.
    /// </summary>
    public class DatastoreManager
    {
        /// <summary>
        /// Opens the datastore for a locale id; the names come back as the datastore holds them.
        /// </summary>
        public DatastoreManager(int localeId)
        {
        }

        /// <summary>
        /// The platforms of the datastore.
        /// </summary>
        public Collection<Platform> GetPlatforms()
        {
            Collection<Platform> platforms = new Collection<Platform>();
            foreach (string name in ConManDatastore.GetPlatforms())
            {
                platforms.Add(new Platform(name));
            }
            return platforms;
        }
    }
}
