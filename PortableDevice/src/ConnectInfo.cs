/*
 * Carries the outcome of one connection attempt: a success flag, an optional error code and text,
 * the connected device, the phone version and any exception raised.
 */
using System;
using CalrezaClient;

namespace PortableDevice
{
    public class ConnectInfo
    {
        public bool Success { get; set; }
        public int? ErrorCode { get; set; }
        public Connect.Interface.IDevice ConnectDevice { get; set; }
        public PhoneVersion PhoneVersion { get; set; }
        public string ConnectErrorStr { get; set; }
        public Exception PhoneConnectException { get; set; }
    }
}
