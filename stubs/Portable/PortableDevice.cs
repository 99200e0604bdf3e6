// Stand-in for a listed portable device: here a sub-folder of the devices folder, its ID that
// sub-folder's full path.
namespace Portable
{
    /// <summary>
    /// A device as listed by DeviceManger.GetPortableDeviceList.
    /// </summary>
    public struct PortableDevice
    {
        /// <summary>
        /// The device's ID, given to Connect, GetStorage and the native Device.dll calls.
        /// </summary>
        public string deviceId;
    }
}
