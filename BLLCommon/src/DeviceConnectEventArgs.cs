/*
 * Carries one DeviceConnectInfo to DeviceConnectEvent handlers; DevicesListener fills the property
 * before raising the event.
 */
using System;

namespace BLLCommon
{
    public class DeviceConnectEventArgs : EventArgs
    {
        private DeviceConnectInfo _deviceconnectinfo;
        public DeviceConnectInfo DeviceConnectInfo
        {
            get { return _deviceconnectinfo; }
            set { _deviceconnectinfo = value; }
        }
    }
}
